/*
 * Builds an Excel workbook of lesson records on every page load and then sends the browser to it.
 * Page_Load writes a shaded, frozen header row. It then streams rows from one SQL query over
 * LESSON and its lookup tables into the sheet, starting at row 2. Finally it saves the package
 * under ~/files with a unique name and redirects to that file. GetRecordsFromDatabase runs a
 * similar query, with one more column and no MP filter, and returns the result as a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.IO;
using System.Drawing;


namespace PELVOZA.CAT.Reports
{
    public partial class AuditReport2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The GUID in "N" format is 32 hex digits with no hyphens, so each request writes its
            // report to a distinct file name.
            string fileName = "qryLessInfo_" + Guid.NewGuid().ToString("N") + ".xlsx";


            using (ExcelPackage excel = new ExcelPackage())
            {

                ExcelWorksheet excelWorksheet = excel.Workbook.Worksheets.Add("qryLessInfo");

                // *** print out header '
                var headerRow = new List<string[]>()
                {
                  new string[] { "LESSNUMBER", "LESSTITLE", "LESSREV", "REVDATE", "FEADATE", "STATUS", "MP", "LESSNOTE","MEDIAlku", "LESS_PER" }

                };

                // Determine the header range (e.g. A1:D1)
                string headerRange = "A1:" + Char.ConvertFromUtf32(headerRow[0].Length + 64) + "1";


                // FreezePanes(2, 1) freezes the rows above row 2 and no columns, so only the
                // header stays visible while scrolling.
                excelWorksheet.View.FreezePanes(2, 1);

                // Popular header row data
                ExcelRange header = excelWorksheet.Cells[headerRange];
                // The header range above turns the header count into a column letter: 10 names
                // plus 64 gives 74, which is 'J', so the range is A1:J1. This yields a single
                // letter only, so it holds for at most 26 headers.
                header.LoadFromArrays(headerRow);


                ////////////////////
                // Fill cells with data
                ////////////////////

                header.Style.Fill.PatternType = ExcelFillStyle.Solid;
                // EPPlus needs the solid pattern set before the background colour, so these two
                // lines must stay in this order.
                header.Style.Fill.BackgroundColor.SetColor(Color.DeepSkyBlue);

                // Row 1 holds the header, so data starts at row 2. The counter moves down one row
                // for each record read.
                int row_cnt = 2;

                //*** Now get all the data and display in spreadsheet
                string connStr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                using (var conn = new SqlConnection(connStr))
                {
                    conn.Open();

                    // The LEFT JOINs keep lessons whose lookup ids have no match, and those
                    // columns come back as DBNull. CONVERT style 101 renders the dates as
                    // mm/dd/yyyy text. The condition MP!=1 also drops rows where MP is NULL.
                    // LESSID order fixes the order of rows in the sheet.
                    SqlCommand qry = new SqlCommand("SELECT l.LESSNUMBER, l.LESSTITLE, ISNULL(r.REV, null) as LESSREV," +
                                                    " CONVERT(varchar,l.REVDATE,101) as REVDATE, CONVERT(varchar,l.FEADATE,101) as FEADATE, ISNULL(s.STATUS, null) as STATUS, l.MP, l.LESSNOTE, ISNULL(m.MEDIA, null) as MEDIAlku," +
                                                    " ISNULL(d.DURATION_PER, null) as LESS_PER FROM LESSON l LEFT JOIN MEDIAIku m on l.MEDIAIku=m.id LEFT JOIN DURATION_PER d on l.LESS_PER=d.id LEFT JOIN STATUSIku s on l.STATUS=s.id LEFT JOIN REVIku r on l.LESSREV=r.id where l.MP!=1 order by l.LESSID");
                    qry.Connection = conn;

                    SqlDataReader rdr = qry.ExecuteReader();

                    while (rdr.Read())
                    {

                        // DBNull.ToString() gives an empty string, so unmatched lookups become
                        // blank cells. Every value, numbers included, reaches the sheet as text.
                        var lessnumber = rdr["LESSNUMBER"].ToString();
                        var lesstitle = rdr["LESSTITLE"].ToString();
                        var lessrev = rdr["LESSREV"].ToString();
                        var revdate = rdr["REVDATE"].ToString();
                        var feadate = rdr["FEADATE"].ToString();
                        var status = rdr["STATUS"].ToString();
                        var mp = rdr["MP"].ToString();
                        var lessnote = rdr["LESSNOTE"].ToString();
                        var medialku = rdr["MEDIAlku"].ToString();
                        var less_per = rdr["LESS_PER"].ToString();
                        
                        var cellData = new List<object[]>()
                        {

                            new object[] { lessnumber, lesstitle, lessrev, revdate, feadate, status, mp, lessnote, medialku, less_per}

                        };


                        // Writes the single ten-value array across columns A to J of the current
                        // row, in the same order as the header names.
                        excelWorksheet.Cells[row_cnt, 1].LoadFromArrays(cellData);

                        // These widths are set inside the loop, so they take effect only if at
                        // least one row is read. Column 8 (LESSNOTE) is made the widest.
                        excelWorksheet.DefaultColWidth = 15d;
                        excelWorksheet.Column(1).Width = 40d;
                        excelWorksheet.Column(2).Width = 45d;
                        excelWorksheet.Column(8).Width = 120d;
                        

                        row_cnt++;
                      
                    } //while
                
                    // Closes the connection before the file is written. The Dispose at the end of
                    // the enclosing using has no further effect.
                    conn.Dispose();

                    // MapPath turns the app-relative ~/files path into a physical path. The same
                    // fileName is reused in the redirect URL below, so the link names the saved
                    // file.
                    var excelFile = new FileInfo(Server.MapPath("~/files/" + fileName));

                    excel.SaveAs(excelFile);

                }

            }


            // Passing false stops Redirect from aborting the thread. CompleteRequest then skips
            // the rest of the pipeline, so nothing more is written after the redirect response.
            Response.Redirect("../files/" + fileName, false);
            Context.ApplicationInstance.CompleteRequest();
        } // end page load




        /// <summary>
        /// Returns every lesson, including MP = 1 rows, with an extra LESS_DURATION column, sorted
        /// by LESSID.
        /// </summary>
        private System.Data.DataSet GetRecordsFromDatabase()
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection();
            conn.ConnectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = "SELECT l.LESSNUMBER, l.LESSTITLE, ISNULL(r.REV, null) as LESSREV," +
                                                   " CONVERT(varchar,l.REVDATE,101) as REVDATE, CONVERT(varchar,l.FEADATE,101) as FEADATE, ISNULL(s.STATUS, null) as STATUS, l.MP, l.LESSNOTE, ISNULL(m.MEDIA, null) as MEDIAlku," +
                                                   " l.LESS_DURATION, ISNULL(d.DURATION_PER, null) as LESS_PER FROM LESSON l LEFT JOIN MEDIAIku m on l.MEDIAIku=m.id LEFT JOIN DURATION_PER d on l.LESS_PER=d.id LEFT JOIN STATUSIku s on l.STATUS=s.id LEFT JOIN REVIku r on l.LESSREV=r.id order by l.LESSID";
            
           cmd.Connection = conn;
            System.Data.SqlClient.SqlDataAdapter sda = new System.Data.SqlClient.SqlDataAdapter();
            sda.SelectCommand = cmd;
            // SqlDataAdapter.Fill opens the still-closed connection itself and closes it again
            // after loading the results into one table in ds.
            sda.Fill(ds);
            return ds;
        }
    }
}
