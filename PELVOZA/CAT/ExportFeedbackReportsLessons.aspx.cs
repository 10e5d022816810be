/*
 * Exports the feedback records of one or more lessons to an Excel file with EPPlus, in the same
 * seven-column layout as the general feedback export, then redirects the browser to the saved
 * file. The lessid query value is either a single id or a comma-separated list. Each id gets its
 * own Feedback query, and its rows are appended in list order, each id's rows sorted by
 * feedback_date. Every record triggers separate queries for the lesson, its two instructors and
 * the feedback type name, each on a fresh connection because the outer reader keeps its connection
 * busy. Without lessid the workbook holds only the header row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using System.Web.Security;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.WebControls.WebParts;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using OfficeOpenXml.Style;
using System.IO;
using System.Security;
using System.Security.Permissions;

namespace PELVOZA.CAT
{
    public partial class ExportFeedbackReportsLessons : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // lessid may be null, a single id, or several ids separated by commas; the branches
            // below depend on which.
            string lessid = Request.QueryString["lessid"];
           
            // The GUID's "N" format gives a hyphen-free name that differs on every request, so
            // concurrent exports write separate files.
            string reportName = "FEEDBACKREPORT_" + Guid.NewGuid().ToString("N") + ".xlsx";
            using (ExcelPackage xp = new ExcelPackage())
            {
                xp.Workbook.Worksheets.Add("FEEDBACKREPORT");

                ExcelWorksheet worksheet1 = xp.Workbook.Worksheets["FEEDBACKREPORT"];

                List<string[]> assessmentrefheaders = new List<string[]>()
            {
                new string[] { "LESSON", "FEEDBACK DATE", "FEEDBACK TYPE", "PRIMARY INSTRUCTOR", "ALTERNATE INSTRUCTOR", "TCP REQUESTED", "COMMENTS" }                    //Header
            };
                // With 7 headers the end column is 7 + 64 = 71, the letter "G", so the header
                // range is "A1:G1". This holds for up to 26 headers.
                string headerRange = "A1:" + Char.ConvertFromUtf32(assessmentrefheaders[0].Length + 64) + "1";
                ExcelRange tcond = worksheet1.Cells[headerRange];
                tcond.LoadFromArrays(assessmentrefheaders);
                tcond.Style.Fill.PatternType = ExcelFillStyle.Solid;
                tcond.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.DeepSkyBlue);
                // Row 1 stays frozen while scrolling; no columns are frozen.
                worksheet1.View.FreezePanes(2, 1);

                // The target path is only named here; SaveAs creates the file after all rows are
                // written.
                FileInfo template = new FileInfo(Server.MapPath("~/files/" + reportName));

                // One row counter is shared across all ids, so each id's records continue below
                // the previous id's instead of overwriting them.
                int rowinAssessmentData = 2;
                string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                // When lessid is absent neither branch runs, and the saved sheet holds only the
                // header.
                if (lessid != null)
                {
                    if (lessid.Contains(","))
                    {
                        // Split keeps empty pieces and surrounding spaces, so "12,,15" yields
                        // three entries with an empty middle one. Each piece is sent to the query
                        // exactly as split.
                        List<string> ListFiveDetails = new List<string>(lessid.Split(','));
                        for (int i = 0; i < ListFiveDetails.Count; i++)
                        {

                            // Each id opens and disposes its own connection, so only one id's
                            // Feedback reader is open at a time.
                            SqlConnection con = new SqlConnection(cs);
                            con.Open();
                            // Duplicate ids in the list are queried again, so their records appear
                            // twice in the sheet.
                            SqlCommand com = new SqlCommand("SELECT * from Feedback where lessid=@lessid order by feedback_date");
                            com.Parameters.AddWithValue("@lessid", ListFiveDetails[i]);
                            com.Connection = con;
                            SqlDataReader reader = com.ExecuteReader();
                            while (reader.Read())
                            {

                                // The lesson is looked up from the record's own lessid, not the
                                // list entry, so it uses the value stored in Feedback.
                                string ilessid = reader["lessid"].ToString();
                                string lessondetail = "";
                                string primaryinstructor = "";
                                string secondphase = "";
                                // A separate connection is needed here because the Feedback reader
                                // still occupies con.
                                SqlConnection con1 = new SqlConnection(cs);
                                con1.Open();
                                SqlCommand com1 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                                com1.Parameters.AddWithValue("@lessid", ilessid);
                                com1.Connection = con1;
                                SqlDataReader reader1 = com1.ExecuteReader();
                                // If several lesson rows match, the last one read wins. If none
                                // match, the lesson cell and both instructor ids stay empty.
                                while (reader1.Read())
                                {

                                    primaryinstructor = reader1["primary_instructor"].ToString();
                                    secondphase = reader1["alternate_instructor"].ToString();

                                    string lessonnumber = reader1["lessnumber"].ToString();
                                    string lessontitle = reader1["lesstitle"].ToString();
                                    lessondetail = lessonnumber + " | " + lessontitle;


                                }

                                con1.Dispose();
                                string primarynamedisplay = "";
                                string alternatenamedisplay = "";
                                // A blank primary instructor id skips the members lookup and
                                // leaves that cell empty.
                                if (primaryinstructor != "")
                                {
                                    SqlConnection con2 = new SqlConnection(cs);
                                    con2.Open();
                                    SqlCommand com2 = new SqlCommand("SELECT * from members where id=@id");
                                    com2.Parameters.AddWithValue("@id", primaryinstructor);
                                    com2.Connection = con2;
                                    SqlDataReader reader2 = com2.ExecuteReader();
                                    while (reader2.Read())
                                    {

                                        string firstname = reader2["firstname"].ToString();
                                        string lastname = reader2["lastname"].ToString();
                                        string username = reader2["username"].ToString();
                                        // The display form is last name, comma, first name with no
                                        // space, then the username in parentheses.
                                        primarynamedisplay = lastname + "," + firstname + " (" + username + ")";



                                    }
                                    con2.Dispose();

                                }

                                // The alternate instructor is resolved the same way as the primary
                                // and is skipped when blank.
                                if (secondphase != "")
                                {
                                    SqlConnection con2 = new SqlConnection(cs);
                                    con2.Open();
                                    SqlCommand com2 = new SqlCommand("SELECT * from members where id=@id");
                                    com2.Parameters.AddWithValue("@id", secondphase);
                                    com2.Connection = con2;
                                    SqlDataReader reader2 = com2.ExecuteReader();
                                    while (reader2.Read())
                                    {

                                        string firstname = reader2["firstname"].ToString();
                                        string lastname = reader2["lastname"].ToString();
                                        string username = reader2["username"].ToString();
                                        alternatenamedisplay = lastname + "," + firstname + " (" + username + ")";



                                    }
                                    con2.Dispose();
                                }

                                string feedbackdate = reader["feedback_date"].ToString();
                                // Text equal to this sentinel is treated as no date and left
                                // blank. The check compares text, so it depends on the server
                                // culture's date format.
                                if (feedbackdate == "1/1/1900 12:00:00 AM")
                                {
                                    feedbackdate = "";
                                }

                                if (feedbackdate != "")
                                {
                                    // DateTime.Parse follows the server culture and throws on
                                    // unreadable text, which stops the whole export.
                                    DateTime datev = DateTime.Parse(feedbackdate);
                                    feedbackdate = datev.ToString("MM/dd/yyyy");
                                }
                                string dtcp = reader["tcp"].ToString();
                                string ftcp = "";
                                // Only a value whose text is exactly "1" becomes Yes; anything
                                // else, NULL included, becomes No.
                                if (dtcp == "1")
                                {
                                    ftcp = "Yes";
                                }
                                else
                                {
                                    ftcp = "No";
                                }
                                string comments = reader["comments"].ToString();
                                string feedbacktype = reader["feedback_type"].ToString();
                                string feedbackname = "";
                                // The type name lookup runs for every record; an id with no match
                                // leaves the cell empty.
                                SqlConnection con3 = new SqlConnection(cs);
                                con3.Open();
                                SqlCommand com3 = new SqlCommand("SELECT * from feedback_types where id=@id");
                                com3.Parameters.AddWithValue("@id", feedbacktype);
                                com3.Connection = con3;
                                SqlDataReader reader3 = com3.ExecuteReader();
                                while (reader3.Read())
                                {

                                    feedbackname = reader3["feedback_type"].ToString();

                                }
                                con3.Dispose();

                                var tablebodycontent2 = new List<object[]>()
                        {
                            new object[] { lessondetail, feedbackdate, feedbackname, primarynamedisplay, alternatenamedisplay, ftcp, comments },




                        };



                                // The single array fills columns 1 to 7 of the current row.
                                worksheet1.Cells[rowinAssessmentData, 1].LoadFromArrays(tablebodycontent2);

                                // This branch auto-fits the used range after every row. The fixed
                                // widths set after the loops then replace the widths of columns 1
                                // to 7.
                                worksheet1.Cells[worksheet1.Dimension.Address].AutoFitColumns();


                                // Advancing here keeps the next record, even one from the next id,
                                // on a new row.
                                rowinAssessmentData = rowinAssessmentData + 1;



                            }

                            // The connection is disposed per id, before the next id's query opens
                            // another.
                            con.Dispose();



                            

                        }
                    }
                    else
                    {



                        // A value without a comma is sent whole as the single id. This branch
                        // repeats the per-record steps of the list branch but does not auto-fit
                        // columns.
                        SqlConnection con = new SqlConnection(cs);
                        con.Open();
                        SqlCommand com = new SqlCommand("SELECT * from Feedback where lessid=@lessid order by feedback_date");
                        com.Parameters.AddWithValue("@lessid", lessid);
                        com.Connection = con;
                        SqlDataReader reader = com.ExecuteReader();
                        while (reader.Read())
                        {

                            // The lesson is resolved from the record's own lessid.
                            string ilessid = reader["lessid"].ToString();
                            string lessondetail = "";
                            string primaryinstructor = "";
                            string secondphase = "";
                            // The lesson lookup uses its own connection because the Feedback
                            // reader still holds con.
                            SqlConnection con1 = new SqlConnection(cs);
                            con1.Open();
                            SqlCommand com1 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            com1.Parameters.AddWithValue("@lessid", ilessid);
                            com1.Connection = con1;
                            SqlDataReader reader1 = com1.ExecuteReader();
                            // The last matching lesson row wins; with none, the lesson and
                            // instructor values stay empty.
                            while (reader1.Read())
                            {

                                primaryinstructor = reader1["primary_instructor"].ToString();
                                secondphase = reader1["alternate_instructor"].ToString();

                                string lessonnumber = reader1["lessnumber"].ToString();
                                string lessontitle = reader1["lesstitle"].ToString();
                                lessondetail = lessonnumber + " | " + lessontitle;


                            }

                            con1.Dispose();
                            string primarynamedisplay = "";
                            string alternatenamedisplay = "";
                            // The members lookup runs only for a non-blank primary instructor id.
                            if (primaryinstructor != "")
                            {
                                SqlConnection con2 = new SqlConnection(cs);
                                con2.Open();
                                SqlCommand com2 = new SqlCommand("SELECT * from members where id=@id");
                                com2.Parameters.AddWithValue("@id", primaryinstructor);
                                com2.Connection = con2;
                                SqlDataReader reader2 = com2.ExecuteReader();
                                while (reader2.Read())
                                {

                                    string firstname = reader2["firstname"].ToString();
                                    string lastname = reader2["lastname"].ToString();
                                    string username = reader2["username"].ToString();
                                    primarynamedisplay = lastname + "," + firstname + " (" + username + ")";



                                }
                                con2.Dispose();

                            }

                            // The alternate instructor is handled like the primary one.
                            if (secondphase != "")
                            {
                                SqlConnection con2 = new SqlConnection(cs);
                                con2.Open();
                                SqlCommand com2 = new SqlCommand("SELECT * from members where id=@id");
                                com2.Parameters.AddWithValue("@id", secondphase);
                                com2.Connection = con2;
                                SqlDataReader reader2 = com2.ExecuteReader();
                                while (reader2.Read())
                                {

                                    string firstname = reader2["firstname"].ToString();
                                    string lastname = reader2["lastname"].ToString();
                                    string username = reader2["username"].ToString();
                                    alternatenamedisplay = lastname + "," + firstname + " (" + username + ")";



                                }
                                con2.Dispose();
                            }

                            string feedbackdate = reader["feedback_date"].ToString();
                            // The sentinel date text becomes an empty cell rather than a parsed
                            // date.
                            if (feedbackdate == "1/1/1900 12:00:00 AM")
                            {
                                feedbackdate = "";
                            }

                            if (feedbackdate != "")
                            {
                                // The date is reformatted as month/day/four-digit year;
                                // unparseable text throws.
                                DateTime datev = DateTime.Parse(feedbackdate);
                                feedbackdate = datev.ToString("MM/dd/yyyy");
                            }
                            string dtcp = reader["tcp"].ToString();
                            string ftcp = "";
                            // Yes only for the exact text "1", otherwise No.
                            if (dtcp == "1")
                            {
                                ftcp = "Yes";
                            }
                            else
                            {
                                ftcp = "No";
                            }
                            string comments = reader["comments"].ToString();
                            string feedbacktype = reader["feedback_type"].ToString();
                            string feedbackname = "";
                            // Each record's type name comes from its own query on a fresh
                            // connection.
                            SqlConnection con3 = new SqlConnection(cs);
                            con3.Open();
                            SqlCommand com3 = new SqlCommand("SELECT * from feedback_types where id=@id");
                            com3.Parameters.AddWithValue("@id", feedbacktype);
                            com3.Connection = con3;
                            SqlDataReader reader3 = com3.ExecuteReader();
                            while (reader3.Read())
                            {

                                feedbackname = reader3["feedback_type"].ToString();

                            }

                            con3.Dispose();

                            var tablebodycontent2 = new List<object[]>()
                    {
                        new object[] { lessondetail, feedbackdate, feedbackname, primarynamedisplay, alternatenamedisplay, ftcp, comments },




                    };

                            // Each record fills columns 1 to 7 of the current row, starting at row
                            // 2.
                            worksheet1.Cells[rowinAssessmentData, 1].LoadFromArrays(tablebodycontent2);


                            rowinAssessmentData = rowinAssessmentData + 1;



                        }

                        // Disposing con closes the Feedback reader's connection once all records
                        // are written.
                        con.Dispose();


                    }



                }


                // The same widths and wrapping as the general export apply, set once after all
                // rows exist.
                worksheet1.Column(1).Width = 60;
                worksheet1.Column(1).Style.WrapText = true;
                worksheet1.Column(2).Width = 14.3;
                worksheet1.Column(3).Width = 20;
                worksheet1.Column(4).Width = 24;
                worksheet1.Column(5).Width = 24;
                worksheet1.Column(6).Width = 14.3;
                worksheet1.Column(7).Width = 80;
                worksheet1.Column(7).Style.WrapText = true;
                



                // The package is written to the mapped ~/files path named earlier.
                xp.SaveAs(template);



            }
            var fileData = File.ReadAllBytes(Server.MapPath("~/files/" + reportName));
            // Redirect with false plus CompleteRequest ends the request without a thread abort,
            // and the browser then fetches the saved file.
            Response.Redirect("../files/" + reportName, false);
            this.Context.ApplicationInstance.CompleteRequest();

        }
    }
}
