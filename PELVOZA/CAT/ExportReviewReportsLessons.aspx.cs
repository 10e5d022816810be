/*
 * Builds an Excel sheet of the reviews for one or more lessons and streams it to the browser as a
 * download. The lessid query value is either one id or a comma-separated list. Each id's reviews
 * are read in review_date order and appended one row each. For every review row, two more queries
 * fetch the lesson number and title and the instructor's name and username, and the date and TCP
 * flag are reformatted. The workbook is saved to a GUID-named temporary file, read back into
 * memory, deleted, and written to the response as an attachment named REVIEWREPORT.xlsx.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using OfficeOpenXml.Style;

namespace PELVOZA.CAT
{
    public partial class ExportReviewReportsLessons : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string lessid = Request.QueryString["lessid"];
            // The GUID keeps temporary files from concurrent requests apart; the file is deleted
            // once it has been read back.
            string reportPath = Server.MapPath("~/files/REVIEWREPORT_" + Guid.NewGuid().ToString("N") + ".xlsx");

            using (OfficeOpenXml.ExcelPackage excel = new OfficeOpenXml.ExcelPackage())
            {
                var IP = excel.Workbook.Worksheets.Add("REVIEWREPORT");
                // This looks the sheet up by the name it was just added under, so IP is still the
                // new sheet.
                IP = excel.Workbook.Worksheets["REVIEWREPORT"];
                List<string[]> headerRow = new List<string[]>()
                {
                    new string[] { "LESSON", "REVIEW DATE", "INSTRUCTOR", "TCP REQUESTED", "COMMENTS" }
                };

                // Determine the header range (e.g. A1:D1)
                string headerRange = "A1:" + Char.ConvertFromUtf32(headerRow[0].Length + 64) + "1";

                // Target a worksheet
                var worksheet = IP.Cells[headerRange];

                // Popular header row data
                worksheet.LoadFromArrays(headerRow);

                // Mirror styling from CA
                worksheet.Style.Fill.PatternType = ExcelFillStyle.Solid;
                // Use custom color
                worksheet.Style.Fill.BackgroundColor.SetColor(Color.DeepSkyBlue);
                // Freezing at row 2, column 1 keeps the header row visible while scrolling.
                IP.View.FreezePanes(2, 1);

                FileInfo convertedFile = new FileInfo(reportPath);
                int rowIndex = 2;
                string mybConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                // With no lessid, both branches are skipped and the download holds only the header
                // row.
                if (lessid != null) {
                    if (lessid.Contains(","))
                    {
                        // Each id is queried on its own, so rows are grouped by id in list order
                        // and sorted by review_date within each id. Pieces are bound exactly as
                        // split, with no trimming, so "3,4" queries "3" and then "4".
                        List<string> lessids = new List<string>(lessid.Split(','));
                        for (int i = 0; i < lessids.Count; i++)
                        {
                            // Each id gets its own connection, which stays open while that id's
                            // reviews are read and is disposed when they are done.
                            SqlConnection myConnection3 = new SqlConnection(mybConnString);
                            myConnection3.Open();
                            SqlCommand cmd = new SqlCommand("SELECT * from Review where lessid=@lessid order by review_date");
                            cmd.Parameters.AddWithValue("@lessid", lessids[i]);
                            cmd.Connection = myConnection3;
                            SqlDataReader reader = cmd.ExecuteReader();
                            while (reader.Read())
                            {
                                string myLessid = reader["lessid"].ToString();
                                string lesson = "";
                                // The lesson lookup uses a second connection because the review
                                // reader still holds myConnection3 open. A SqlConnection runs only
                                // one open reader at a time unless multiple active result sets are
                                // enabled.
                                SqlConnection myConnection = new SqlConnection(mybConnString);
                                myConnection.Open();
                                SqlCommand cmd2 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                                cmd2.Parameters.AddWithValue("@lessid", myLessid);
                                cmd2.Connection = myConnection;
                                SqlDataReader reader2 = cmd2.ExecuteReader();
                                while (reader2.Read())
                                {
                                    string lessnum = reader2["lessnumber"].ToString();
                                    string lesstitle = reader2["lesstitle"].ToString();
                                    // If several lesson rows match, the last one read wins. If
                                    // none match, the cell stays "".
                                    lesson = lessnum + " | " + lesstitle;
                                }
                                myConnection.Dispose();

                                string reviewdate = reader["review_date"].ToString();
                                // This is the 1900 default datetime as DataReader ToString renders
                                // it under the current culture, and it is shown as a blank cell.
                                if (reviewdate == "1/1/1900 12:00:00 AM")
                                {
                                    reviewdate = "";
                                }
                                if (reviewdate != "")
                                {
                                    // Any other date is parsed back and written as MM/dd/yyyy with
                                    // no time part.
                                    DateTime pTime = DateTime.Parse(reviewdate);
                                    reviewdate = pTime.ToString("MM/dd/yyyy");
                                }

                                string tcp = reader["tcp"].ToString();
                                string tcpreq = "";
                                // Only the text "1" means Yes. Any other value, including NULL
                                // (which ToString turns into ""), gives No.
                                if (tcp == "1")
                                {
                                    tcpreq = "Yes";
                                }
                                else
                                {
                                    tcpreq = "No";
                                }
                                string comments = reader["comments"].ToString();
                                string memberid = reader["instructorid"].ToString();
                                string memberinfo = "";
                                SqlConnection myConnection2 = new SqlConnection(mybConnString);
                                myConnection2.Open();
                                SqlCommand cmd3 = new SqlCommand("SELECT * from members where id=@id");
                                cmd3.Parameters.AddWithValue("@id", memberid);
                                cmd3.Connection = myConnection2;
                                SqlDataReader reader3 = cmd3.ExecuteReader();
                                while (reader3.Read())
                                {
                                    string firstname = reader3["firstname"].ToString();
                                    string lastname = reader3["lastname"].ToString();
                                    string username = reader3["username"].ToString();
                                    // Builds text of the form lastname,firstname (username). If no
                                    // member matches, the cell stays "". If several match, the
                                    // last one read wins.
                                    memberinfo = lastname + "," + firstname + " (" + username + ")";
                                }
                                myConnection2.Dispose();
                                List<object[]> inputRows2 = new List<object[]> { new object[] { lesson, reviewdate, memberinfo, tcpreq, comments } };
                                IP.Cells[rowIndex, 1].LoadFromArrays(inputRows2);
                                // Autofit runs over the whole used range after every row in the
                                // multi-id path. The fixed widths set after the loops replace it
                                // for all five columns.
                                IP.Cells[IP.Dimension.Address].AutoFitColumns();
                                rowIndex++;
                            }
                            myConnection3.Dispose();
                        }
                    }
                    else
                    {
                        // The single-id path repeats the per-row steps above for one id, without
                        // the autofit.
                        SqlConnection myConnection3 = new SqlConnection(mybConnString);
                        myConnection3.Open();
                        SqlCommand cmd = new SqlCommand("SELECT * from Review where lessid=@lessid order by review_date");
                        cmd.Parameters.AddWithValue("@lessid", lessid);
                        cmd.Connection = myConnection3;
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            string myLessid = reader["lessid"].ToString();
                            string lesson = "";
                            SqlConnection myConnection = new SqlConnection(mybConnString);
                            myConnection.Open();
                            SqlCommand cmd2 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            cmd2.Parameters.AddWithValue("@lessid", myLessid);
                            cmd2.Connection = myConnection;
                            SqlDataReader reader2 = cmd2.ExecuteReader();
                            while (reader2.Read())
                            {
                                string lessnum = reader2["lessnumber"].ToString();
                                string lesstitle = reader2["lesstitle"].ToString();
                                lesson = lessnum + " | " + lesstitle;
                            }
                            myConnection.Dispose();

                            string reviewdate = reader["review_date"].ToString();
                            if (reviewdate == "1/1/1900 12:00:00 AM")
                            {
                                reviewdate = "";
                            }
                            if (reviewdate != "")
                            {
                                DateTime pTime = DateTime.Parse(reviewdate);
                                reviewdate = pTime.ToString("MM/dd/yyyy");
                            }

                            string tcp = reader["tcp"].ToString();
                            string tcpreq = "";
                            if (tcp == "1")
                            {
                                tcpreq = "Yes";
                            }
                            else
                            {
                                tcpreq = "No";
                            }
                            string comments = reader["comments"].ToString();
                            string memberid = reader["instructorid"].ToString();
                            string memberinfo = "";
                            SqlConnection myConnection2 = new SqlConnection(mybConnString);
                            myConnection2.Open();
                            SqlCommand cmd3 = new SqlCommand("SELECT * from members where id=@id");
                            cmd3.Parameters.AddWithValue("@id", memberid);
                            cmd3.Connection = myConnection2;
                            SqlDataReader reader3 = cmd3.ExecuteReader();
                            while (reader3.Read())
                            {
                                string firstname = reader3["firstname"].ToString();
                                string lastname = reader3["lastname"].ToString();
                                string username = reader3["username"].ToString();
                                memberinfo = lastname + "," + firstname + " (" + username + ")";
                            }
                            myConnection2.Dispose();
                            List<object[]> inputRows2 = new List<object[]> { new object[] { lesson, reviewdate, memberinfo, tcpreq, comments } };
                            IP.Cells[rowIndex, 1].LoadFromArrays(inputRows2);
                            rowIndex++;
                        }
                        myConnection3.Dispose();
                    }
                }
                                
                // These widths and wrap settings are applied after all rows are written, so
                // columns 1 and 5 wrap long lesson and comment text in both paths.
                IP.Column(1).Width = 60;
                IP.Column(1).Style.WrapText = true;
                IP.Column(2).Width = 12.5;
                IP.Column(3).Width = 30;
                IP.Column(4).Width = 12.5;
                IP.Column(5).Width = 60;
                IP.Column(5).Style.WrapText = true;
                excel.SaveAs(convertedFile);
            }
            Byte[] btDocument; 
            // The bytes are read into memory before the file is deleted, so nothing is left in
            // ~/files.
            btDocument = File.ReadAllBytes(reportPath);
            File.Delete(reportPath);
            // Clear removes any output buffered so far, so the response body holds only the
            // workbook bytes.
            Response.Clear();
            Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // The attachment disposition makes the browser download the file under the fixed name
            // REVIEWREPORT.xlsx, not the GUID name.
            Response.AddHeader("Content-Disposition", "attachment; filename=REVIEWREPORT.xlsx");
            Response.BinaryWrite(btDocument);
            Response.Flush();
            // SuppressContent after Flush stops the page's own markup from being added after the
            // binary. CompleteRequest then skips the rest of the pipeline.
            Response.SuppressContent = true;
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
