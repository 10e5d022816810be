/*
 * Builds an Excel workbook of one SOI, chosen by the soiid query-string value, listing every
 * lesson, objective and question row the database joins to it. It then saves the workbook under
 * ~/files and redirects the browser to the saved file. Page_Load does all of it in a fixed order:
 * write the header row, run one parameterized query, and copy each reader row into the next
 * worksheet row. It then disposes the connection, saves the package to disk, and only then
 * redirects, because the redirect target must already exist. Each request writes its own file,
 * named with a fresh GUID, so concurrent downloads do not share a file name.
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
    public class SOIReport1 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

            byte[] byteArray;
            // The "N" format gives 32 hex digits with no hyphens, so the name is SOIQRY_ followed
            // by 32 characters and .xlsx.
            string fileName = "SOIQRY_" + Guid.NewGuid().ToString("N") + ".xlsx";
            using (ExcelPackage package = new ExcelPackage())
            {
                package.Workbook.Worksheets.Add("SOIQRY");
                // FileInfo only names the target path here; nothing is written to disk until
                // package.SaveAs runs after the read loop.
                System.IO.FileInfo file = new System.IO.FileInfo(Server.MapPath("~/files/" + fileName));

                //Load Header
                List<string[]> headerRow = new List<string[]>()
                {
                    new string[] { "SOIID", "SOITITLE", "SOIDATE", "SOISTATUS", "LESSNUMBER", "LESSTITLE", "LESSREV", "REVDATE", "FEADATE", "LESSSTATUS", "LESSNOTE", "MEDIAlku", "OBJNUMBER", "OBJDESC", "RPL", "QUESTIONNUM", "QUESTIONDESC", "MIDESC", "CLASSIFICATION" }
                };

                // Determine the header range
                string headerRange = "A1:" + Char.ConvertFromUtf32(headerRow[0].Length + 64) + "1";

                // Target a worksheet
                var worksheet = package.Workbook.Worksheets["SOIQRY"];

                // Popular header row data
                worksheet.Cells[headerRange].LoadFromArrays(headerRow);

                /* db connection */
                int i = 2;
                // The value reaches the query only as the @soiid parameter and is never
                // concatenated into the SQL text.
                String soiid = Request.QueryString["soiid"];

                // Every page in this document reads the same connection string entry, named
                // Database1.mdf.
                String strConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection conn = new SqlConnection(strConnString);

                conn.Open();

                // Implicit inner joins link the SOI to its lessons and MIs, and through them to
                // objectives and questions. The result has one row per lesson, MI link, objective
                // and question that meet every join condition, so a lesson without objectives or
                // questions yields no row. statusiku is joined twice because the SOI status and
                // the lesson status are separate lookups. CONVERT style 101 returns each date as
                // mm/dd/yyyy text. Lessons whose MP is 1 or NULL fail MP!=1 and are left out, and
                // rows are ordered by lesson number.
                SqlCommand cmd = new SqlCommand("select s.SOIID, s.SOITITLE, CONVERT(varchar,s.SOIDATE,101) as SOIDATE, stat.status as SOISTATUS, l.LESSNUMBER, l.LESSTITLE, rev.rev as LESSREV, CONVERT(varchar,l.REVDATE,101) as REVDATE, CONVERT(varchar,l.FEADATE,101) as FEADATE, stat2.status as LESSSTATUS, l.LESSNOTE, media.media as MEDIAlku, o.OBJNUMBER, o.OBJDESC, o.RPL, q.QUESTIONNUM, q.QUESTIONDESC, m.MIDESC, class.CLASSIFICATION from soi s, lesson l, soiless sl, soimi sm, soimi2obj sm2o, objectives o, question q, mi m, statusiku stat, statusiku stat2, reviku rev, mediaiku media, classification class where s.soiid=@soiid and s.soistatus=stat.id and l.status=stat2.id and l.lessrev=rev.id and s.soiid=sl.soiidfk and s.soiid=sm.soiidfk and sm.soimiid=sm2o.soimiidfk and sl.lessidfk=l.lessid and l.lessid=o.lessidfk and sm.miidfk=m.miid and sm2o.objidfk=o.objid and o.objid=q.objidfk and l.mediaiku=media.id and l.classification=class.classid and l.MP!=1 order by l.LESSNUMBER");
                cmd.Parameters.AddWithValue("@soiid", soiid);

                cmd.Connection = conn;
                SqlDataReader reader = cmd.ExecuteReader();

                // Row i starts at 2 because row 1 holds the headers, and it rises by one per
                // reader row. The header range above works out to A1:S1, since 19 headers plus 64
                // is the code of S. With no matching rows, only the header row is saved.
                while (reader.Read())
                {
                    String soiidStr = reader["SOIID"].ToString();
                    // SOIID is parsed to int so the first column is stored as a number, not text.
                    // A value that is not a valid integer makes Int32.Parse throw, and the request
                    // fails before any file is saved.
                    int soiidval = Int32.Parse(soiidStr);
                    String soititleval = reader["SOITITLE"].ToString();
                    String soidateval = reader["SOIDATE"].ToString();
                    String soistatusval = reader["SOISTATUS"].ToString();
                    String lessnumberval = reader["LESSNUMBER"].ToString();
                    String lesstitleval = reader["LESSTITLE"].ToString();
                    String lessrevval = reader["LESSREV"].ToString();
                    String revdateval = reader["REVDATE"].ToString();
                    String feadateval = reader["FEADATE"].ToString();
                    String lessstatusval = reader["LESSSTATUS"].ToString();
                    String lessnoteval = reader["LESSNOTE"].ToString();
                    String medialkuval = reader["MEDIAlku"].ToString();
                    String objnumberval = reader["OBJNUMBER"].ToString();
                    String objdescval = reader["OBJDESC"].ToString();
                    String rplval = reader["RPL"].ToString();
                    String questionnumval = reader["QUESTIONNUM"].ToString();
                    String questiondescval = reader["QUESTIONDESC"].ToString();
                    String midescval = reader["MIDESC"].ToString();
                    String classificationval = reader["CLASSIFICATION"].ToString();


                    // The values are in the same order as the header names, so each one lands
                    // under its header; LoadFromArrays at (i, 1) fills row i starting from column
                    // A.
                    List<object[]> cellData = new List<object[]>()
                    {
                        new object[]{ soiidval, soititleval, soidateval, soistatusval, lessnumberval, lesstitleval, lessrevval, revdateval, feadateval, lessstatusval, lessnoteval, medialkuval, objnumberval, objdescval, rplval, questionnumval, questiondescval, midescval, classificationval}
                    };

                    // Target a worksheet
                    worksheet.Cells[i, 1].LoadFromArrays(cellData);

                    // The widths are set inside the loop, so they take effect only when at least
                    // one row was read. Columns 5, 6, 11, 14, 17 and 18 are LESSNUMBER, LESSTITLE,
                    // LESSNOTE, OBJDESC, QUESTIONDESC and MIDESC.
                    worksheet.DefaultColWidth = 15;
                    worksheet.Column(5).Width = 40;
                    worksheet.Column(6).Width = 40;
                    worksheet.Column(11).Width = 120;
                    worksheet.Column(14).Width = 120;
                    worksheet.Column(17).Width = 120;
                    worksheet.Column(18).Width = 120;


                    i++;
                }

                // The connection is released before the workbook is written to disk, so the
                // database is not held during the save.
                conn.Dispose();
                package.SaveAs(file);
            }

            byteArray = System.IO.File.ReadAllBytes(Server.MapPath("~/files/" + fileName));
            // Passing false keeps Redirect from ending the thread, and CompleteRequest then skips
            // the later pipeline events.
            Response.Redirect("../files/" + fileName, false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
