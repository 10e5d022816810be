/*
 * Gives a role-1 session a text box for running SQL against the configured database, and logs the
 * runs that succeed. The click handler lowercases a copy of the text and takes the statement kind
 * from its first word. It then picks out a table name at a position that depends on that kind, and
 * runs the statement only if information_schema lists that table. Select statements go through
 * GetData and come back as an HTML table in Label1; the other recognised kinds run through
 * ExecuteNonQuery. After either path succeeds, the text, the session's UserID and the time are
 * inserted into SQLCommandData.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//INCLUDE REFERENCES BELOW
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text;


namespace PELVOZA.admin.sqlcommand
{
    public partial class sqlcommandcenter : System.Web.UI.Page
    {
        /// <summary>
        /// Load only guards the page: a missing UserName or a role other than "1" gets an alert and
        /// a script redirect.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //CHECK FOR LOGGED IN USER
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                //this will redirect to login page when session time out
                return;
            }

            //CHECK THE USER ROLE
            string userrole = Session["UserRole"].ToString();
            if (userrole != "1")
            {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
        }

        protected void querybutton_Click(object sender, EventArgs e)
        {
            // The button handler checks the role again, because the click arrives as a separate
            // postback after Page_Load.
            if (Session["UserRole"] == null || Session["UserRole"].ToString() != "1")
            {
                return;
            }

            string q = QueryTextArea.Text;
            // lq is the lowercased copy used only for matching keywords and finding table names.
            // The statement that runs is built from q, so its case is kept.
            string lq = q.ToLower();
            // Single quotes are doubled here and undone again before execution and logging. For
            // example, it's becomes it''s, then it's again.
            q = q.Replace("'", "''");

            string uid = Session["UserID"].ToString();
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            string cachstring = "";

            SqlConnection con1 = new SqlConnection();
            SqlCommand com1 = new SqlCommand();

            //PARSE ON SELECT
            bool is_select = System.Text.RegularExpressions.Regex.IsMatch(lq, @"^\s*select\b");
            if (is_select == true)
            {
                // The text is cut from the first "from" and split on whitespace, "(" and ";", and
                // token 1 is taken as the table. For example, select * from members where id=1
                // yields members.
                string selquery = lq.Substring(lq.IndexOf("FROM".ToLower())).Split(new[] { ' ', '\r', '\n', '\t', '(', ';' }, StringSplitOptions.RemoveEmptyEntries)[1];

                SqlConnection conselect1 = new SqlConnection(conners);
                conselect1.Open();
                SqlCommand comselect1 = new SqlCommand("select * from information_schema.tables where table_name = @tablename");
                comselect1.Parameters.AddWithValue("@tablename", selquery);
                comselect1.Connection = conselect1;
                SqlDataReader readerselect1 = comselect1.ExecuteReader();

                // If the named table is not listed, the select is neither run nor logged.
                if (!readerselect1.HasRows)
                {
                    Response.Write("<script>alert('Table does not exist!')</script>");
                    conselect1.Dispose();
                    return;
                }
                conselect1.Dispose();
                
                // GetData undoes the doubled quotes itself, so it receives q in its doubled form.
                var dt = GetData(q);
                StringBuilder sb = new StringBuilder();
                sb.Append("<table>");

                //Table header.
                sb.Append("<tr class='headerrow'>");

                foreach (DataColumn column in dt.Columns)
                {

                    sb.Append("<th>");
                    // Column names are uppercased for the header only; the cells below look values
                    // up by the original name.
                    sb.Append(column.ColumnName.ToUpper());
                    sb.Append("</th>");
                }

                sb.Append("</tr>");

                //Table body.
                foreach (DataRow row in dt.Rows)
                {
                    sb.Append("<tr class='hoverrow'>");

                    foreach (DataColumn column in dt.Columns)
                    {
                        sb.Append("<td>");
                        // Cell values are HTML-encoded because the finished string is placed in
                        // Label1 as markup.
                        sb.Append(HttpUtility.HtmlEncode(row[column.ColumnName].ToString()));
                        sb.Append("</td>");
                    }

                    sb.Append("</tr>");
                }

                sb.Append("</table>");

                //Append HTML string to Panel.
                cachstring = sb.ToString();

                Label1.Text = cachstring;
                // Quotes are restored so the log row holds the text as typed.
                q = q.Replace("''", "'");
            }
            //END PARSE QUERY
            else
            {
                //ATTEMPT TO CHECK IF TABLE EXISTS
                System.Text.RegularExpressions.Match goodresponse = System.Text.RegularExpressions.Regex.Match(lq, @"^([\w\-]+)");
                // The match is the leading run of word characters or hyphens, so update members
                // set x=1 gives update.
                string newanswer = goodresponse.ToString();

                if(newanswer == "update")
                {
                    // For update, the table is the second token: update members set x=1 gives
                    // members.
                    string selquery = lq.Split(new[] { ' ', '\r', '\n', '\t', '(', ';' }, StringSplitOptions.RemoveEmptyEntries)[1];

                    SqlConnection conselect1 = new SqlConnection(conners);
                    conselect1.Open();
                    SqlCommand comselect1 = new SqlCommand("select * from information_schema.tables where table_name = @tablename");
                    comselect1.Parameters.AddWithValue("@tablename", selquery);
                    comselect1.Connection = conselect1;
                    SqlDataReader readerselect1 = comselect1.ExecuteReader();

                    if (!readerselect1.HasRows)
                    {
                        Response.Write("<script>alert('Table does not exist!')</script>");
                        conselect1.Dispose();
                        return;
                    }
                    conselect1.Dispose();
                }
                else if (newanswer == "create" || newanswer == "drop" || newanswer == "truncate" || newanswer == "alter" || newanswer == "insert")
                {
                    // For these kinds the table is the third token. For example, drop table foo
                    // gives foo, and insert into members(id) gives members because "(" is a
                    // separator.
                    string selquery = lq.Split(new[] { ' ', '\r', '\n', '\t', '(', ';' }, StringSplitOptions.RemoveEmptyEntries)[2];

                    SqlConnection conselect1 = new SqlConnection(conners);
                    conselect1.Open();
                    SqlCommand comselect1 = new SqlCommand("select * from information_schema.tables where table_name = @tablename");
                    comselect1.Parameters.AddWithValue("@tablename", selquery);
                    comselect1.Connection = conselect1;
                    SqlDataReader readerselect1 = comselect1.ExecuteReader();

                    if (!readerselect1.HasRows)
                    {
                        Response.Write("<script>alert('Table does not exist!')</script>");
                        conselect1.Dispose();
                        return;
                    }
                    conselect1.Dispose();
                }
                else if (newanswer == "delete")
                {
                    // Delete uses the same "from" search as select: delete from members where id=2
                    // gives members.
                    string selquery = lq.Substring(lq.IndexOf("FROM".ToLower())).Split(new[] { ' ', '\r', '\n', '\t', '(', ';' }, StringSplitOptions.RemoveEmptyEntries)[1];

                    SqlConnection conselect1 = new SqlConnection(conners);
                    conselect1.Open();
                    SqlCommand comselect1 = new SqlCommand("select * from information_schema.tables where table_name = @tablename");
                    comselect1.Parameters.AddWithValue("@tablename", selquery);
                    comselect1.Connection = conselect1;
                    SqlDataReader readerselect1 = comselect1.ExecuteReader();

                    if (!readerselect1.HasRows)
                    {
                        Response.Write("<script>alert('Table does not exist!')</script>");
                        conselect1.Dispose();
                        return;
                    }
                    conselect1.Dispose();
                }
                else
                {
                    // Any other leading word ends here without running or logging anything.
                    Response.Write("<script>alert('Could not recognize query. Check spelling and format.')</script>");
                    return;
                }

                try
                {
                    // The doubled quotes are undone so the statement runs exactly as typed.
                    q = q.Replace("''", "'");
                    con1 = new SqlConnection(conners);
                    com1 = new SqlCommand(q, con1);
                    
                    con1.Open();
                    com1.ExecuteNonQuery();
                    con1.Dispose();

                    Response.Write("<script>alert('Query Successful')</script>");
                }
                catch(Exception ex)
                {
                    // The message is JavaScript-string-encoded so quotes in it cannot break the
                    // alert script. The return skips the log insert for failed statements.
                    Response.Write("<script>alert('Error: " + HttpUtility.JavaScriptStringEncode(ex.Message) + "')</script>");
                    return;
                }
            }

            //SAVE QUERY, STORE DATA IN SQLCOMMAND TABLE
            SqlConnection con2 = new SqlConnection(conners);
            SqlCommand com2 = new SqlCommand("INSERT INTO SQLCommandData (querytext, userid, timestamp) VALUES (@querytext, @userid, @timestamp)", con2);
            com2.Parameters.AddWithValue("@querytext", q);
            com2.Parameters.AddWithValue("@userid", uid);
            // The time is stored as the server's local DateTime.Now text.
            com2.Parameters.AddWithValue("@timestamp", DateTime.Now.ToString());
            con2.Open();
            com2.ExecuteNonQuery();
            con2.Dispose();
        }

        /// <summary>
        /// Runs a select and returns its rows in a DataTable. SqlDataAdapter.Fill opens the closed
        /// connection itself and closes it again, so no Open call is needed here.
        /// </summary>
        private DataTable GetData(string sqltext)
        {
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            // This reverses the quote doubling done in the click handler.
            sqltext = sqltext.Replace("''", "'");
            using (SqlConnection conn = new SqlConnection(conners))
            {
                using (SqlCommand cmd = new SqlCommand(sqltext))
                {
                    using (SqlDataAdapter sda = new SqlDataAdapter())
                    {
                        cmd.Connection = conn;
                        sda.SelectCommand = cmd;
                        using (DataTable dt = new DataTable())
                        {
                            sda.Fill(dt);
                            return dt;
                        }
                    }
                }
            }
        }
    }
}
