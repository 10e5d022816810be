/*
 * Builds a Letter-size PDF table of one build's flying lessons and sends the browser to the stored
 * file. Page_Load lays out a fixed thirteen-column header. It then reads the joined builds_list
 * and lesson rows, turning each into one body row while adding to ten running hour totals, and
 * closes with a spacer row and a totals row. The bytes are taken from the MemoryStream only after
 * the document is closed, handed to pdfreport.WriteStamped, and the request redirects to the file
 * name it returns. AddHoursPair alone decides whether a column pair shows a row's hours or stays
 * blank.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.DynamicData;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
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
    public partial class flyreport : System.Web.UI.Page
    {
        /// <summary>
        /// The Fly report of a build as a PDF: the build's flying lessons (media 10 FLGT and 11
        /// ACF) with the same columns and totals as the Fly report of build_reports.aspx, written
        /// to ~/files/, stamped with page numbers and the date, and the browser sent to it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var buildId = Request.QueryString["buildid"];
            var reportId = Request.QueryString["reportid"];

            MemoryStream memoryStream = new MemoryStream();
            var pdfWriter = new PdfWriter(memoryStream);
            // Smart mode lets iText reuse identical resources instead of writing them again for
            // each occurrence.
            var pdfDocument = new PdfDocument(pdfWriter.SetSmartMode(true));
            var document = new Document(pdfDocument, PageSize.LETTER);

            // Both names are PDF standard fonts, so no font program has to be embedded.
            PdfFont font = PdfFontFactory.CreateFont("Times-Bold");
            PdfFont italics = PdfFontFactory.CreateFont("Times-BoldItalic");

            // Center alignment set on the document applies to everything added after it; the
            // Identifier and Title headers override it with LEFT.
            document.SetTextAlignment(TextAlignment.CENTER);
            document.Add(new Paragraph(new Text("Fly Report").SetFont(font)));

            // One separator object is added twice, which draws a double rule under the title.
            LineSeparator ls = new LineSeparator(new SolidLine(1f));
            document.Add(ls);
            document.Add(ls);

            // If the Database1.mdf entry is missing from configuration, the indexer returns null
            // and reading ConnectionString throws here, before any query runs.
            var connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // The empty paragraphs act as vertical spacers around the section caption.
            document.Add(new Paragraph(""));
            document.Add(new Paragraph("Flying Training"));
            document.Add(new Paragraph(""));

            // Thirteen columns: identifier, title, MP, then a sortie/support pair for CTR, AF,
            // Pilot, CSO/SMA and LM.
            Table table = new Table(new float[] { 100f, 150f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f });

            // The header: "Event" over the CTR and AF pairs, the five pair names, then the
            // column names.
            table.AddCell(BandCell("", italics, 3));
            // In each band row the third arguments add up to thirteen (3 + 4 + 6 here, then 3 + 5
            // × 2 for the pair names), so each row ends exactly at the table width.
            table.AddCell(BandCell("Event", italics, 4));
            table.AddCell(BandCell("", italics, 6));
            table.AddCell(BandCell("", italics, 3));
            foreach (string pair in new[] { "CTR", "AF", "Pilot", "CSO/SMA", "LM" })
            {
                table.AddCell(BandCell(pair, italics, 2));
            }
            table.AddCell(HeaderCell("Identifier", italics).SetTextAlignment(TextAlignment.LEFT));
            table.AddCell(HeaderCell("Title", italics).SetTextAlignment(TextAlignment.LEFT));
            table.AddCell(HeaderCell("MP", italics));
            // The five Sortie/Supt pairs sit under the five pair names above, in the CTR, AF,
            // Pilot, CSO/SMA, LM order that the body rows and totals also use.
            for (int i = 0; i < 5; i++)
            {
                table.AddCell(HeaderCell("Sortie", italics));
                table.AddCell(HeaderCell("Supt", italics));
            }

            // events counts every row read, so the totals row shows the number of lessons even
            // when all their hours are zero.
            int events = 0;
            double ctrSortie = 0, ctrSupport = 0, afSortie = 0, afSupport = 0, pilotSortie = 0, pilotSupport = 0,
                csoSortie = 0, csoSupport = 0, lmSortie = 0, lmSupport = 0;

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();

                // There is no ORDER BY, so lessons appear in whatever order the server returns
                // them.
                string sqlQuery = "SELECT * from builds_list b, lesson l where b.buildid=@buildid and b.lessid = l.lessid and (l.mediaiku = 10 or l.mediaiku = 11)";

                using (var command = new SqlCommand(sqlQuery, conn))
                {
                    // A missing buildid becomes DBNull; buildid = NULL matches no row, so the PDF
                    // still renders, with 0 Events and every total at 0.0.
                    command.Parameters.AddWithValue("@buildid", (object)buildId ?? DBNull.Value);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            events++;
                            string lessnum = reader["lessnumber"].ToString();
                            string lesstitle = reader["lesstitle"].ToString();
                            string mp = reader["MP"].ToString();
                            double duration = Convert.ToDouble(reader["duration"].ToString());
                            // The display text is fixed here, while the raw double goes into the
                            // totals: 1.5 prints as 1.5, and 1234 prints as 1,234.0.
                            string sortie = duration.ToString("#,##0.0");
                            // Support is pre-brief plus post-brief.
                            double support = Convert.ToDouble(reader["prebrief"].ToString()) + Convert.ToDouble(reader["postbrief"].ToString());
                            // Example: prebrief 0.5 plus postbrief 0.3 gives support 0.8, shown as
                            // 0.8.
                            string supportText = support.ToString("#,##0.0");

                            if (reader["mediaiku"].ToString() == "1" && reader["review"].ToString() == "1")
                            {
                                sortie = "R";
                            }

                            // Flags are compared with the text a bool value gives. CSO and SMA
                            // share one column pair, so a row with either flag or both is counted
                            // there once.
                            bool pilot = reader["pilot"].ToString() == "True";
                            bool cso = reader["cso"].ToString() == "True" || reader["sma"].ToString() == "True";
                            bool lm = reader["lm"].ToString() == "True";

                            // MP 1 (A) counts toward AF, 3 (C) toward CTR, 2 (B) toward both, and
                            // the crew totals take the hours once.
                            if (mp == "1" || mp == "2")
                            {
                                // Trace: an MP 2 row for a pilot with duration 1.5 and support 0.8
                                // adds 1.5/0.8 to AF and to Pilot here, then 1.5/0.8 to CTR below.
                                afSortie += duration;
                                afSupport += support;
                                if (pilot) { pilotSortie += duration; pilotSupport += support; }
                                if (cso) { csoSortie += duration; csoSupport += support; }
                                if (lm) { lmSortie += duration; lmSupport += support; }
                            }
                            if (mp == "2" || mp == "3")
                            {
                                ctrSortie += duration;
                                ctrSupport += support;
                                // The mp == "3" guards stop an MP 2 row from reaching the crew
                                // totals a second time, since the block above already counted it.
                                if (mp == "3" && pilot) { pilotSortie += duration; pilotSupport += support; }
                                if (mp == "3" && cso) { csoSortie += duration; csoSupport += support; }
                                if (mp == "3" && lm) { lmSortie += duration; lmSupport += support; }
                            }

                            // MP 3 is shown as C under CTR, 1 as A under AF, anything else as B
                            // under both.
                            string letter = mp == "3" ? "C" : mp == "1" ? "A" : "B";
                            table.AddCell(LeftBodyCell(lessnum));
                            table.AddCell(LeftBodyCell(lesstitle));
                            table.AddCell(BodyCell(letter));
                            // CTR shows hours for C and B, AF for A and B, and each crew pair only
                            // where its flag is set; pairs that are not shown still get blank
                            // cells, so later columns stay aligned.
                            AddHoursPair(table, letter != "A", sortie, supportText);
                            AddHoursPair(table, letter != "C", sortie, supportText);
                            AddHoursPair(table, pilot, sortie, supportText);
                            AddHoursPair(table, cso, sortie, supportText);
                            AddHoursPair(table, lm, sortie, supportText);
                        }
                    }
                }
            }

            // A thin blank row, then the totals in the order of the columns.
            for (int i = 0; i < 13; i++)
            {
                // Thirteen cells fill exactly one row, so the totals row below starts at the first
                // column.
                table.AddCell(BodyCell("").SetHeight(10f));
            }
            // Example: three lessons read gives "3 Events".
            table.AddCell(LeftBodyCell(events + " Events"));
            table.AddCell(LeftBodyCell("Total Hours:"));
            table.AddCell(BodyCell(""));
            foreach (double total in new[] { ctrSortie, ctrSupport, afSortie, afSupport, pilotSortie, pilotSupport, csoSortie, csoSupport, lmSortie, lmSupport })
            {
                // Totals use the same format as the body cells: 12.5 prints as 12.5, and 1500
                // prints as 1,500.0.
                table.AddCell(BodyCell(total.ToString("#,##0.0")));
            }

            document.Add(table);
            // Close writes out the rest of the PDF, so the bytes can only be taken after it;
            // MemoryStream.ToArray still works on a closed stream.
            document.Close();

            byte[] bytes = memoryStream.ToArray();
            string file = pdfreport.WriteStamped(bytes, Server.MapPath("~/files/"), "flyreport");

            // Passing false keeps Redirect from ending the request with a thread abort;
            // CompleteRequest then skips the rest of the pipeline.
            Response.Redirect("~/files/" + file, false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Always adds exactly two cells, sortie then support, whatever show is; blank cells in
        /// place of skipped ones keep each row at thirteen cells.
        /// </summary>
        private static void AddHoursPair(Table table, bool show, string sortie, string support)
        {
            table.AddCell(BodyCell(show ? sortie : ""));
            table.AddCell(BodyCell(show ? support : ""));
        }
    }
}
