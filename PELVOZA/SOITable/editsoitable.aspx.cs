/*
 * Serves the build schedule editor: each load shows the title of the SOI the build belongs to and
 * fills labels with HTML option lists of active lessons, and a save applies row reorderings posted
 * in two hidden fields. Page_Load runs on every request, including the save postback, before
 * btnSave_Click. The save first maps each old row number to a row id and only then writes the new
 * row numbers, so moves made earlier in the list cannot change which row a later lookup finds.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELVOZA.SOITable
{
    public partial class editsoitable : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string buildid = Request.QueryString["buildid"];
            string editsoi = "";
            

            string connectionstring;
            connectionstring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // Two steps: the build's SOIID from Builds, then that SOI's title; if either lookup
            // finds nothing the title stays empty.
            using (SqlConnection connection = new SqlConnection(connectionstring))
            {
                connection.Open();

                SqlCommand command = new SqlCommand("SELECT * from Builds where id=@id");
                command.Parameters.AddWithValue("@id", buildid);
                command.Connection = connection;

                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var soiid = reader["SOIID"].ToString();

                    // A second connection is used while the first still holds the open Builds
                    // reader.
                    using (SqlConnection connection2 = new SqlConnection(connectionstring))
                    {
                        connection2.Open();
                        SqlCommand command2 = new SqlCommand("SELECT * from SOI where soiid=@soiid");
                        command2.Parameters.AddWithValue("@soiid", soiid);
                        command2.Connection = connection2;
                        SqlDataReader reader2 = command2.ExecuteReader();
                        while (reader2.Read())
                        {
                            editsoi = reader2["SOITITLE"].ToString();
                        }
                        connection2.Dispose();
                    };
                }

                connection.Dispose();
            }

            Label1.Text = HttpUtility.HtmlEncode(editsoi);

            // lesson ddlist
            string listsource = "";
            // The empty first option lets the select start with nothing chosen.
            listsource += "<option value=''>Select Lesson</option>";
            using (SqlConnection connection3 = new SqlConnection(connectionstring))
            {
                connection3.Open();

                // add all our actual lessons
                SqlCommand command3 = new SqlCommand("SELECT * from Lesson where status=1 order by LESSNUMBER");
                command3.Connection = connection3;

                SqlDataReader reader3 = command3.ExecuteReader();
                while (reader3.Read())
                {
                    var gettablelessid = reader3["lessid"].ToString();
                    var gettablelessnumber = reader3["LESSNUMBER"].ToString();
                    var gettablelesstitle = reader3["LESSTITLE"].ToString();
                    // Only lessons with status 1, sorted by LESSNUMBER; each option's value is the
                    // lessid and its text is the number and title.
                    listsource += "<option value='" + HttpUtility.HtmlAttributeEncode(gettablelessid) + "'>" + HttpUtility.HtmlEncode(gettablelessnumber) + " | " + HttpUtility.HtmlEncode(gettablelesstitle) + "</option>";
                }

                connection3.Dispose();
            }

            // The same option string feeds two labels, so the markup is built once.
            Label2.Text = listsource;
            Label7.Text = listsource;

            // Prerequisite options have no placeholder entry; the same query runs again on its own
            // connection.
            string listsourceprereqs = "";
            using (SqlConnection connection4 = new SqlConnection(connectionstring))
            {
                connection4.Open();

                // add all our actual lessons
                SqlCommand command4 = new SqlCommand("SELECT * from Lesson where status=1 order by LESSNUMBER");
                command4.Connection = connection4;

                SqlDataReader reader4 = command4.ExecuteReader();
                while (reader4.Read())
                {
                    var gettablelessid = reader4["lessid"].ToString();
                    var gettablelessnumber = reader4["LESSNUMBER"].ToString();
                    var gettablelesstitle = reader4["LESSTITLE"].ToString();
                    listsourceprereqs += "<option value=" + gettablelessid + ">" + HttpUtility.HtmlEncode(gettablelessnumber) + " | " + HttpUtility.HtmlEncode(gettablelesstitle) + "</option>";
                }

                connection4.Dispose();
            }

            // One copy per prerequisite select, eight in all.
            Label3.Text = listsourceprereqs;
            Label4.Text = listsourceprereqs;
            Label5.Text = listsourceprereqs;
            Label6.Text = listsourceprereqs;

            Label8.Text = listsourceprereqs;
            Label9.Text = listsourceprereqs;
            Label10.Text = listsourceprereqs;
            Label11.Text = listsourceprereqs;
        }


        protected void btnSave_Click(object sender, EventArgs e)
        {
            string connectionstring;
            connectionstring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // get query string parameter values
            string buildid = Request.QueryString["buildid"];
            string hiddenid = rowindex.Value;
            string hiddenupdate = newrow.Value;

            // reload page when nothing was reordered
            if (hiddenid == null || hiddenid == "")
            {
                // Nothing posted in rowindex means no reorder, so the page just reloads.
                Response.Write("<script>window.location.href='../SOITable/editsoitable.aspx?buildid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(buildid)) + "'</script>");
                return;
            }

            // split string values into seperate lists
            List<string> listnumbers = new List<string>();
            List<int> listupdate = new List<int>();

            // rowindex holds old row numbers and newrow the matching new ones, comma-separated and
            // paired by position; both lists must be the same length and every entry must parse as
            // an integer.
            string[] arrhidden = hiddenid.Split(',');
            string[] arrupdate = hiddenupdate.Split(',');
            for (int i = 0; i < arrhidden.Length; i++)
            {
                int row_id = int.Parse(arrhidden[i]);
                int new_id = int.Parse(arrupdate[i]);
                string number = "";

                //get row id of selected row number
                using (SqlConnection connection = new SqlConnection(connectionstring))
                {
                    connection.Open();

                    SqlCommand command = new SqlCommand("SELECT * from builds_list where buildid=@buildid and row_number=@row_number");
                    command.Parameters.AddWithValue("@buildid", buildid);
                    command.Parameters.AddWithValue("@row_number", row_id);
                    command.Connection = connection;

                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        number = reader["id"].ToString();
                    }

                    connection.Dispose();
                }

                // A row number with no match adds an empty id.
                listnumbers.Add(number);
                listupdate.Add(new_id);
            }

            // Updates run only after every lookup above. Example: swapping rows 2 and 3 posts
            // "2,3" and "3,2"; the ids of rows 2 and 3 are found first, then the row that was 2 is
            // set to 3 and the one that was 3 to 2. Looking up row 3 after the first update would
            // find two rows.
            for (int i = 0; i < listnumbers.Count; i++)
            {
                    // update row number
                    SqlConnection updateconnection = new SqlConnection(connectionstring);
                    SqlCommand commanddata = new SqlCommand("UPDATE Builds_list SET row_number=@row_number where id=@id", updateconnection);
                    commanddata.Parameters.AddWithValue("@row_number", listupdate[i]);
                    commanddata.Parameters.AddWithValue("@id", listnumbers[i]);
                    updateconnection.Open();
                    commanddata.ExecuteNonQuery();
                    updateconnection.Dispose();

            }


            //redirect to SOI table page after data is updated
            Response.Redirect("../SOITable/editsoitable.aspx?buildid=" + buildid, true);
        }
    }
}
