/*
 * Builds a PDF report for the build named by the buildid query string and sends the browser to it.
 * Page_Load lays out a title and a 13-column table: three gray header rows, one row per matching
 * lesson from the database, a blank spacer row and a totals row. Every row is added cell by cell
 * with AddCell, so each must supply exactly 13 cells; AddEventRow and its helpers build the data
 * rows. While reading rows it keeps ten running sums of sortie and support hours that feed the
 * totals row. The finished PDF is written to a temporary file under ~/files/ and reopened to stamp
 * a page count and date on every page, and the temporary copy is deleted before the redirect.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Kernel.Colors;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace PELVOZA.SOITable
{
    public partial class atdreport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing buildid gives null, which the query later binds as DBNull; under standard
            // NULL comparison no build matches, so the report still renders with the headers, a
            // blank row, "0 Events" and every total at 0.0.
            var buildId = Request.QueryString["buildid"];
            var reportId = Request.QueryString["reportid"];

            // The first pass writes into memory because the total page count is only known once
            // the document is closed; the bytes are then saved and reopened for the footer pass.
            MemoryStream memoryStream = new MemoryStream();
            var pdfWriter = new PdfWriter(memoryStream);
            // Smart mode lets the writer reuse identical PDF objects instead of writing each one
            // again, which matters here because hundreds of cells share the same styles.
            var pdfDocument = new PdfDocument(pdfWriter.SetSmartMode(true));
            // LETTER is 612 by 792 points; the footer positions used later (x 45 and 568, y 15)
            // are chosen for this width.
            var document = new Document(pdfDocument, PageSize.LETTER);

            // These are standard PDF font names, so the fonts are built in and not embedded; the
            // bold face is used for the title, the bold italic face for every header label, and
            // body cells keep the library default.
            PdfFont font = PdfFontFactory.CreateFont("Times-Bold");
            PdfFont italics = PdfFontFactory.CreateFont("Times-BoldItalic");

            // Text alignment set on the document is inherited by everything added later, including
            // table cells that set none of their own, so the MP letters and all hour values come
            // out centered.
            document.SetTextAlignment(TextAlignment.CENTER);

            string text1 = $"ATD Report";
            Text head = new Text(text1).SetFont(font);
            document.Add(new Paragraph(head));

            // A 1pt solid rule drawn across the width between the page margins.
            SolidLine line = new SolidLine(1f);
            LineSeparator ls = new LineSeparator(line);
            // The same separator is added twice, which draws two rules under the title.
            document.Add(ls);
            document.Add(ls);

            // Reads the connection string stored under the name "Database1.mdf"; if that entry is
            // absent, the indexer returns null and reading ConnectionString throws before any
            // table is built.
            var connectionString = System.Configuration.ConfigurationManager
                .ConnectionStrings["Database1.mdf"].ConnectionString;

            // An empty paragraph serves only as vertical space.
            document.Add(new Paragraph(""));

            // Add returns the Document, so the chained SetTextAlignment sets the document's
            // alignment again; the paragraph itself is centered by the earlier document-wide
            // setting.
            document.Add(new Paragraph("Aircrew Training Devices (ATDs)"))
                .SetTextAlignment(TextAlignment.CENTER);
            document.Add(new Paragraph(""));

            // Header words are split into two Text pieces so that each half fits one narrow 20pt
            // column and the halves meet at the column boundary.
            string text4 = "Ev";
            string text5 = "ent";
            Text tit1 = new Text(text4).SetFont(italics);
            Text tit2 = new Text(text5).SetFont(italics);

            // The widths are 100 for Identifier, 150 for Title, then eleven of 20: one for MP and
            // ten for the five sortie/support pairs (CT/R, A/F, Pilot, CSO/SMA, LM). AddCell fills
            // left to right and wraps after the thirteenth cell, so every row below must add
            // exactly 13 cells or all later cells shift.
            Table table = new Table(new float[] { 100f, 150f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f });

            // ========= The first big header row =========
            Cell cell10 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderLeft(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            Cell cell20 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            // This right edge after the MP column closes the first box of the row; cell7 and
            // cell60 close the next two the same way, so the gray band reads as three boxes:
            // columns 1-3, 4-7 and 8-13.
            Cell cell30 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            Cell cell40 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            // "Ev" sits right-aligned in the fifth column and cell6 carries "ent" left-aligned in
            // the sixth, so "Event" reads as one word centred over the CT/R and A/F pairs.
            Cell cell5 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .SetTextAlignment(TextAlignment.RIGHT)
                .Add(new Paragraph(tit1));

            // Negative left padding shifts "ent" 2pt toward its first half so that no visible gap
            // splits the word.
            Cell cell6 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetPaddingLeft(-2f)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(tit2));

            // The right edge here, after the seventh column, closes the box that holds the Event
            // heading.
            Cell cell7 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            Cell cell8 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            Cell cell9 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            Cell cell11 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            Cell cell12 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            Cell cell50 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            Cell cell60 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));

            // These thirteen calls, in this order, form the first row; reordering them moves the
            // labels and borders to other columns.
            table.AddCell(cell10);
            table.AddCell(cell20);
            table.AddCell(cell30);
            table.AddCell(cell40);
            table.AddCell(cell5);
            table.AddCell(cell6);
            table.AddCell(cell7);
            table.AddCell(cell8);
            table.AddCell(cell9);
            table.AddCell(cell11);
            table.AddCell(cell12);
            table.AddCell(cell50);
            table.AddCell(cell60);

            // ========= Second big header row: CT/R, A/F, Pilot, CSO/SMA, LM =========
            string text6 = "CT";
            string text7 = "R";
            string text8 = "A";
            string text9 = "F";
            string text15 = "Pil";
            string text16 = "ot";
            string text17 = "CSO/";
            string text18 = "SMA";
            string text19 = "L";
            string text20 = "M";
            // Each label is split in two, the first part right-aligned in a group's sortie column
            // and the rest left-aligned in its support column, so "CT"+"R", "A"+"F", "Pil"+"ot",
            // "CSO/"+"SMA" and "L"+"M" each read as one label across its pair.
            Text hawk = new Text(text6).SetFont(italics);
            Text hawkR = new Text(text7).SetFont(italics);
            Text hawkA = new Text(text8).SetFont(italics);
            Text hawkF = new Text(text9).SetFont(italics);
            Text pilotText1 = new Text(text15).SetFont(italics);
            Text pilotText2 = new Text(text16).SetFont(italics);
            Text csoText1 = new Text(text17).SetFont(italics);
            Text csoText2 = new Text(text18).SetFont(italics);
            Text lmText1 = new Text(text19).SetFont(italics);
            Text lmText2 = new Text(text20).SetFont(italics);

            // Blank gray cells over Identifier, Title and MP, with a left edge at the start and a
            // right edge after MP, matching the first row's outline.
            Cell cell101 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderLeft(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));
            Cell cell201 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));
            Cell cell301 = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(""));
            Cell cell401 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(hawk));
            // Each second cell of a pair carries the right border and no left border, so the row
            // shows one box per group without using column spans.
            Cell cell501 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetPaddingLeft(-2f)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(hawkR));
            Cell cell601 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(hawkA));
            Cell cell701 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetPaddingLeft(-2f)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(hawkF));
            Cell cell801 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(pilotText1));
            Cell cell9011 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetPaddingLeft(-2f)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(pilotText2));
            Cell cell1101 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(csoText1));
            Cell cell1201 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetPaddingLeft(-2f)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(csoText2));
            Cell cell1301 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(lmText1));
            Cell cell1401 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetPaddingLeft(-2f)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(lmText2));

            // Added in label order: three blank cells, then the halves of CT/R, A/F, Pilot,
            // CSO/SMA and LM.
            table.AddCell(cell101);
            table.AddCell(cell201);
            table.AddCell(cell301);
            table.AddCell(cell401);
            table.AddCell(cell501);
            table.AddCell(cell601);
            table.AddCell(cell701);
            table.AddCell(cell801);
            table.AddCell(cell9011);
            table.AddCell(cell1101);
            table.AddCell(cell1201);
            table.AddCell(cell1301);
            table.AddCell(cell1401);

            // ========= Third big header row: "Identifier", "Title", "MP", "Sortie", "Supt", etc. =========
            Text text10 = new Text("Identifier").SetFont(italics);
            Text text11 = new Text("Title").SetFont(italics);
            Text text12 = new Text("MP").SetFont(italics);
            Text text13 = new Text("Sortie").SetFont(italics);
            Text text14 = new Text("Supt").SetFont(italics);

            Cell cell13 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text10));
            Cell cell14 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text11));
            // MP and the sortie/support cells set no alignment and so are centered by the document
            // setting; only Identifier and Title are left-aligned.
            Cell cell15 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text12));
            Cell cell18 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text13));
            Cell cell21 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text14));

            // The second to fifth pairs repeat the Sortie/Supt labels of the first, giving ten
            // hour columns under the five groups of the row above.
            Cell cell24 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text13));
            Cell cell25 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text14));

            Cell cell26 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text13));
            Cell cell27 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text14));

            Cell cell28 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text13));
            Cell cell29 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text14));

            Cell cell31 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text13));
            Cell cell32 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(text14));

            // Same column order as the two rows above: Identifier, Title, MP, then five
            // Sortie/Supt pairs.
            table.AddCell(cell13);
            table.AddCell(cell14);
            table.AddCell(cell15);
            table.AddCell(cell18);
            table.AddCell(cell21);
            table.AddCell(cell24);
            table.AddCell(cell25);
            table.AddCell(cell26);
            table.AddCell(cell27);
            table.AddCell(cell28);
            table.AddCell(cell29);
            table.AddCell(cell31);
            table.AddCell(cell32);

            // ========= Main data logic: build the event rows from the database =========
            int count1 = 0;
            // Each sum feeds one totals cell: timer5/timer10 are CT/R sortie/support (MP 2 or 3),
            // timer6/timer9 A/F (MP 1 or 2), timer1/timer4 Pilot, timer2/timer7 CSO/SMA and
            // timer3/timer8 LM. Sortie sums add the lesson duration; support sums add prebrief
            // plus postbrief.
            double timer1 = 0.0, timer2 = 0.0, timer3 = 0.0,
                   timer4 = 0.0, timer5 = 0.0, timer6 = 0.0,
                   timer7 = 0.0, timer8 = 0.0, timer9 = 0.0, timer10 = 0.0;

            // The connection, command and reader are disposed by their using blocks as soon as the
            // loop ends, before the totals and the PDF output are produced.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();

                // The comma-join syntax makes these WHERE conditions the join conditions, so
                // dropping one of them turns the query into a cross product. Only lessons whose
                // subtype category is 0 are kept, and with no ORDER BY the rows come in whatever
                // order the server returns.
                string sqlQuery = @"SELECT * FROM Builds_list b, lesson l, subtypes s
                                     WHERE b.buildid=@buildid AND b.lessid=l.lessid
                                     AND l.subtype=s.id AND s.subtypecategory=0";

                using (var command = new SqlCommand(sqlQuery, conn))
                {
                    // The build id is bound as a parameter; a null id becomes DBNull, which
                    // matches no row and yields the empty report.
                    command.Parameters.AddWithValue("@buildid", (object)buildId ?? DBNull.Value);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // count1 counts every row read, whatever its MP value, and becomes the
                            // "N Events" label in the totals row.
                            count1++;
                            var event1 = reader["lessnumber"].ToString();
                            var title1 = reader["lesstitle"].ToString();
                            var mp1 = reader["MP"].ToString();
                            var duration1 = reader["duration"].ToString();
                            double realduration = Convert.ToDouble(duration1);

                            // Reformats to one decimal with group separators, e.g. 2 gives "2.0"
                            // and 1234.56 gives "1,234.6" under a culture that groups with commas.
                            duration1 = realduration.ToString("#,##0.0");
                            var bbrief1 = reader["prebrief"].ToString();
                            double bbrief = Convert.ToDouble(bbrief1);
                            var abrief1 = reader["postbrief"].ToString();
                            double abrief = Convert.ToDouble(abrief1);
                            double timebrief = bbrief + abrief;

                            string timesum = timebrief.ToString("#,##0.0");
                            var mediaiku = reader["mediaiku"].ToString();
                            var review = reader["review"].ToString();

                            // When both values read "1", the displayed sortie becomes "R", but
                            // realduration is still added to the sums below, so the totals include
                            // hours that this row shows only as "R".
                            if (mediaiku == "1" && review == "1")
                            {
                                duration1 = "R";
                            }

                            // The crew flags are compared as the strings "True" and "False", the
                            // text form of a boolean value; a NULL reads as an empty string and
                            // counts as neither.
                            var pilot1 = reader["pilot"].ToString();
                            var cso1 = reader["cso"].ToString();
                            var sma1 = reader["sma"].ToString();
                            var lm1 = reader["lm"].ToString();

                            // Example: an MP 2 row with pilot True, duration 2.0 and support 1.5
                            // adds 2.0 to timer6 and timer1 and 1.5 to timer9 and timer4 here,
                            // then 2.0 to timer5 and 1.5 to timer10 in the next block, but nothing
                            // more to timer1.
                            if (mp1 == "1" || mp1 == "2")
                            {
                                timer6 += realduration;
                                timer9 += timebrief;
                                if (pilot1 == "True")
                                {
                                    timer1 += realduration;
                                    timer4 += timebrief;
                                }
                                // Either flag puts the hours into the single CSO/SMA sum, so a row
                                // with both CSO and SMA set still adds them once.
                                if (cso1 == "True" || sma1 == "True")
                                {
                                    timer2 += realduration;
                                    timer7 += timebrief;
                                }
                                if (lm1 == "True")
                                {
                                    timer3 += realduration;
                                    timer8 += timebrief;
                                }
                            }
                            // MP "2" matches both this block and the one above, so a phase-2 event
                            // adds its hours to both the A/F and CT/R totals; the crew position totals
                            // take them here only for MP "3", so each event counts once in them.
                            if (mp1 == "2" || mp1 == "3")
                            {
                                // MP 2 and 3 feed the CT/R sums, whatever the crew flags say.
                                timer5 += realduration;
                                timer10 += timebrief;
                                if (mp1 == "3" && pilot1 == "True")
                                {
                                    timer1 += realduration;
                                    timer4 += timebrief;
                                }
                                if (mp1 == "3" && (cso1 == "True" || sma1 == "True"))
                                {
                                    timer2 += realduration;
                                    timer7 += timebrief;
                                }
                                if (mp1 == "3" && lm1 == "True")
                                {
                                    timer3 += realduration;
                                    timer8 += timebrief;
                                }
                            }

                            // Which crew position columns receive the event's hours
                            bool showPilot = false, showCso = false, showLm = false;
                            // Only the seven combinations below fill crew columns. A row with all
                            // four flags False, or with a NULL in a flag that a branch compares to
                            // "False", matches none of them and shows blank crew columns, even
                            // though the sums above may already have counted its hours.
                            bool smaOrCso = sma1 == "True" || cso1 == "True";

                            // Because smaOrCso merges the two flags, CSO alone, SMA alone or both
                            // give the same result in every branch that uses it.
                            if (pilot1 == "True" && sma1 == "False" && cso1 == "False" && lm1 == "False")
                            {
                                showPilot = true;
                            }
                            else if (pilot1 == "True" && smaOrCso && lm1 == "False")
                            {
                                showPilot = true;
                                showCso = true;
                            }
                            else if (pilot1 == "True" && smaOrCso && lm1 == "True")
                            {
                                showPilot = true;
                                showCso = true;
                                showLm = true;
                            }
                            else if (pilot1 == "False" && smaOrCso && lm1 == "True")
                            {
                                showCso = true;
                                showLm = true;
                            }
                            else if (pilot1 == "False" && smaOrCso && lm1 == "False")
                            {
                                showCso = true;
                            }
                            else if (pilot1 == "True" && sma1 == "False" && cso1 == "False" && lm1 == "True")
                            {
                                showPilot = true;
                                showLm = true;
                            }
                            else if (pilot1 == "False" && sma1 == "False" && cso1 == "False" && lm1 == "True")
                            {
                                showLm = true;
                            }

                            // The MP value picks the row letter and which of the CT/R and A/F
                            // pairs are filled: 3 gives "C" with CT/R only, 1 gives "A" with A/F
                            // only, and anything else gives "B" with both.
                            if (mp1 == "3")
                            {
                                AddEventRow(table, event1, title1, "C", duration1, timesum,
                                    true, false, showPilot, showCso, showLm);
                            }
                            else if (mp1 == "1")
                            {
                                AddEventRow(table, event1, title1, "A", duration1, timesum,
                                    false, true, showPilot, showCso, showLm);
                            }
                            else
                            {
                                // MP 2 lands here, but so does any other value, including an empty
                                // one; such a row shows "B" and hours in both pairs, yet neither
                                // block above added its hours to any total.
                                AddEventRow(table, event1, title1, "B", duration1, timesum,
                                    true, true, showPilot, showCso, showLm);
                            }
                        }
                    }
                }
            }

            // Summaries
            var atotal = timer5.ToString("#,##0.0");
            var ctotal = timer1.ToString("#,##0.0");
            var dtotal = timer2.ToString("#,##0.0");
            var etotal = timer3.ToString("#,##0.0");
            var jtotal = timer10.ToString("#,##0.0");
            var gtotal = timer7.ToString("#,##0.0");
            var htotal = timer8.ToString("#,##0.0");
            var ftotal = timer9.ToString("#,##0.0");
            var ltotal = timer6.ToString("#,##0.0");
            var mtotal = timer4.ToString("#,##0.0");

            // A blank 13-cell row separates the last event from the totals; the 10pt height on its
            // first cell gives the whole row at least that height.
            var cell41 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .SetHeight(10f)
                .Add(new Paragraph(""));
            var cell55 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell56 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell57 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell58 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell59 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell60b = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell61 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell62 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell63 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));

            var cell64 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell80 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell81 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));

            // Exactly 13 cells, so the spacer fills one whole row and the totals start on the
            // next.
            table.AddCell(cell41);
            table.AddCell(cell55);
            table.AddCell(cell56);
            table.AddCell(cell57);
            table.AddCell(cell58);
            table.AddCell(cell59);
            table.AddCell(cell60b);
            table.AddCell(cell61);
            table.AddCell(cell62);
            table.AddCell(cell63);
            table.AddCell(cell64);
            table.AddCell(cell80);
            table.AddCell(cell81);

            // With no matching rows this still renders, showing "0 Events" and 0.0 in every total.
            var cell65 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph($"{count1} Events"));
            var cell66 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph("Total Hours:"));
            // Left blank under MP, since the MP letters have no total.
            var cell67 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(""));
            var cell68 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(atotal));
            var cell69 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(jtotal));
            var cell70 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(ltotal));
            var cell71 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(ftotal));
            var cell72 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(ctotal));
            var cell73 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(mtotal));
            var cell74 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(dtotal));
            var cell75 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(gtotal));
            var cell76 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(etotal));
            var cell77 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(htotal));

            // Thirteen cells matching the columns: the count, the label, a blank under MP, then
            // sortie and support sums for CT/R, A/F, Pilot, CSO/SMA and LM in header order.
            table.AddCell(cell65);
            table.AddCell(cell66);
            table.AddCell(cell67);
            table.AddCell(cell68);
            table.AddCell(cell69);
            table.AddCell(cell70);
            table.AddCell(cell71);
            table.AddCell(cell72);
            table.AddCell(cell73);
            table.AddCell(cell74);
            table.AddCell(cell75);
            table.AddCell(cell76);
            table.AddCell(cell77);

            // Add table
            document.Add(table);
            // Closing finishes the PDF and releases the writer; the page count is only fixed after
            // this, which is why the footer needs a second pass. MemoryStream.ToArray still
            // returns the bytes after the stream has been closed, so reading them after Close
            // works.
            document.Close();

            // Write raw PDF to file, then add footer
            byte[] bytes = memoryStream.ToArray();
            // Both files share one folder, but each request gives them its own names, so two
            // requests running at the same time keep their output apart.
            var filePath = Server.MapPath("~/files/");
            // The "N" format gives 32 hex digits with no hyphens, so the id can sit directly in a
            // file name.
            var fileId = Guid.NewGuid().ToString("N");
            // The temporary copy is fully written and its stream disposed before PdfReader opens
            // the same path below.
            using (var fs = File.Create(filePath + "atdreport1_" + fileId + ".pdf"))
            {
                fs.Write(bytes, 0, bytes.Length);
            }

            var dest = filePath + "atdreport_" + fileId + ".pdf";
            var src = filePath + "atdreport1_" + fileId + ".pdf";

            // Giving both a reader and a writer opens the first-pass file in stamping mode: its
            // pages are copied to dest unchanged and can be drawn on.
            var pdfDoc = new PdfDocument(new PdfReader(src), new PdfWriter(dest));
            // This Document is used only for ShowTextAligned calls that name their page, so the
            // placement does not depend on its default page size.
            var docWithFooter = new Document(pdfDoc);

            // iText numbers pages from 1, hence the inclusive loop from 1 to n.
            int n = pdfDoc.GetNumberOfPages();
            for (int i = 1; i <= n; i++)
            {
                // Right-aligned at x 568, 44pt in from the right edge of a 612pt LETTER page, and
                // 15pt above the bottom, e.g. "Page 2 of 3"; the final argument is a rotation
                // angle of 0.
                docWithFooter.ShowTextAligned(
                    new Paragraph(string.Format("Page " + i + " of " + n)),
                    568, 15, i, TextAlignment.RIGHT, VerticalAlignment.TOP, 0
                );
                // The date is read again on each page, in the server's local time and culture, and
                // printed as a long date string left-aligned at x 45.
                DateTime now = DateTime.Now;
                docWithFooter.ShowTextAligned(
                    new Paragraph(string.Format(now.ToLongDateString())),
                    45, 15, i, TextAlignment.LEFT, VerticalAlignment.TOP, 0
                );
            }
            // Closing writes dest and releases the reader's hold on src; File.Delete must come
            // after it, since the source file stays open until then.
            docWithFooter.Close();
            File.Delete(src);

            // Finally, redirect to the final PDF
            Response.Redirect("~/files/atdreport_" + fileId + ".pdf", false);
            // Redirect with endResponse false does not abort the thread; CompleteRequest then
            // skips the remaining pipeline events. The final PDF stays in ~/files/ so the browser
            // can fetch it.
            this.Context.ApplicationInstance.CompleteRequest();
        }

        // One table row: identifier, title, MP letter, then a sortie/support pair
        // for CT/R, A/F, Pilot, CSO/SMA and LM, each filled or left blank.
        private static void AddEventRow(Table table, string identifier, string title, string mpLetter,
            string sortie, string support,
            bool showCt, bool showAf, bool showPilot, bool showCso, bool showLm)
        {
            // Identifier and title are left-aligned; the MP letter and the hours use BodyCell and
            // so take the document's centered alignment.
            table.AddCell(LeftBodyCell(identifier));
            table.AddCell(LeftBodyCell(title));
            table.AddCell(BodyCell(mpLetter));
            // The five pairs are added in header order (CT/R, A/F, Pilot, CSO/SMA, LM); with the
            // three leading cells they make the 13 cells one row needs.
            AddHoursPair(table, showCt, sortie, support);
            AddHoursPair(table, showAf, sortie, support);
            AddHoursPair(table, showPilot, sortie, support);
            AddHoursPair(table, showCso, sortie, support);
            AddHoursPair(table, showLm, sortie, support);
        }

        /// <summary>
        /// A pair is either filled or blank as a whole, so a group's sortie and support never come
        /// apart; a hidden pair still adds two empty cells to keep later columns in place.
        /// </summary>
        private static void AddHoursPair(Table table, bool show, string sortie, string support)
        {
            table.AddCell(BodyCell(show ? sortie : ""));
            table.AddCell(BodyCell(show ? support : ""));
        }

        /// <summary>
        /// Bordered 10pt cell, left-aligned, used for the Identifier and Title columns.
        /// </summary>
        private static Cell LeftBodyCell(string text)
        {
            return new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(text));
        }

        /// <summary>
        /// Like LeftBodyCell but with no alignment of its own, so it inherits the document's
        /// centering.
        /// </summary>
        private static Cell BodyCell(string text)
        {
            return new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(text));
        }
    }
}
