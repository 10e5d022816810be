/*
 * Builds a PDF of the lessons in one build, grouped into five tables by academic media, and sends
 * the browser to it as a file. Page_Load opens an iText document over a memory stream. For each
 * media code it runs one parameterized query, adds a row per matching lesson and sums hours per
 * column, then appends a count and totals row. After the document is closed, the bytes go to
 * pdfreport.WriteStamped, and the file name it returns becomes the redirect target. The cell
 * helpers come from pdfreport through the static using.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Table = iText.Layout.Element.Table;
using static PELVOZA.SOITable.pdfreport;

namespace PELVOZA.SOITable
{
    public partial class acadreport : System.Web.UI.Page
    {
        /// <summary>
        /// The Acad report of a build as a PDF: one table per academic media (ADM, LD, LDE, CAI,
        /// AGT) with the same columns and totals as the Acad report of build_reports.aspx, written
        /// to ~/files/, stamped with page numbers and the date, and the browser sent to it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var buildId = Request.QueryString["buildid"];
            var reportId = Request.QueryString["reportid"];

            MemoryStream memoryStream = new MemoryStream();
            var pdfWriter = new PdfWriter(memoryStream);
            // Smart mode lets iText write identical objects, such as repeated font resources, only
            // once in the output.
            var pdfDocument = new PdfDocument(pdfWriter.SetSmartMode(true));
            var document = new Document(pdfDocument, PageSize.LETTER);

            PdfFont font = PdfFontFactory.CreateFont("Times-Bold");
            PdfFont italics = PdfFontFactory.CreateFont("Times-BoldItalic");

            // The centered default covers the title and the media headings; the identifier and
            // title cells override it with left alignment.
            document.SetTextAlignment(TextAlignment.CENTER);
            document.Add(new Paragraph(new Text("Acad Report").SetFont(font)));

            LineSeparator ls = new LineSeparator(new SolidLine(1f));
            document.Add(ls);
            // Two separators in a row draw a double rule under the title.
            document.Add(ls);

            // If no connection string has this name, the indexer returns null and the property
            // access throws before any table is written.
            var connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // The academic media codes and their table names, in the order of the HTML report.
            string[] mediaCodes = { "6", "3", "2", "1", "7" };
            string[] mediaNames = { "Administration (ADM)", "Lecture Discussion (LD)", "Lecture Discussion with Electronic Media (LDE)",
                "Computer Aided Instruction (CAI)", "Academic Ground Training (AGT)" };

            // mediaCodes and mediaNames are parallel arrays, so index m must name the same media
            // in both.
            for (int m = 0; m < mediaCodes.Length; m++)
            {
                document.Add(new Paragraph(""));
                document.Add(new Paragraph(new Text(mediaNames[m]).SetFont(font)));
                document.Add(new Paragraph(""));

                // Eight columns: identifier, title, MP, CTR, AF, Pilot, CSO/SMA, LM. "Event"
                // heads the CTR and AF columns.
                Table table = new Table(new float[] { 100f, 200f, 20f, 30f, 30f, 30f, 30f, 30f });
                // The band row spans 3 + 2 + 3 = 8 columns, which puts "Event" over CTR and AF.
                // Cells fill rows in order, so every later row must add exactly eight cells or the
                // columns shift.
                table.AddCell(BandCell("", italics, 3));
                table.AddCell(BandCell("Event", italics, 2));
                table.AddCell(BandCell("", italics, 3));
                table.AddCell(HeaderCell("Identifier", italics).SetTextAlignment(TextAlignment.LEFT));
                table.AddCell(HeaderCell("Title", italics).SetTextAlignment(TextAlignment.LEFT));
                foreach (string column in new[] { "MP", "CTR", "AF", "Pilot", "CSO/SMA", "LM" })
                {
                    table.AddCell(HeaderCell(column, italics));
                }

                int events = 0;
                double ctrTotal = 0, afTotal = 0, pilotTotal = 0, csoTotal = 0, lmTotal = 0;

                // Each media gets its own connection, so one request opens five.
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();

                    // There is no ORDER BY, so rows appear in whatever order the database returns
                    // them.
                    string sqlQuery = "SELECT * from builds_list b, lesson l where b.buildid=@buildid and b.lessid = l.lessid and l.mediaiku = @media";

                    using (var command = new SqlCommand(sqlQuery, conn))
                    {
                        // A missing buildid is sent as NULL, and b.buildid = NULL matches nothing,
                        // so every table comes out empty with zero totals.
                        command.Parameters.AddWithValue("@buildid", (object)buildId ?? DBNull.Value);
                        command.Parameters.AddWithValue("@media", mediaCodes[m]);

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                events++;
                                string lessnum = reader["lessnumber"].ToString();
                                string lesstitle = reader["lesstitle"].ToString();
                                string mp = reader["mp"].ToString();
                                // The text is parsed with the current culture, so a NULL or
                                // non-numeric duration throws and the page fails.
                                double duration = Convert.ToDouble(reader["duration"].ToString());
                                // For example, 1234.56 is shown as "1,234.6".
                                string hours = duration.ToString("#,##0.0");

                                // Only the CAI table shows a review lesson as "R"; its hours
                                // still go into the totals.
                                if (mediaCodes[m] == "1" && reader["review"].ToString() == "1")
                                {
                                    hours = "R";
                                }

                                // Bit columns read back as "True" or "False", and a NULL reads as
                                // an empty string, so only a true value sets a flag.
                                bool pilot = reader["pilot"].ToString() == "True";
                                bool cso = reader["cso"].ToString() == "True" || reader["sma"].ToString() == "True";
                                bool lm = reader["lm"].ToString() == "True";

                                // MP 1 (A) counts toward AF, 3 (C) toward CTR, 2 (B) toward both,
                                // and the crew totals take the hours once.
                                if (mp == "1" || mp == "2")
                                {
                                    afTotal += duration;
                                    if (pilot) pilotTotal += duration;
                                    if (cso) csoTotal += duration;
                                    if (lm) lmTotal += duration;
                                }
                                if (mp == "2" || mp == "3")
                                {
                                    ctrTotal += duration;
                                    // For example, MP 2 with 1.5 hours and the pilot flag adds 1.5
                                    // to AF and to Pilot in the first block and 1.5 to CTR here.
                                    // Pilot is not added again because these lines require MP 3.
                                    if (mp == "3" && pilot) pilotTotal += duration;
                                    if (mp == "3" && cso) csoTotal += duration;
                                    if (mp == "3" && lm) lmTotal += duration;
                                }

                                // MP 3 is shown as C under CTR, 1 as A under AF, anything else
                                // as B under both.
                                string letter = mp == "3" ? "C" : mp == "1" ? "A" : "B";
                                table.AddCell(LeftBodyCell(lessnum));
                                table.AddCell(LeftBodyCell(lesstitle));
                                // An MP value outside 1–3 shows as B, with hours in both event
                                // columns and any flagged crew columns, but it adds to no total.
                                table.AddCell(BodyCell(letter));
                                // The CTR cell is blank only for A, and the next line leaves the
                                // AF cell blank only for C.
                                table.AddCell(BodyCell(letter != "A" ? hours : ""));
                                table.AddCell(BodyCell(letter != "C" ? hours : ""));
                                table.AddCell(BodyCell(pilot ? hours : ""));
                                table.AddCell(BodyCell(cso ? hours : ""));
                                table.AddCell(BodyCell(lm ? hours : ""));
                            }
                        }
                    }
                }

                // A thin blank row, then the event count and the column totals.
                for (int i = 0; i < 8; i++)
                {
                    // Eight cells fill exactly one row, and the fixed height keeps that row thin.
                    table.AddCell(BodyCell("").SetHeight(10f));
                }
                table.AddCell(LeftBodyCell(events + " Events"));
                table.AddCell(LeftBodyCell("Total Hours:"));
                // The blank cell sits under MP, so the five totals line up with the CTR, AF,
                // Pilot, CSO/SMA and LM columns.
                table.AddCell(BodyCell(""));
                foreach (double total in new[] { ctrTotal, afTotal, pilotTotal, csoTotal, lmTotal })
                {
                    table.AddCell(BodyCell(total.ToString("#,##0.0")));
                }

                document.Add(table);
            }

            // Closing completes the PDF structure, and it has to happen before the bytes are read.
            // MemoryStream.ToArray still works after the stream has been closed.
            document.Close();

            byte[] bytes = memoryStream.ToArray();
            string file = pdfreport.WriteStamped(bytes, Server.MapPath("~/files/"), "acadreport");

            // With false, Redirect does not abort the thread, and CompleteRequest then skips the
            // rest of the pipeline.
            Response.Redirect("~/files/" + file, false);
            this.Context.ApplicationInstance.CompleteRequest();
        }
    }
}
