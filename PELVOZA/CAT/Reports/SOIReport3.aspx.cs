/*
 * Builds an Excel workbook of every SOI-lesson link in the database, with status, revision, dates,
 * media and classification, saves it under ~/files with a unique name, then redirects the browser
 * to it. It takes no query-string input: the query has no parameters and covers all SOIs.
 * Page_Load runs its steps in a fixed order: header row, query, one worksheet row per reader row,
 * dispose the connection, save to disk, then redirect.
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
    public class SOIReport3 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A fresh GUID in "N" format, 32 hex digits without hyphens, keeps concurrent requests
            // from writing to the same file.
            string fileName = "ALLSOILESSINFO_" + Guid.NewGuid().ToString("N") + ".xlsx";

            byte[] byteArray;
            using (ExcelPackage package = new ExcelPackage())
            {
                package.Workbook.Worksheets.Add("ALLSOILESSINFO");
                // This only names the path; the file is created by SaveAs after all rows are
                // loaded.
                System.IO.FileInfo file = new System.IO.FileInfo(Server.MapPath("~/files/" + fileName));

                //Load Header
                List<string[]> headerRow = new List<string[]>()
                {
                    new string[] { "SOISTATUS", "SOITITLE", "SOIDATE", "LESSSTATUS", "LESSNUMBER", "LESSTITLE", "LESSREV", "REVDATE", "FEADATE", "MEDIAlku", "CLASSIFICATION" }
                };

                // Determine the header range
                string headerRange = "A1:" + Char.ConvertFromUtf32(headerRow[0].Length + 64) + "1";

                // Target a worksheet
                var worksheet = package.Workbook.Worksheets["ALLSOILESSINFO"];

                // Popular header row data
                worksheet.Cells[headerRange].LoadFromArrays(headerRow);

                /* db connection */
                int i = 2;
                String strConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection conn = new SqlConnection(strConnString);

                conn.Open();

                // The SOI status and the lesson status come from two separate joins to statusiku,
                // stat and stat2. Rows are ordered by soiid only, so lessons within one SOI have
                // no set order. Lessons whose MP is 1 or NULL are left out, and so are links that
                // have no match in a lookup table.
                SqlCommand cmd = new SqlCommand("select stat.status as SOISTATUS, s.SOITITLE, CONVERT(varchar,s.SOIDATE,101) as SOIDATE, stat2.status as LESSSTATUS, l.LESSNUMBER, l.LESSTITLE, rev.rev as LESSREV, CONVERT(varchar,l.REVDATE,101) as REVDATE, CONVERT(varchar,l.FEADATE,101) as FEADATE, media.media as MEDIAlku, class.CLASSIFICATION from soi s, lesson l, soiless sl, statusiku stat, statusiku stat2, classification class, reviku rev, mediaiku media where l.lessid = sl.lessidfk and s.soiid = sl.soiidfk and s.soistatus=stat.id and l.status=stat2.id and l.classification=class.classid and l.lessrev=rev.id and l.mediaiku=media.id and l.MP!=1 order by s.soiid");

                cmd.Connection = conn;
                SqlDataReader reader = cmd.ExecuteReader();

                // Data rows start at i = 2 under the header. The header range works out to A1:K1,
                // since 11 plus 64 is the code of K. Nothing is parsed here, so every cell,
                // including SOISTATUS in column 1, is written as text.
                while (reader.Read())
                {
                    String soistatusval = reader["SOISTATUS"].ToString();
                    String soititleval = reader["SOITITLE"].ToString();
                    String soidateval = reader["SOIDATE"].ToString();
                    String lessstatusval = reader["LESSSTATUS"].ToString();
                    String lessnumberval = reader["LESSNUMBER"].ToString();
                    String lesstitleval = reader["LESSTITLE"].ToString();
                    String lessrevval = reader["LESSREV"].ToString();
                    String revdateval = reader["REVDATE"].ToString();
                    String feadateval = reader["FEADATE"].ToString();
                    String medialkuval = reader["MEDIAlku"].ToString();
                    String classificationval = reader["CLASSIFICATION"].ToString();


                    // The value order follows the header order, so each value sits under its own
                    // heading.
                    List<object[]> cellData = new List<object[]>()
                    {
                        new object[]{ soistatusval, soititleval, soidateval, lessstatusval, lessnumberval, lesstitleval, lessrevval, revdateval, feadateval, medialkuval, classificationval}
                    };

                    // Target a worksheet
                    worksheet.Cells[i, 1].LoadFromArrays(cellData);

                    // The widths are set per row, so they apply only when at least one row was
                    // read; columns 2, 5 and 6 are SOITITLE, LESSNUMBER and LESSTITLE.
                    worksheet.DefaultColWidth = 15;
                    worksheet.Column(2).Width = 40;
                    worksheet.Column(5).Width = 50;
                    worksheet.Column(6).Width = 50;

                    i++;
                }

                // The connection is released before the save, so the database is not held while
                // the file is written.
                conn.Dispose();
                package.SaveAs(file);
            }

            byteArray = System.IO.File.ReadAllBytes(Server.MapPath("~/files/" + fileName));
            // Passing false keeps Redirect from ending the thread; CompleteRequest then skips the
            // later pipeline events.
            Response.Redirect("../files/" + fileName, false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
