/*
 * Renders a feedback report page for a signed-in user. It first checks the session, then fills two
 * labels with HTML option lists (feedback types and active lessons). Depending on the query
 * string, it fills a third label with table rows of feedback records. Five query-string filters
 * (feedbacktypeid, all=true, lessid, startdate, tcp) are tested by independent if blocks rather
 * than as alternatives, and every block that runs overwrites Label3, so when several are present
 * the last one in that order decides the output. Each block builds a row the same way: one
 * feedback record drives separate lookups of its lesson, both instructors and its feedback type
 * name, each on a fresh connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

using System.Data.SqlClient;

namespace PELVOZA.CAT
{
    /// <summary>
    /// Code-behind whose only logic is Page_Load; the three labels are filled with raw HTML
    /// strings, so any database text must be encoded here before it is concatenated.
    /// </summary>
    public class FeedbackReports : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the option markup for the lesson dropdown, one option per Lesson row that
        /// passes the MP and status filter.
        /// </summary>
        protected Label Label2;
        /// <summary>
        /// Receives the option markup for the feedback type dropdown, starting with a placeholder
        /// option whose value is 0.
        /// </summary>
        protected Label Label1;
        /// <summary>
        /// Receives the table rows of the report; it stays unset when none of the filter
        /// query-string values is present.
        /// </summary>
        protected Label Label3;

        /// <summary>
        /// Runs on every request, postbacks included, because there is no IsPostBack check. Both
        /// dropdown lists are rebuilt each time, and the report is driven only by the query string,
        /// never by posted form values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing UserName session value ends processing before any database work, so none
            // of the labels is filled.
            if (Session["UserName"] == null)
            {

                // Response.Write output lands ahead of the page markup; the browser shows the
                // alert, then the second script navigates away to the site root page.
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");

                // Returning from Page_Load does not end the response, so the page still renders,
                // just with empty labels.
                return;
            }

       

            string t = "";
            string s3 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            // The placeholder comes first so the dropdown opens on a non-selection whose value 0
            // differs from any listed id.
            t = t + "<option value='0'>Select Feedback Type</option>";

            // The connection is opened and disposed by hand; Dispose further down closes it
            // together with the open reader.
            SqlConnection myConn1 = new SqlConnection(s3);
            myConn1.Open();
            SqlCommand Command1 = new SqlCommand("SELECT * from Feedback_Types order by id");
            Command1.Connection = myConn1;
            SqlDataReader DataReader1 = Command1.ExecuteReader();
            // One option per Feedback_Types row, in id order.
            while (DataReader1.Read())
            {
                string id = DataReader1["id"].ToString();

                string uname = DataReader1["feedback_type"].ToString();


                    // Only the display text goes through HtmlEncode; the id is placed as the
                    // option value exactly as read.
                    t = t + "<option value=" + id + ">" + HttpUtility.HtmlEncode(uname) + "</option>";
              


            }
            myConn1.Dispose();
            // Label renders Text without encoding, so the option tags reach the browser as markup,
            // which is why the names were encoded one by one above.
            Label1.Text = t;





            string l = "";
            string s2 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            l = l + "<option value='0'>Select Lesson</option>";

            SqlConnection myConn = new SqlConnection(s2);
            myConn.Open();
            // Rows are excluded when MP is 1 or status is 2, and also when either column is NULL,
            // because a comparison with NULL never evaluates to true in SQL.
            SqlCommand Command = new SqlCommand("SELECT * from Lesson where (MP != 1) and (status != 2) order by LESSNUMBER");
            Command.Connection = myConn;
            SqlDataReader DataReader = Command.ExecuteReader();
            while (DataReader.Read())
            {
                string id = DataReader["lessid"].ToString();
                string ln = DataReader["LESSNUMBER"].ToString();
                string lt = DataReader["LESSTITLE"].ToString();




                    // Display text is "number | title", each part encoded separately; for example
                    // number 12 and title "A&B" give "12 | A&amp;B".
                    l = l + "<option value=" + id + ">" + HttpUtility.HtmlEncode(ln) + " | " + HttpUtility.HtmlEncode(lt) + "</option>";
          

            }
            myConn.Dispose();
            Label2.Text = l;
            // The feedbacktypeid filter is only applied when the key is present; an empty value
            // still enters the block and is sent to the query as an empty string.
            string type = Request.QueryString["feedbacktypeid"];

            if (type != null)
            {
                string z = "";
                string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;


                SqlConnection myConnL = new SqlConnection(s);
                myConnL.Open();


                // The type is passed as a parameter, so its value is bound by the provider rather
                // than spliced into the SQL text.
                SqlCommand CommandL = new SqlCommand("SELECT * from Feedback where feedback_type=@type order by feedback_date");
                CommandL.Parameters.AddWithValue("@type", type);
                CommandL.Connection = myConnL;
                SqlDataReader DataReaderL = CommandL.ExecuteReader();
                // Each Feedback row becomes one table row; z accumulates them in feedback_date
                // order.
                while (DataReaderL.Read())
                {
                    string lessid = DataReaderL["lessid"].ToString();





                    // These start empty so a lessid with no matching lesson row yields blank
                    // lesson and instructor cells and skips both member lookups.
                    string lessnum = "";
                    string pint = "";
                    string aint = "";

                    // A second connection is needed because myConnL still has DataReaderL open,
                    // and a SqlConnection without multiple active result sets allows only one open
                    // reader at a time.
                    SqlConnection myConn2 = new SqlConnection(s);
                    myConn2.Open();
                    SqlCommand Command2 = new SqlCommand("SELECT * from lesson where lessid=" + lessid);
                    Command2.Connection = myConn2;
                    SqlDataReader DataReader2 = Command2.ExecuteReader();
                    // If several lesson rows share the lessid, the last one read wins; if none
                    // match, the defaults above stay.
                    while (DataReader2.Read())
                    {

                        pint = DataReader2["primary_instructor"].ToString();
                        aint = DataReader2["alternate_instructor"].ToString();
                         string lnum = DataReader2["lessnumber"].ToString();
                         string ltit = DataReader2["lesstitle"].ToString();
                        lessnum = lnum + " | " + ltit;

                    }
                    myConn2.Dispose();

                    string pintr = "";
                    string aintr = "";
                    // A NULL instructor column reads as an empty string through DBNull.ToString,
                    // so a lesson without a primary instructor skips this lookup and leaves the
                    // cell blank.
                    if (pint != "")
                    {
                        SqlConnection myConn23 = new SqlConnection(s);
                        myConn23.Open();
                        SqlCommand Command23 = new SqlCommand("SELECT * from members where id=" + pint);
                        Command23.Connection = myConn23;
                        SqlDataReader DataReader23 = Command23.ExecuteReader();
                        while (DataReader23.Read())
                        {
                            string fn = DataReader23["firstname"].ToString();
                            string ln = DataReader23["lastname"].ToString();
                            string u = DataReader23["username"].ToString();
                            // Shown as "Last,First (username)"; for example lastname "Ng",
                            // firstname "Al" and username "al1" give "Ng,Al (al1)". With no
                            // matching member the cell stays empty.
                            pintr = ln + "," + fn + " (" + u + ")";

                        }
                        myConn23.Dispose();
                    }
                    // Same lookup as the primary instructor, for the alternate column; the two are
                    // independent, so either cell can be blank on its own.
                    if (aint != "")
                    {
                        SqlConnection myConn234 = new SqlConnection(s);
                        myConn234.Open();
                        SqlCommand Command234 = new SqlCommand("SELECT * from members where id=" + aint);
                        Command234.Connection = myConn234;
                        SqlDataReader DataReader234 = Command234.ExecuteReader();
                        while (DataReader234.Read())
                        {
                            string fn = DataReader234["firstname"].ToString();
                            string ln = DataReader234["lastname"].ToString();
                            string u = DataReader234["username"].ToString();
                            aintr = ln + "," + fn + " (" + u + ")";

                        }
                        myConn234.Dispose();
                    }



                    // The value is the DateTime column rendered by ToString in the current
                    // culture, so the comparison below only matches when that culture produces
                    // exactly this text.
                    string d = DataReaderL["feedback_date"].ToString();
                    if (d == "1/1/1900 12:00:00 AM")
                    {
                        // That specific stored value is shown as an empty date cell instead of
                        // being formatted.
                        d = "";
                    }
                    if (d != "")
                    {
                        // The culture-formatted string is parsed back into a DateTime so it can be
                        // reformatted; the time part is dropped and month and day are zero-padded
                        // to two digits.
                        DateTime ddd = DateTime.Parse(d);
                        d = ddd.ToString("MM/dd/yyyy");
                    }
                    string tc = DataReaderL["tcp"].ToString();
                    string n = "";
                    // Only the exact text "1" shows Yes; "0", an empty string from NULL, or any
                    // other text all show No.
                    if (tc == "1")
                    {
                        n = "Yes";
                    }
                    else
                    {
                        n = "No";
                    }

                    string com = DataReaderL["comments"].ToString();


                    // The type name is looked up with the query-string type rather than the row's
                    // own column, so every row in this block shows the same name; the lookup is
                    // still repeated once per row.
                    string f = "";
                    SqlConnection myConnf = new SqlConnection(s);
                    myConnf.Open();
                    SqlCommand Commandf = new SqlCommand("SELECT * from feedback_types where id=@type");
                    Commandf.Parameters.AddWithValue("@type", type);
                    Commandf.Connection = myConnf;
                    SqlDataReader DataReaderf = Commandf.ExecuteReader();
                    while (DataReaderf.Read())
                    {

                        f = DataReaderf["feedback_type"].ToString();



                    }
                    myConnf.Dispose();




                    // Columns are lesson, date, type, primary instructor, alternate instructor,
                    // Yes/No and comments. The date and Yes/No cells are built by this code from a
                    // fixed format or fixed words, and the rest are HtmlEncoded.
                    z = z + "<tr><td>" + HttpUtility.HtmlEncode(lessnum) + "</td><td>" + d + "</td><td>"  + HttpUtility.HtmlEncode(f) + "</td><td>" + HttpUtility.HtmlEncode(pintr) + "</td><td>" + HttpUtility.HtmlEncode(aintr) + "</td><td>" + n + "</td><td>" + HttpUtility.HtmlEncode(com) + "</td></tr>";

                }
                myConnL.Dispose();

                // Assigned even when no feedback matched, leaving an empty table body that
                // replaces nothing set earlier in this request.
                Label3.Text = z;


            }
            // Only the exact lowercase value "true" lists every record; "True" or "1" do nothing.
            string feedall = Request.QueryString["all"];

            if (feedall == "true")
            {
                string z = "";
                string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                SqlConnection myConnL = new SqlConnection(s);
                myConnL.Open();


                // No filter, so the result covers the whole Feedback table, and each row triggers
                // the same per-row lookups as above.
                SqlCommand CommandL = new SqlCommand("SELECT * from Feedback order by feedback_date");
                CommandL.Connection = myConnL;
                SqlDataReader DataReaderL = CommandL.ExecuteReader();
                while (DataReaderL.Read())
                {
                    string lessid = DataReaderL["lessid"].ToString();


              


                    string lessnum = "";
                    string pint = "";
                    string aint = "";

                    SqlConnection myConn2 = new SqlConnection(s);
                    myConn2.Open();
                    SqlCommand Command2 = new SqlCommand("SELECT * from lesson where lessid=" + lessid);
                    Command2.Connection = myConn2;
                    SqlDataReader DataReader2 = Command2.ExecuteReader();
                    while (DataReader2.Read())
                    {

                        pint = DataReader2["primary_instructor"].ToString();
                        aint = DataReader2["alternate_instructor"].ToString();
                        string lnum = DataReader2["lessnumber"].ToString();
                        string ltit = DataReader2["lesstitle"].ToString();
                        lessnum = lnum + " | " + ltit;

                    }
                    myConn2.Dispose();

                    string pintr = "";
                    string aintr = "";
                    if (pint != "")
                    {
                        SqlConnection myConn23 = new SqlConnection(s);
                        myConn23.Open();
                        SqlCommand Command23 = new SqlCommand("SELECT * from members where id=" + pint);
                        Command23.Connection = myConn23;
                        SqlDataReader DataReader23 = Command23.ExecuteReader();
                        while (DataReader23.Read())
                        {
                            string fn = DataReader23["firstname"].ToString();
                            string ln = DataReader23["lastname"].ToString();
                            string u = DataReader23["username"].ToString();
                            pintr = ln + "," + fn + " (" + u + ")";

                        }
                        myConn23.Dispose();
                    }

                    if (aint != "")
                    {
                        SqlConnection myConn234 = new SqlConnection(s);
                        myConn234.Open();
                        SqlCommand Command234 = new SqlCommand("SELECT * from members where id=" + aint);
                        Command234.Connection = myConn234;
                        SqlDataReader DataReader234 = Command234.ExecuteReader();
                        while (DataReader234.Read())
                        {
                            string fn = DataReader234["firstname"].ToString();
                            string ln = DataReader234["lastname"].ToString();
                            string u = DataReader234["username"].ToString();
                            aintr = ln + "," + fn + " (" + u + ")";

                        }
                        myConn234.Dispose();
                    }



                    string d = DataReaderL["feedback_date"].ToString();
                    if (d == "1/1/1900 12:00:00 AM")
                    {
                        d = "";
                    }
                    if (d != "")
                    {
                        DateTime ddd = DateTime.Parse(d);
                        d = ddd.ToString("MM/dd/yyyy");
                    }
                    string tc = DataReaderL["tcp"].ToString();
                    string n = "";
                    if (tc == "1")
                    {
                        n = "Yes";
                    }
                    else
                    {
                        n = "No";
                    }

                    string com = DataReaderL["comments"].ToString();

                    // The local type, originally the query-string value, is overwritten with this
                    // row's feedback_type. The feedbacktypeid block has already finished, so the
                    // reuse does not change its output.
                    type = DataReaderL["feedback_type"].ToString();

                    string f = "";
                    SqlConnection myConnf = new SqlConnection(s);
                    myConnf.Open();
                    // Unlike the feedbacktypeid block, the name here comes from each row's own
                    // type id, so mixed types show their own labels.
                    SqlCommand Commandf = new SqlCommand("SELECT * from feedback_types where id=" + type);
                    Commandf.Connection = myConnf;
                    SqlDataReader DataReaderf = Commandf.ExecuteReader();
                    while (DataReaderf.Read())
                    {

                        f = DataReaderf["feedback_type"].ToString();



                    }
                    myConnf.Dispose();





                    z = z + "<tr><td>" + HttpUtility.HtmlEncode(lessnum) + "</td><td>" + d + "</td><td>" + HttpUtility.HtmlEncode(f) + "</td><td>" + HttpUtility.HtmlEncode(pintr) + "</td><td>" + HttpUtility.HtmlEncode(aintr) + "</td><td>" + n + "</td><td>" + HttpUtility.HtmlEncode(com) + "</td></tr>";

                }
                myConnL.Dispose();

                // Overwrites whatever the feedbacktypeid block put in Label3 if both query values
                // were given.
                Label3.Text = z;


            }





            // The lessid value can hold one lesson id or several separated by commas.
            string lessidt = Request.QueryString["lessid"];

            if (lessidt != null)
            {

                string z = "";
                string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;


                // The comma decides between the multi-lesson loop and the single-id query below.
                if (lessidt.Contains(","))
                {
                    // Split keeps the pieces in order and does not trim or deduplicate them; for
                    // example "3,7" runs a query for "3" and then for "7", and "3,3" lists lesson
                    // 3's feedback twice.
                    List<string> myNumbers = new List<string>(lessidt.Split(','));

                    // Each piece gets its own connection and query, so rows are grouped by lesson
                    // in list order and sorted by date only within a group.
                    for (int i = 0; i < myNumbers.Count; i++)
                    {
             
                        SqlConnection myConnL = new SqlConnection(s);
                        myConnL.Open();
                        // Each piece is bound as a parameter, one at a time, rather than built
                        // into an IN list.
                        SqlCommand CommandL = new SqlCommand("SELECT * from Feedback where lessid=@lessid order by feedback_date");
                        CommandL.Parameters.AddWithValue("@lessid", myNumbers[i]);
                        CommandL.Connection = myConnL;
                        SqlDataReader DataReaderL = CommandL.ExecuteReader();
                        while (DataReaderL.Read())
                        {
                            string lessid = DataReaderL["lessid"].ToString();





                            string lessnum = "";
                            string pint = "";
                            string aint = "";

                            SqlConnection myConn2 = new SqlConnection(s);
                            myConn2.Open();
                            SqlCommand Command2 = new SqlCommand("SELECT * from lesson where lessid=" + lessid);
                            Command2.Connection = myConn2;
                            SqlDataReader DataReader2 = Command2.ExecuteReader();
                            while (DataReader2.Read())
                            {

                                pint = DataReader2["primary_instructor"].ToString();
                                aint = DataReader2["alternate_instructor"].ToString();
                                string lnum = DataReader2["lessnumber"].ToString();
                                string ltit = DataReader2["lesstitle"].ToString();
                                lessnum = lnum + " | " + ltit;

                            }
                            myConn2.Dispose();

                            string pintr = "";
                            string aintr = "";
                            if (pint != "")
                            {
                                SqlConnection myConn23 = new SqlConnection(s);
                                myConn23.Open();
                                SqlCommand Command23 = new SqlCommand("SELECT * from members where id=" + pint);
                                Command23.Connection = myConn23;
                                SqlDataReader DataReader23 = Command23.ExecuteReader();
                                while (DataReader23.Read())
                                {
                                    string fn = DataReader23["firstname"].ToString();
                                    string ln = DataReader23["lastname"].ToString();
                                    string u = DataReader23["username"].ToString();
                                    pintr = ln + "," + fn + " (" + u + ")";

                                }
                                myConn23.Dispose();
                            }
                            if (aint != "")
                            {
                                SqlConnection myConn234 = new SqlConnection(s);
                                myConn234.Open();
                                SqlCommand Command234 = new SqlCommand("SELECT * from members where id=" + aint);
                                Command234.Connection = myConn234;
                                SqlDataReader DataReader234 = Command234.ExecuteReader();
                                while (DataReader234.Read())
                                {
                                    string fn = DataReader234["firstname"].ToString();
                                    string ln = DataReader234["lastname"].ToString();
                                    string u = DataReader234["username"].ToString();
                                    aintr = ln + "," + fn + " (" + u + ")";

                                }
                                myConn234.Dispose();
                            }



                            string d = DataReaderL["feedback_date"].ToString();
                            if (d == "1/1/1900 12:00:00 AM")
                            {
                                d = "";
                            }
                            if (d != "")
                            {
                                DateTime ddd = DateTime.Parse(d);
                                d = ddd.ToString("MM/dd/yyyy");
                            }
                            string tc = DataReaderL["tcp"].ToString();
                            string n = "";
                            if (tc == "1")
                            {
                                n = "Yes";
                            }
                            else
                            {
                                n = "No";
                            }

                            string com = DataReaderL["comments"].ToString();

                            type = DataReaderL["feedback_type"].ToString();

                            string f = "";
                            SqlConnection myConnf = new SqlConnection(s);
                            myConnf.Open();
                            SqlCommand Commandf = new SqlCommand("SELECT * from feedback_types where id=" + type);
                            Commandf.Connection = myConnf;
                            SqlDataReader DataReaderf = Commandf.ExecuteReader();
                            while (DataReaderf.Read())
                            {

                                f = DataReaderf["feedback_type"].ToString();



                            }
                            myConnf.Dispose();




                            z = z + "<tr><td>" + HttpUtility.HtmlEncode(lessnum) + "</td><td>" + d + "</td><td>" + HttpUtility.HtmlEncode(f) + "</td><td>" + HttpUtility.HtmlEncode(pintr) + "</td><td>" + HttpUtility.HtmlEncode(aintr) + "</td><td>" + n + "</td><td>" + HttpUtility.HtmlEncode(com) + "</td></tr>";

                        }
                        // Closes this piece's connection before the next piece opens its own; z
                        // keeps growing across pieces.
                        myConnL.Dispose();


                    }

                    // Set once after all pieces, so Label3 gets the combined rows of every listed
                    // lesson.
                    Label3.Text = z;
                }
                else
                {


                    // Single-id path: the whole value, with no comma in it, is bound as the lessid
                    // parameter.
                    SqlConnection myConnL = new SqlConnection(s);
                    myConnL.Open();
                    
                        SqlCommand CommandL = new SqlCommand("SELECT * from Feedback where lessid=@lessid order by feedback_date");
                        CommandL.Parameters.AddWithValue("@lessid", lessidt);
                    
         
                        CommandL.Connection = myConnL;
                    SqlDataReader DataReaderL = CommandL.ExecuteReader();
                    while (DataReaderL.Read())
                    {
                        string lessid = DataReaderL["lessid"].ToString();





                        string lessnum = "";
                        string pint = "";
                        string aint = "";

                        SqlConnection myConn2 = new SqlConnection(s);
                        myConn2.Open();
                        SqlCommand Command2 = new SqlCommand("SELECT * from lesson where lessid=" + lessid);
                        Command2.Connection = myConn2;
                        SqlDataReader DataReader2 = Command2.ExecuteReader();
                        while (DataReader2.Read())
                        {

                            pint = DataReader2["primary_instructor"].ToString();
                            aint = DataReader2["alternate_instructor"].ToString();
                            string lnum = DataReader2["lessnumber"].ToString();
                            string ltit = DataReader2["lesstitle"].ToString();
                            lessnum = lnum + " | " + ltit;

                        }
                        myConn2.Dispose();

                        string pintr = "";
                        string aintr = "";
                        if (pint != "")
                        {
                            SqlConnection myConn23 = new SqlConnection(s);
                            myConn23.Open();
                            SqlCommand Command23 = new SqlCommand("SELECT * from members where id=" + pint);
                            Command23.Connection = myConn23;
                            SqlDataReader DataReader23 = Command23.ExecuteReader();
                            while (DataReader23.Read())
                            {
                                string fn = DataReader23["firstname"].ToString();
                                string ln = DataReader23["lastname"].ToString();
                                string u = DataReader23["username"].ToString();
                                pintr = ln + "," + fn + " (" + u + ")";

                            }
                            myConn23.Dispose();
                        }
                        if (aint != "")
                        {
                            SqlConnection myConn234 = new SqlConnection(s);
                            myConn234.Open();
                            SqlCommand Command234 = new SqlCommand("SELECT * from members where id=" + aint);
                            Command234.Connection = myConn234;
                            SqlDataReader DataReader234 = Command234.ExecuteReader();
                            while (DataReader234.Read())
                            {
                                string fn = DataReader234["firstname"].ToString();
                                string ln = DataReader234["lastname"].ToString();
                                string u = DataReader234["username"].ToString();
                                aintr = ln + "," + fn + " (" + u + ")";

                            }
                            myConn234.Dispose();
                        }



                        string d = DataReaderL["feedback_date"].ToString();
                        if (d == "1/1/1900 12:00:00 AM")
                        {
                            d = "";
                        }
                        if (d != "")
                        {
                            DateTime ddd = DateTime.Parse(d);
                            d = ddd.ToString("MM/dd/yyyy");
                        }
                        string tc = DataReaderL["tcp"].ToString();
                        string n = "";
                        if (tc == "1")
                        {
                            n = "Yes";
                        }
                        else
                        {
                            n = "No";
                        }

                        string com = DataReaderL["comments"].ToString();

                        type = DataReaderL["feedback_type"].ToString();

                        string f = "";
                        // The per-row type name lookup is the same as in the all=true block.
                        SqlConnection myConnf = new SqlConnection(s);
                        myConnf.Open();
                        SqlCommand Commandf = new SqlCommand("SELECT * from feedback_types where id=" + type);
                        Commandf.Connection = myConnf;
                        SqlDataReader DataReaderf = Commandf.ExecuteReader();
                        while (DataReaderf.Read())
                        {

                            f = DataReaderf["feedback_type"].ToString();



                        }
                        myConnf.Dispose();





                        z = z + "<tr><td>" + HttpUtility.HtmlEncode(lessnum) + "</td><td>" + d + "</td><td>" + HttpUtility.HtmlEncode(f) + "</td><td>" + HttpUtility.HtmlEncode(pintr) + "</td><td>" + HttpUtility.HtmlEncode(aintr) + "</td><td>" + n + "</td><td>" + HttpUtility.HtmlEncode(com) + "</td></tr>";

                    }
                    myConnL.Dispose();

                    // Overwrites any rows written by the earlier blocks in this request.
                    Label3.Text = z;

                }
            }



            // Only startdate decides whether this block runs; an enddate given on its own is
            // ignored.
            string startdate = Request.QueryString["startdate"];
            string enddate = Request.QueryString["enddate"];

            if (startdate != null)
            {
                string z = "";
                string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;


                SqlConnection myConnL = new SqlConnection(s);
                myConnL.Open();


                // BETWEEN includes both ends, so records dated exactly on the start or end value
                // are listed.
                SqlCommand CommandL = new SqlCommand("SELECT * from Feedback where feedback_date between @startdate and @enddate order by feedback_date");
                CommandL.Parameters.AddWithValue("@startdate", startdate);
                // A missing enddate is bound as an empty string rather than as NULL.
                CommandL.Parameters.AddWithValue("@enddate", enddate ?? "");
                CommandL.Connection = myConnL;
                SqlDataReader DataReaderL = CommandL.ExecuteReader();
                while (DataReaderL.Read())
                {
                    string lessid = DataReaderL["lessid"].ToString();





                    string lessnum = "";
                    string pint = "";
                    string aint = "";

                    SqlConnection myConn2 = new SqlConnection(s);
                    myConn2.Open();
                    SqlCommand Command2 = new SqlCommand("SELECT * from lesson where lessid=" + lessid);
                    Command2.Connection = myConn2;
                    SqlDataReader DataReader2 = Command2.ExecuteReader();
                    while (DataReader2.Read())
                    {

                        pint = DataReader2["primary_instructor"].ToString();
                        aint = DataReader2["alternate_instructor"].ToString();
                        string lnum = DataReader2["lessnumber"].ToString();
                        string ltit = DataReader2["lesstitle"].ToString();
                        lessnum = lnum + " | " + ltit;

                    }
                    myConn2.Dispose();

                    string pintr = "";
                    string aintr = "";
                    if (pint != "")
                    {
                        SqlConnection myConn23 = new SqlConnection(s);
                        myConn23.Open();
                        SqlCommand Command23 = new SqlCommand("SELECT * from members where id=" + pint);
                        Command23.Connection = myConn23;
                        SqlDataReader DataReader23 = Command23.ExecuteReader();
                        while (DataReader23.Read())
                        {
                            string fn = DataReader23["firstname"].ToString();
                            string ln = DataReader23["lastname"].ToString();
                            string u = DataReader23["username"].ToString();
                            pintr = ln + "," + fn + " (" + u + ")";

                        }
                        myConn23.Dispose();
                    }
                    if (aint != "")
                    {
                        SqlConnection myConn234 = new SqlConnection(s);
                        myConn234.Open();
                        SqlCommand Command234 = new SqlCommand("SELECT * from members where id=" + aint);
                        Command234.Connection = myConn234;
                        SqlDataReader DataReader234 = Command234.ExecuteReader();
                        while (DataReader234.Read())
                        {
                            string fn = DataReader234["firstname"].ToString();
                            string ln = DataReader234["lastname"].ToString();
                            string u = DataReader234["username"].ToString();
                            aintr = ln + "," + fn + " (" + u + ")";

                        }
                        myConn234.Dispose();
                    }



                    string d = DataReaderL["feedback_date"].ToString();
                    if (d == "1/1/1900 12:00:00 AM")
                    {
                        d = "";
                    }
                    if (d != "")
                    {
                        DateTime ddd = DateTime.Parse(d);
                        d = ddd.ToString("MM/dd/yyyy");
                    }
                    string tc = DataReaderL["tcp"].ToString();
                    string n = "";
                    if (tc == "1")
                    {
                        n = "Yes";
                    }
                    else
                    {
                        n = "No";
                    }

                    string com = DataReaderL["comments"].ToString();

                    type = DataReaderL["feedback_type"].ToString();

                    string f = "";
                    SqlConnection myConnf = new SqlConnection(s);
                    myConnf.Open();
                    SqlCommand Commandf = new SqlCommand("SELECT * from feedback_types where id=" + type);
                    Commandf.Connection = myConnf;
                    SqlDataReader DataReaderf = Commandf.ExecuteReader();
                    while (DataReaderf.Read())
                    {

                        f = DataReaderf["feedback_type"].ToString();



                    }
                    myConnf.Dispose();




                    // Same seven-column row layout as the other blocks, so all filters render into
                    // the same table.
                    z = z + "<tr><td>" + HttpUtility.HtmlEncode(lessnum) + "</td><td>" + d + "</td><td>" + HttpUtility.HtmlEncode(f) + "</td><td>" + HttpUtility.HtmlEncode(pintr) + "</td><td>" + HttpUtility.HtmlEncode(aintr) + "</td><td>" + n + "</td><td>" + HttpUtility.HtmlEncode(com) + "</td></tr>";

                }
                myConnL.Dispose();

                // Replaces the rows of any earlier block that also ran for this request.
                Label3.Text = z;


            }

            // Last filter in order; when present, its rows are what Label3 finally shows.
            string tcp = Request.QueryString["tcp"];

            if (tcp != null)
            {
                string z = "";
                string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;


                SqlConnection myConnL = new SqlConnection(s);
                myConnL.Open();


                // Compares the tcp column with the raw query-string value, so the filter depends
                // on which form the database accepts for that column.
                SqlCommand CommandL = new SqlCommand("SELECT * from Feedback where tcp=@tcp order by feedback_date");
                CommandL.Parameters.AddWithValue("@tcp", tcp);
                CommandL.Connection = myConnL;
                SqlDataReader DataReaderL = CommandL.ExecuteReader();
                while (DataReaderL.Read())
                {
                    string lessid = DataReaderL["lessid"].ToString();





                    string lessnum = "";
                    string pint = "";
                    string aint = "";

                    SqlConnection myConn2 = new SqlConnection(s);
                    myConn2.Open();
                    SqlCommand Command2 = new SqlCommand("SELECT * from lesson where lessid=" + lessid);
                    Command2.Connection = myConn2;
                    SqlDataReader DataReader2 = Command2.ExecuteReader();
                    while (DataReader2.Read())
                    {

                        pint = DataReader2["primary_instructor"].ToString();
                        aint = DataReader2["alternate_instructor"].ToString();
                        string lnum = DataReader2["lessnumber"].ToString();
                        string ltit = DataReader2["lesstitle"].ToString();
                        lessnum = lnum + " | " + ltit;

                    }
                    myConn2.Dispose();

                    string pintr = "";
                    string aintr = "";
                    if (pint != "")
                    {
                        SqlConnection myConn23 = new SqlConnection(s);
                        myConn23.Open();
                        SqlCommand Command23 = new SqlCommand("SELECT * from members where id=" + pint);
                        Command23.Connection = myConn23;
                        SqlDataReader DataReader23 = Command23.ExecuteReader();
                        while (DataReader23.Read())
                        {
                            string fn = DataReader23["firstname"].ToString();
                            string ln = DataReader23["lastname"].ToString();
                            string u = DataReader23["username"].ToString();
                            pintr = ln + "," + fn + " (" + u + ")";

                        }
                        myConn23.Dispose();
                    }
                    if (aint != "")
                    {
                        SqlConnection myConn234 = new SqlConnection(s);
                        myConn234.Open();
                        SqlCommand Command234 = new SqlCommand("SELECT * from members where id=" + aint);
                        Command234.Connection = myConn234;
                        SqlDataReader DataReader234 = Command234.ExecuteReader();
                        while (DataReader234.Read())
                        {
                            string fn = DataReader234["firstname"].ToString();
                            string ln = DataReader234["lastname"].ToString();
                            string u = DataReader234["username"].ToString();
                            aintr = ln + "," + fn + " (" + u + ")";

                        }
                        myConn234.Dispose();
                    }



                    string d = DataReaderL["feedback_date"].ToString();
                    if (d == "1/1/1900 12:00:00 AM")
                    {
                        d = "";
                    }
                    if(d != "")
                    {
                        DateTime ddd = DateTime.Parse(d);
                        d = ddd.ToString("MM/dd/yyyy");
                    }
                    string tc = DataReaderL["tcp"].ToString();
                    string n = "";
                    // The Yes/No cell still reflects the row's own tcp value as text, whatever
                    // value was used to filter.
                    if(tc == "1")
                    {
                        n = "Yes";
                    }
                    else
                    {
                        n = "No";
                    }

                    string com = DataReaderL["comments"].ToString();

                    type = DataReaderL["feedback_type"].ToString();

                    string f = "";
                    SqlConnection myConnf = new SqlConnection(s);
                    myConnf.Open();
                    SqlCommand Commandf = new SqlCommand("SELECT * from feedback_types where id=" + type);
                    Commandf.Connection = myConnf;
                    SqlDataReader DataReaderf = Commandf.ExecuteReader();
                    while (DataReaderf.Read())
                    {

                        f = DataReaderf["feedback_type"].ToString();



                    }
                    myConnf.Dispose();





                    z = z + "<tr><td>" + HttpUtility.HtmlEncode(lessnum) + "</td><td>" + d + "</td><td>" + HttpUtility.HtmlEncode(f) + "</td><td>" + HttpUtility.HtmlEncode(pintr) + "</td><td>" + HttpUtility.HtmlEncode(aintr) + "</td><td>" + n + "</td><td>" + HttpUtility.HtmlEncode(com) + "</td></tr>";

                }
                myConnL.Dispose();

                // Because this block runs last, a tcp value in the query string always decides
                // Label3 whenever it is present.
                Label3.Text = z;


            }
        }


    }
}
