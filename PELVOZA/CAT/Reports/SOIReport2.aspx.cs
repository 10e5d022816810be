/*
 * Builds a one-sheet Excel workbook of the lessons linked to the SOI named by the soiid
 * query-string value and returns it directly as a file download. Page_Load writes the header row,
 * runs one parameterized query and copies each reader row into the next worksheet row. It then
 * turns the package into a byte array in memory and writes those bytes as the response body, so
 * nothing is stored on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

//excell
using OfficeOpenXml;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT.Reports
{
    public class SOIReport2 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

            byte[] byteArray;
            using (ExcelPackage package = new ExcelPackage())
            {
                package.Workbook.Worksheets.Add("QRYSOILESS");

                //Load Header
                List<string[]> headerRow = new List<string[]>()
                {
                    new string[] { "SOIID", "SOITITLE", "LESSSTATUS", "LESSNUMBER", "LESSTITLE", "MEDIAlku", "FEADATE", "LESSREV", "REVDATE", "CLASSIFICATION" }
                };

                // Determine the header range
                string headerRange = "A1:" + Char.ConvertFromUtf32(headerRow[0].Length + 64) + "1";

                // Target a worksheet
                var worksheet = package.Workbook.Worksheets["QRYSOILESS"];

                // Popular header row data
                worksheet.Cells[headerRange].LoadFromArrays(headerRow);

                /* db connection */
                int i = 2;
                String soiid = Request.QueryString["soiid"];

                String strConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection conn = new SqlConnection(strConnString);

                conn.Open();

                // The SOI is joined to its lessons through soiless, and status, revision, media
                // and classification come from lookup tables, giving one row per linked lesson. A
                // lesson whose MP is 1 or NULL, or that has no match in any lookup, is left out.
                // Dates come back as mm/dd/yyyy text from CONVERT style 101, and the value for
                // @soiid comes only from the query string.
                SqlCommand cmd = new SqlCommand("select s.SOIID, s.SOITITLE, stat.status as LESSSTATUS, l.LESSNUMBER, l.LESSTITLE, media.media as MEDIAlku, CONVERT(varchar,l.FEADATE,101) as FEADATE, rev.rev as LESSREV, CONVERT(varchar,l.REVDATE,101) as REVDATE, class.CLASSIFICATION from soi s, lesson l, soiless sl, statusiku stat, reviku rev, mediaiku media, classification class where s.soiid=@soiid and s.soiid=sl.soiidfk and l.status=stat.id and l.lessrev=rev.id and l.lessid=sl.lessidfk and l.mediaiku=media.id and l.classification=class.classid and l.MP!=1 order by l.LESSNUMBER");
                cmd.Parameters.AddWithValue("@soiid", soiid);

                cmd.Connection = conn;
                SqlDataReader reader = cmd.ExecuteReader();

                // Data rows start at i = 2 under the header. The header range above works out to
                // A1:J1, because 10 headers plus 64 gives the code of J.
                while (reader.Read())
                {
                    String soiidStr = reader["SOIID"].ToString();
                    // SOIID is parsed so the first column is numeric; a value that is not an
                    // integer makes Int32.Parse throw and no download is sent.
                    int soiidval = Int32.Parse(soiidStr);
                    String soititleval = reader["SOITITLE"].ToString();
                    String lessstatusval = reader["LESSSTATUS"].ToString();
                    String lessnumberval = reader["LESSNUMBER"].ToString();
                    String lesstitleval = reader["LESSTITLE"].ToString();
                    String medialkuval = reader["MEDIAlku"].ToString();
                    String feadateval = reader["FEADATE"].ToString();
                    String lessrevval = reader["LESSREV"].ToString();
                    String revdateval = reader["REVDATE"].ToString();
                    String classificationval = reader["CLASSIFICATION"].ToString();


                    // The value order must match the header order, or values end up under the
                    // wrong headings.
                    List<object[]> cellData = new List<object[]>()
                    {
                        new object[]{ soiidval, soititleval, lessstatusval, lessnumberval, lesstitleval, medialkuval, feadateval, lessrevval, revdateval, classificationval}
                    };

                    // Target a worksheet
                    worksheet.Cells[i, 1].LoadFromArrays(cellData);

                    // Set per row, so the widths apply only when the query returned at least one
                    // row; columns 2, 4 and 5 are SOITITLE, LESSNUMBER and LESSTITLE.
                    worksheet.DefaultColWidth = 15;
                    worksheet.Column(2).Width = 40;
                    worksheet.Column(4).Width = 40;
                    worksheet.Column(5).Width = 40;

                    i++;
                }

                conn.Dispose();
                // The workbook is serialized inside the using block because the package is
                // disposed when the block closes.
                byteArray = package.GetAsByteArray();
            }

            // Clear drops any buffered output so the body holds only the workbook bytes. The
            // Content-Disposition header has the browser save the download under the fixed name
            // QRYSOILESS.xlsx on every request.
            Response.Clear();
            Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            Response.AddHeader("Content-Disposition", "attachment; filename=QRYSOILESS.xlsx");
            Response.BinaryWrite(byteArray);
            Response.Flush();
            // Flush sends the bytes. SuppressContent keeps the page's own markup from being
            // appended when it renders later, and CompleteRequest skips the remaining pipeline
            // events.
            Response.SuppressContent = true;
            Context.ApplicationInstance.CompleteRequest();
        }

    }
}
