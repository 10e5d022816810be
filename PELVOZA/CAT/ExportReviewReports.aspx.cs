/*
 * Builds an Excel review report on request and sends the browser to it as a saved file. The query
 * string chooses the rows: every review, every lesson with any reviews, one instructor's reviews,
 * or reviews in a date range; with none of these the page returns at once and no file is written.
 * The SQL is joined from fragments, one fragment is swapped or filled per mode, and parameters are
 * bound to match. Each row is passed through DbToWeb helpers for revision, date and member text,
 * written under a styled frozen header, and the workbook is saved under ~/files before a redirect.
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
    public partial class ExportReviewReports : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A GUID in the name gives each request its own file, so concurrent exports in ~/files
            // do not overwrite each other.
            string fileName = "REVIEWREPORT_" + Guid.NewGuid().ToString("N") + ".xlsx";
            string dltkn = "dltkn";
            string dltknVal = Request.QueryString[dltkn];

            string instructorid = Request.QueryString["instructorid"];
            string all = Request.QueryString["all"];
            string startdate = Request.QueryString["startdate"];
            string enddate = Request.QueryString["enddate"];
            // The query is kept in five pieces so the branches below can replace the FROM clause
            // (index 1) or fill the WHERE slot (index 3) before joining; index 3 stays "" when no
            // filter applies.
            string[] exportSQL = new string[] {
                "SELECT lessnumber, lesstitle, lessrev, revdate, review_date, comments, instructorid ",
                "FROM Review r LEFT JOIN Lesson l",
                " ON l.lessid = r.lessid",
                "",
                " ORDER BY lessnumber, review_date"
            };
            // "reviews" keeps the base query. Otherwise the first match wins: "lessons" swaps the
            // join so every lesson is listed, even unreviewed ones, then instructorid, then
            // startdate.
            if (all != "reviews") {
                if (all == "lessons") {
                    exportSQL[1] = "FROM Lesson l LEFT JOIN Review r";
                }
                else if (instructorid != null) {
                    exportSQL[3] = " where instructorid=@instructorid";
                }
                else if (startdate != null) {
                    exportSQL[3] = " where review_date between @startdate and @enddate";
                }
                else {
                    // No recognised filter ends the request here without writing a file or
                    // redirecting.
                    return;
                }
            }
            using (OfficeOpenXml.ExcelPackage excel = new OfficeOpenXml.ExcelPackage())
            {
                OfficeOpenXml.ExcelWorksheet IP = excel.Workbook.Worksheets.Add("REVIEWREPORT");
                List<string[]> headerRow = new List<string[]>()
                {
                    new string[] { "LESSON ID", "LESSON NAME", "REVIEW DATE", "INSTRUCTOR", "COMMENTS" }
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

                int rowIndex = 2;
                DbToWeb d2w = new DbToWeb();
                string mybConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection myConnection = new SqlConnection(mybConnString);
                myConnection.Open();
                SqlCommand cmd = new SqlCommand(string.Join("", exportSQL));
                cmd.Connection = myConnection;
                // Parameters are chosen by which WHERE text was set, so the names must match the
                // fragments above exactly; any other non-empty slot is taken to be the date range.
                if (exportSQL[3] == " where instructorid=@instructorid")
                {
                    cmd.Parameters.AddWithValue("@instructorid", instructorid);
                }
                else if (exportSQL[3] != "")
                {
                    cmd.Parameters.AddWithValue("@startdate", startdate);
                    // A missing enddate is bound as "" because AddWithValue cannot take a null.
                    cmd.Parameters.AddWithValue("@enddate", (object)enddate ?? "");
                }
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    string monyrev = d2w.getRevName(reader["lessrev"].ToString(), mybConnString);
                    string revdate = d2w.interpretDate(reader["revdate"].ToString());
                    string lessnumber = reader["lessnumber"].ToString();
                    // Empty revision or date parts are left out. For example, title "Intro",
                    // revision "3" and an empty date give "Intro | REV 3".
                    string[] conc = new string[] {
                        reader["lesstitle"].ToString(),
                        monyrev != "" ? " | REV " + monyrev : "",
                        revdate != "" ? " | " + revdate : ""
                    };
                    string lesstitle = string.Join("", conc);
                    string reviewdate = d2w.interpretDate(reader["review_date"].ToString());
                    string comments = reader["comments"].ToString();
                    string instructorid1 = d2w.identifyMember(reader["instructorid"].ToString(), mybConnString);
                    List<object[]> inputRows = new List<object[]> { new object[] { lessnumber, lesstitle, reviewdate, instructorid1, comments } };
                    IP.Cells[rowIndex, 1].LoadFromArrays(inputRows);
                    rowIndex++;
                }
                myConnection.Dispose();
                IP.Column(1).Width = 16;
                IP.Column(2).Width = 44;
                IP.Column(2).Style.WrapText = true;
                IP.Column(3).Width = 12.5;
                IP.Column(4).Width = 30;
                IP.Column(5).Width = 60;
                IP.Column(5).Style.WrapText = true;
                // The file stays in ~/files after the request, since the redirect below points the
                // browser at it.
                FileInfo convertedFile = new FileInfo(Server.MapPath("~/files/" + fileName));
                excel.SaveAs(convertedFile);
            }

            Byte[] btDocument;
            btDocument = File.ReadAllBytes(Server.MapPath("~/files/" + fileName));
            // Passing false stops Redirect from ending the response, and CompleteRequest then
            // skips the rest of the pipeline.
            Response.Redirect("../files/" + fileName, false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
