/*
 * Exports the lessons linked to one publication as an Excel sheet and redirects the browser to the
 * saved file. Page_Load requires a pubid query-string value and then writes a shaded, frozen
 * seven-column header. It runs one parameterised query over PUBS, PUBLESS and LESSON and writes
 * one row per lesson below the header. Along the way it passes each revision id and date through a
 * DbToWeb instance. Column widths and wrapping are set after the rows, the package is saved under
 * ~/files with a unique name, and the response ends with a redirect to that file.
 */
using System;
using System.Configuration;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Data.SqlClient;


namespace PELVOZA.CAT.Reports
{
    public partial class PubReport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string fileName = "PUBSQUERY_" + Guid.NewGuid().ToString("N") + ".xlsx";

            // *** Redirect back to index page if no pubid query string was passed
            string tmppubid = Request.QueryString["pubid"];

            // With no pubid, a script that navigates to Default.aspx is written into the response
            // and the method returns, so no workbook is built. The navigation happens in the
            // browser, not through a server redirect.
            if ((String.IsNullOrEmpty(tmppubid)))
            {
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }


            byte[] bin;

            using (ExcelPackage excel = new ExcelPackage())
            {

                // Add worksheet
                excel.Workbook.Worksheets.Add("PUBSQUERY");

                // Target Worksheet
                ExcelWorksheet doc = excel.Workbook.Worksheets["PUBSQUERY"];


                // *** print out header '
                var headerRow = new List<string[]>()
                {
                  new string[] { "PUBID", "PUBNUMBER", "PUBNAME", "LESSNUMBER", "REV","REV DATE","LESSTITLE" }

                };

                // Determine the header range (e.g. A1:D1)
                string headerRange = "A1:" + Char.ConvertFromUtf32(headerRow[0].Length + 64) + "1";


                // Target a worksheet
                ExcelWorksheet worksheet = excel.Workbook.Worksheets["PUBSQUERY"];
                // Popular header row data
                ExcelRange header = worksheet.Cells[headerRange];
                // Seven header names plus 64 gives 71, which is 'G', so the header fills A1:G1.
                header.LoadFromArrays(headerRow);
                header.Style.Fill.PatternType = ExcelFillStyle.Solid;
                header.Style.Fill.BackgroundColor.SetColor(Color.DeepSkyBlue);


                // Finally, freeze first row so that it's always visible / sticky
                worksheet.View.FreezePanes(2, 1);

                FileInfo excelFile = new FileInfo(Server.MapPath("~/files/" + fileName));

                //*** Now get all the data and display in spreadsheet

                int gen_row_cnt = 2;
                DbToWeb db2web1 = new DbToWeb();

                string connStr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                using (var conn = new SqlConnection(connStr))
                {
                    conn.Open();

                    // The pieces are joined with no separator into one statement in which @pubid
                    // appears twice. It filters both PUBS.PUBID and PUBLESS.PUBLESSIDFK, and the
                    // single parameter added below fills both places. The comma joins behave as
                    // inner joins, so a publication with no linked lessons gives a sheet with only
                    // the header. Lessons with MP equal to 1 or NULL are left out. There is no
                    // ORDER BY.
                    string[] query_string = { "SELECT p.PUBID, p.PUBNUMBER, p.PUBNAME, l.LESSNUMBER, l.LESSTITLE, l.LESSREV, l.REVDATE ",
                                              "from PUBS p, LESSON l, PUBLESS pl where p.PUBID=", "@pubid", " and pl.PUBLESSIDFK=", "@pubid", " and l.LESSID=pl.LESSPUBIDFK and l.MP!=1" };

                    SqlCommand gen_qry = new SqlCommand(String.Join("", query_string));
                    gen_qry.Parameters.AddWithValue("@pubid", tmppubid);

                    gen_qry.Connection = conn;

                    SqlDataReader gen_rdr = gen_qry.ExecuteReader();

                    while (gen_rdr.Read())
                    {

                        var pubid = gen_rdr["PUBID"].ToString();
                        // PUBID is parsed so that column A holds a number rather than text.
                        // Int32.Parse throws if the value is not an integer string.
                        int pubidint = Int32.Parse(pubid);
                        var pubnumber = gen_rdr["PUBNUMBER"].ToString();
                        var pubname = gen_rdr["PUBNAME"].ToString();
                        var lessnumber = gen_rdr["LESSNUMBER"].ToString();
                        var lesstitle = gen_rdr["LESSTITLE"].ToString();
                        var lessrev = gen_rdr["LESSREV"].ToString();
                        // The revision id and the connection string go to DbToWeb. The returned
                        // values fill columns E and F, and LESSTITLE goes last into column G to
                        // match the header order.
                        var revname = db2web1.getRevName(lessrev, connStr);
                        var revdate = gen_rdr["REVDATE"].ToString();
                        var revdateformat = db2web1.interpretDate(revdate);

                        var cellData = new List<object[]>()
                            {

                                new object[] { pubidint, pubnumber, pubname, lessnumber, revname, revdateformat, lesstitle }

                            };



                        // Writes the seven values across columns A to G of the current row. The
                        // counter then moves down one row.
                        doc.Cells[gen_row_cnt, 1].LoadFromArrays(cellData);

                        gen_row_cnt++;

                    }
                    // Closes the connection after all rows are read. The later formatting works
                    // only on the in-memory package.
                    conn.Dispose();

                    // Setting the Width of particular column

                    doc.Column(1).Width = 8d;

                    doc.Column(2).Width = 24d;
                    doc.Column(2).Style.WrapText = true;

                    doc.Column(3).Width = 60d;
                    doc.Column(3).Style.WrapText = true;

                    doc.Column(4).Width = 22d;
                    doc.Column(4).Style.WrapText = true;

                    // Column 5 (REV) is given a very narrow width of 4.
                    doc.Column(5).Width = 4d;


                    doc.Column(6).Width = 12d;

                    doc.Column(7).Width = 60d;
                    doc.Column(7).Style.WrapText = true;

                    // *** Saving the file at the last
                    excel.SaveAs(excelFile);

                }

            }
            
            bin = System.IO.File.ReadAllBytes(Server.MapPath("~/files/" + fileName));
           

            // Passing false avoids aborting the thread. The next line ends the request.
            Response.Redirect("../files/" + fileName, false);
            Context.ApplicationInstance.CompleteRequest(); // Causes ASP.NET to bypass all events and filtering in the HTTP pipeline chain of execution and directly execute the EndRequest event
        } //end page_load
    }
}
