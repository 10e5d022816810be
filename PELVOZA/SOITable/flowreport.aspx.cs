/*
 * Builds a landscape A4 PDF flow report for the build whose id comes in the buildid query string,
 * saves it under ~/files/ and sends the browser to it. Page_Load does all the work in one pass: it
 * reads the build title, lays out four grey header rows in a single 12-column table, then for each
 * distinct day adds a day banner, one row per lesson and a per-role totals row, and ends with a
 * total-length row. Every row is exactly 12 cells, because the table fills cells left to right and
 * wraps after the twelfth. The finished PDF is held in memory, written to an intermediate file,
 * then reopened so page numbers and the date can be stamped once the page count is known. The
 * intermediate file is then deleted and the stamped copy is the redirect target.
 */
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace PELVOZA.SOITable
{
    public partial class flowreport : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, including postbacks, since nothing checks IsPostBack, so each
        /// load produces a new pair of files and ends in a redirect rather than page markup. Query
        /// order matters: the build title, the last day number and the distinct days are read
        /// before the lesson rows. The per-day totals loop depends on that last day number.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Passed only as a SqlParameter value. If the key is absent, buildid is null, the
            // parameter is sent with no value, and the first ExecuteReader throws before any file
            // is written.
            string buildid = Request.QueryString["buildid"];
            string reportid = Request.QueryString["reportid"];
            // Holds the whole first-pass PDF. Its bytes are taken only after document.Close, so
            // nothing in memory is complete before then.
            MemoryStream ms = new MemoryStream();
            PdfWriter writer = new PdfWriter(ms);
            // Smart mode lets iText reuse identical objects it has already written, which keeps
            // the many identically styled cells from bloating the file.
            PdfDocument pdf = new PdfDocument(writer.SetSmartMode(true));
            // Rotating A4 swaps its sides to 842 by 595 points, giving a landscape page. The
            // stamping coordinates further down are chosen against that 842-point width.
            Document document = new Document(pdf, PageSize.A4.Rotate());
            // These are standard PDF base fonts, so no font file has to be found on the server.
            // Bold is used for the title and bold italic for every heading text below.
            PdfFont font = PdfFontFactory.CreateFont("Times-Bold");
            PdfFont italic = PdfFontFactory.CreateFont("Times-BoldItalic");
            // Set on the document, this centre alignment is inherited by every paragraph and cell
            // that does not override it. That is why only the lesson id, lesson title and label
            // cells set LEFT explicitly, and the totals set RIGHT.
            document.SetTextAlignment(TextAlignment.CENTER);
            string courseTitle = "Flow Report";
            Text title = new Text(courseTitle).SetFont(font);
            document.Add(new Paragraph(title));
            SolidLine line = new SolidLine(1f);
            LineSeparator ls = new LineSeparator(line);
            // Adding the same separator object twice draws two horizontal rules under the title.
            document.Add(ls);
            document.Add(ls);
            // An empty paragraph adds one line of vertical space before the table.
            document.Add(new Paragraph(""));
            //First Line - Course Title
            string buildTitle = "";
            // If no connection string with this name is configured, the indexer returns null and
            // reading ConnectionString throws.
            string constr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(constr);
            con.Open();
            // The join pulls the soi row for the build so its soititle can head the table. Only
            // that one column is used.
            SqlCommand cdb = new SqlCommand("SELECT * from builds b, soi s where b.id=@buildid and b.soiid=s.soiid");
            cdb.Parameters.AddWithValue("@buildid", buildid);
            cdb.Connection = con;
            SqlDataReader rdb = cdb.ExecuteReader();
            // If several rows match, the last one read wins. If none match, buildTitle stays empty
            // and the header shows a blank title.
            while (rdb.Read())
            {
                buildTitle = rdb["soititle"].ToString();
            }
            // Disposing the connection also closes the reader opened on it, so the connection can
            // be released here without closing rdb first.
            con.Dispose();
            // The title goes into the second column of the first header row, under the Lesson
            // Title heading.
            Text test = new Text(buildTitle).SetFont(italic);
            // Twelve column widths in points. Column 1 is the lesson id and column 2 the title.
            // Columns 3–4, 5–6 and 7–8 are the Pilot, CSO/SMA and LM pairs, each holding lesson
            // time then brief time. Columns 9–11 hold the Pilot, CSO/SMA and LM prerequisites, and
            // column 12 the media. Cells flow left to right and wrap after twelve, so every block
            // below adds exactly 12 cells. One cell more or fewer would shift every later row out
            // of its columns.
            Table tabley = new Table(new float[] {120,150,5,
                5,5,5,5,5,30,30,30,15});
            // First header row. Only the top border is kept on every cell, with a left border on
            // the first and a right border on the last, so the grey band reads as the top of one
            // boxed header.
            Cell cell10 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderLeft(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell11 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(test));
            Cell cell12 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell13 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell14 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell15 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell16 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell17 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell18 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell19 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell20 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell21 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            //Second Line - Pilot CSO LM
            tabley.AddCell(cell10);
            // The order of these AddCell calls is the column order, one through twelve.
            tabley.AddCell(cell11);
            tabley.AddCell(cell12);
            tabley.AddCell(cell13);
            tabley.AddCell(cell14);
            tabley.AddCell(cell15);
            tabley.AddCell(cell16);
            tabley.AddCell(cell17);
            tabley.AddCell(cell18);
            tabley.AddCell(cell19);
            tabley.AddCell(cell20);
            tabley.AddCell(cell21);
            // These Text labels are reused across several cells, so the same heading appears over
            // a duration pair and over its prerequisite column.
            Text pilot = new Text("Pilot").SetFont(italic);
            Text cso = new Text("CSO").SetFont(italic);
            Text lm = new Text("LM").SetFont(italic);
            // Second header row. Pilot sits over column 3, CSO over column 5 and LM over column 7,
            // leaving the even columns of each pair blank. Pilot, CSO and LM repeat over
            // prerequisite columns 9 to 11.
            Cell cell22 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderLeft(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell23 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell24 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(pilot));
            Cell cell25 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell26 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(cso));
            Cell cell27 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell28 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(lm));
            Cell cell29 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell30 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(pilot));
            Cell cell31 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(cso));
            Cell cell32 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(lm));
            Cell cell33 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            tabley.AddCell(cell22);
            tabley.AddCell(cell23);
            tabley.AddCell(cell24);
            tabley.AddCell(cell25);
            tabley.AddCell(cell26);
            tabley.AddCell(cell27);
            tabley.AddCell(cell28);
            tabley.AddCell(cell29);
            tabley.AddCell(cell30);
            tabley.AddCell(cell31);
            tabley.AddCell(cell32);
            tabley.AddCell(cell33);
            //Third - SMA headings
            Text sma = new Text("SMA").SetFont(italic);
            // Third header row. SMA sits under CSO in columns 5 and 10, which marks the middle
            // pair and the middle prerequisite column as shared by CSO and SMA.
            Cell cell36 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderLeft(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            // Columns 1 and 2 drop their top border in this row and the next, so the Lesson ID and
            // Lesson Title headings read as one tall block.
            Cell cell37 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell38 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(pilot));
            Cell cell39 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell40 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(sma));
            Cell cell41 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell42 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell43 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell44 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(pilot));
            Cell cell45 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(sma));
            Cell cell46 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell47 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            tabley.AddCell(cell36);
            tabley.AddCell(cell37);
            tabley.AddCell(cell38);
            tabley.AddCell(cell39);
            tabley.AddCell(cell40);
            tabley.AddCell(cell41);
            tabley.AddCell(cell42);
            tabley.AddCell(cell43);
            tabley.AddCell(cell44);
            tabley.AddCell(cell45);
            tabley.AddCell(cell46);
            tabley.AddCell(cell47);
            //Fourth - Table headings
            Text lessid = new Text("Lesson ID").SetFont(italic);
            Text lesstitle = new Text("Lesson Title").SetFont(italic);
            // The embedded line breaks stack the heading over three lines, which keeps it within
            // the narrow five-point duration columns.
            Text cati = new Text("Sortie\nor\nLesson").SetFont(italic);
            Text student = new Text("Support").SetFont(italic);
            Text media = new Text("Media").SetFont(italic);
            // Fourth header row. Each duration pair is labelled with the stacked sortie-or-lesson
            // text over its first column and Support over its second. Columns 9 to 11 are blank
            // and Media goes in column 12.
            Cell cell49 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderLeft(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(lessid));
            Cell cell50 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(lesstitle));
            Cell cell51 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(cati));
            Cell cell52 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(student));
            Cell cell53 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(cati));
            Cell cell54 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(student));
            Cell cell55 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(cati));
            Cell cell56 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(student));
            Cell cell57 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell58 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell59 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(""));
            // Without a top border, the Media heading joins the blank cell above it in column 12,
            // like the Lesson ID and Title blocks.
            Cell cell60 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.LIGHT_GRAY).SetFontSize(10f).Add(new Paragraph(media));
            tabley.AddCell(cell49);
            tabley.AddCell(cell50);
            tabley.AddCell(cell51);
            tabley.AddCell(cell52);
            tabley.AddCell(cell53);
            tabley.AddCell(cell54);
            tabley.AddCell(cell55);
            tabley.AddCell(cell56);
            tabley.AddCell(cell57);
            tabley.AddCell(cell58);
            tabley.AddCell(cell59);
            tabley.AddCell(cell60);

            // Receives the day value of the last Builds_list row for this build. It is later read
            // both as the number of days to total and as the displayed total length.
            string days = "";
            SqlConnection conrow = new SqlConnection(constr);
            conrow.Open();
            // Ordering by id descending and taking one row picks the row with the highest id. For
            // example, rows with ids 10, 11 and 12 on days 1, 2 and 3 give days = "3". If the
            // highest id is on an earlier day, that earlier day is used.
            SqlCommand cdbrow = new SqlCommand("SELECT top 1 * from Builds_list where buildid=@buildid order by id desc");
            cdbrow.Parameters.AddWithValue("@buildid", buildid);
            cdbrow.Connection = conrow;
            SqlDataReader rdbrow = cdbrow.ExecuteReader();
            // No matching rows leave days empty. The day loop below then never runs, but the final
            // row still shows an empty length.
            while (rdbrow.Read())
            {
                days = rdbrow["day"].ToString();
            }
            conrow.Dispose();
            // This connection stays open with its reader for the whole day loop. Every other query
            // inside the loop therefore opens its own connection, because a SqlConnection without
            // multiple active result sets allows one open reader at a time.
            SqlConnection conDays = new SqlConnection(constr);
            conDays.Open();
            // DISTINCT sets no order, so days are printed in whatever order the server returns.
            SqlCommand cdbDays = new SqlCommand("SELECT distinct day from builds_list where buildid=@buildid");
            cdbDays.Parameters.AddWithValue("@buildid", buildid);
            cdbDays.Connection = conDays;
            SqlDataReader rdbDays = cdbDays.ExecuteReader();
            while (rdbDays.Read())
            {
                // The day is kept as text. It is sent as a query parameter and later compared with
                // d.ToString(), so its text form matters.
                string day = rdbDays["day"].ToString();
                string dayday = "Day " + day;
                // Day banner row: "Day n" in column 1, left aligned on a darker grey than the
                // headers. The other eleven cells keep only a top border and the last closes the
                // right edge.
                Cell cell74 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderLeft(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(dayday));
                Cell cell75 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell76 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell77 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell78 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell79 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell80 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell81 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell82 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell83 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell84 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                Cell cell85 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
                tabley.AddCell(cell74);
                tabley.AddCell(cell75);
                tabley.AddCell(cell76);
                tabley.AddCell(cell77);
                tabley.AddCell(cell78);
                tabley.AddCell(cell79);
                tabley.AddCell(cell80);
                tabley.AddCell(cell81);
                tabley.AddCell(cell82);
                tabley.AddCell(cell83);
                tabley.AddCell(cell84);
                tabley.AddCell(cell85);
                //Second internal loop start day
                SqlConnection cn2 = new SqlConnection(constr);
                // A separate connection is needed here because rdbDays is still open on conDays.
                cn2.Open();
                // This query has no ORDER BY, so lessons within a day appear in whatever order the
                // server returns them.
                SqlCommand cdb2 = new SqlCommand("SELECT * from builds_list where buildid=@buildid and day=@day");
                cdb2.Parameters.AddWithValue("@buildid", buildid);
                cdb2.Parameters.AddWithValue("@day", day);
                cdb2.Connection = cn2;
                SqlDataReader rdb2 = cdb2.ExecuteReader();
                while (rdb2.Read())
                {
                    string lessid2 = rdb2["lessid"].ToString();
                    string dur2 = rdb2["duration"].ToString();
                    double durd = Convert.ToDouble(dur2);
                    string pre = rdb2["prebrief"].ToString();
                    double pred = Convert.ToDouble(pre);
                    string post = rdb2["postbrief"].ToString();
                    double postd = Convert.ToDouble(post);
                    // Brief time is pre plus post. For example, prebrief 0.5 and postbrief 0.25
                    // give 0.75, which goes in the second column of each filled pair.
                    double dural = pred + postd;
                    // Bit columns come back as booleans whose text is "True" or "False". The
                    // branch choice below compares these exact strings.
                    string pilot2 = rdb2["pilot"].ToString();
                    string cso2 = rdb2["cso"].ToString();
                    string sma2 = rdb2["sma"].ToString();
                    string lm2 = rdb2["lm"].ToString();
                    // Each prerequisite field holds either the literal "None" or a comma-separated
                    // list of Lesson ids. The lists are replaced below by the matching lesson
                    // numbers, one per line.
                    string ppre = rdb2["pilot_prereqs"].ToString();
                    string cpre = rdb2["cso_prereqs"].ToString();
                    string supre = rdb2["sma_prereqs"].ToString();
                    string lmpre = rdb2["lm_prereqs"].ToString();
                    string review = rdb2["review"].ToString();
                    // The comparison is exact and case-sensitive, so "none" would be parsed as
                    // numbers and throw. int.Parse accepts spaces around each id, so "3, 7" works,
                    // but an empty piece such as the one after a trailing comma in "3," throws.
                    if (ppre != "None")
                    {
                        // Example: "3,7" becomes the array [3, 7]. ppre is then emptied and
                        // refilled with the lessnumber of lesson 3, a newline, the lessnumber of
                        // lesson 7 and another newline.
                        int[] numbers = Array.ConvertAll(ppre.Split(','), int.Parse);
                        ppre = "";
                        for (int k = 0; k < numbers.Length; k++)
                        {
                            // A new connection is opened and disposed for each prerequisite id, so
                            // a list of n ids costs n round trips.
                            SqlConnection cn5 = new SqlConnection(constr);
                            cn5.Open();
                            SqlCommand cdb5 = new SqlCommand("SELECT * from Lesson where lessid=" + numbers[k].ToString());
                            cdb5.Connection = cn5;
                            SqlDataReader rdb5 = cdb5.ExecuteReader();
                            // An id with no Lesson row adds nothing, so a list whose ids all miss
                            // leaves an empty cell rather than "None".
                            while (rdb5.Read())
                            {
                                string less5 = rdb5["lessnumber"].ToString();
                                ppre = ppre + less5 + "\n";
                            }
                            cn5.Dispose();
                        }
                    }
                    if (cpre != "None")
                    {
                        // CSO prerequisites are resolved the same way into cpre, which feeds
                        // column 10.
                        int[] numbers = Array.ConvertAll(cpre.Split(','), int.Parse);
                        cpre = "";
                        for (int k = 0; k < numbers.Length; k++)
                        {
                            SqlConnection cn5 = new SqlConnection(constr);
                            cn5.Open();
                            SqlCommand cdb5 = new SqlCommand("SELECT * from Lesson where lessid=" + numbers[k].ToString());
                            cdb5.Connection = cn5;
                            SqlDataReader rdb5 = cdb5.ExecuteReader();
                            while (rdb5.Read())
                            {
                                string less5 = rdb5["lessnumber"].ToString();
                                cpre = cpre + less5 + "\n";
                            }
                            cn5.Dispose();
                        }
                    }
                    // SMA prerequisites have no column of their own. They are appended to cpre
                    // after any CSO ones, so column 10 lists CSO numbers first and SMA numbers
                    // after.
                    if (supre != "None")
                    {
                        int[] numbers = Array.ConvertAll(supre.Split(','), int.Parse);
                        // At this point cpre is still "None" only when the CSO list was "None".
                        // Clearing it stops the literal word from being kept in front of the
                        // appended SMA lesson numbers.
                        if (cpre == "None")
                        {
                            cpre = "";
                        }
                        for (int k = 0; k < numbers.Length; k++)
                        {
                            SqlConnection cn5 = new SqlConnection(constr);
                            cn5.Open();
                            SqlCommand cdb5 = new SqlCommand("SELECT * from Lesson where lessid=" + numbers[k].ToString());
                            cdb5.Connection = cn5;
                            SqlDataReader rdb5 = cdb5.ExecuteReader();
                            while (rdb5.Read())
                            {
                                string less5 = rdb5["lessnumber"].ToString();
                                cpre = cpre + less5 + "\n";
                            }
                            cn5.Dispose();
                        }
                    }
                    if (lmpre != "None")
                    {
                        // LM prerequisites are resolved into lmpre for column 11, the same way as
                        // the pilot list.
                        int[] numbers = Array.ConvertAll(lmpre.Split(','), int.Parse);
                        lmpre = "";
                        for (int k = 0; k < numbers.Length; k++)
                        {
                            SqlConnection cn5 = new SqlConnection(constr);
                            cn5.Open();
                            SqlCommand cdb5 = new SqlCommand("SELECT * from Lesson where lessid=" + numbers[k].ToString());
                            cdb5.Connection = cn5;
                            SqlDataReader rdb5 = cdb5.ExecuteReader();
                            while (rdb5.Read())
                            {
                                string less5 = rdb5["lessnumber"].ToString();
                                lmpre = lmpre + less5 + "\n";
                            }
                            cn5.Dispose();
                        }
                    }
                    // Looks up the lesson itself. Its lesson number, title and media id fill
                    // columns 1, 2 and 12 of the row.
                    SqlConnection cn3 = new SqlConnection(constr);
                    cn3.Open();
                    SqlCommand cdb3 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                    cdb3.Parameters.AddWithValue("@lessid", lessid2);
                    cdb3.Connection = cn3;
                    SqlDataReader rdb3 = cdb3.ExecuteReader();
                    while (rdb3.Read())
                    {
                        // less1 is the displayed lesson number, not the lessid key used for the
                        // lookup.
                        string less1 = rdb3["lessnumber"].ToString();
                        string lest = rdb3["lesstitle"].ToString();
                        string medi = rdb3["mediaiku"].ToString();
                        //Media table
                        SqlConnection cn4 = new SqlConnection(constr);
                        // A third nested connection, since both rdb2 and rdb3 are still open.
                        cn4.Open();
                        SqlCommand cdb4 = new SqlCommand("SELECT * from mediaiku where id=@id");
                        cdb4.Parameters.AddWithValue("@id", medi);
                        cdb4.Connection = cn4;
                        SqlDataReader rdb4 = cdb4.ExecuteReader();
                        // The lesson's table row is added only inside this loop. If the media id
                        // matches no mediaiku row, that lesson gets no row at all, although its
                        // times still count in the day totals below.
                        while (rdb4.Read())
                        {
                            string med = rdb4["media"].ToString();
                            // These two media ids replace the stored media text with fixed labels.
                            // Every other id shows the media column as stored.
                            if (medi == "4")
                            {
                                med = "PERF";
                            }
                            if (medi == "9")
                            {
                                med = "IBT";
                            }
                            // Default texts are the plain numbers, e.g. 1.5 and 0.75. They are
                            // formatted with the current culture, so the decimal separator follows
                            // the server's settings.
                            string durationo = durd.ToString();
                            string duration2 = dural.ToString();
                            // Shows R in place of the lesson time when both the media id and
                            // review are "1", whatever the duration is.
                            if (medi == "1" && review == "1")
                            {
                                durationo = "R";
                            }
                            // A zero lesson time is blanked only when neither of the R conditions
                            // holds. For example, durd 0 with medi "2" and review "0" gives an
                            // empty cell, but durd 0 with medi "1" and review "0" still shows "0".
                            if (durd == 0 && medi != "1" && review != "1")
                            {
                                durationo = "";
                            }
                            // A zero brief time always leaves the second column of the pair empty.
                            if (dural == 0)
                            {
                                duration2 = "";
                            }
                            // Any prerequisite list still holding "None" is shown as an empty
                            // cell. Lists that were resolved above already hold lesson numbers or
                            // nothing.
                            if (ppre == "None")
                            {
                                ppre = "";
                            }
                            if (cpre == "None")
                            {
                                cpre = "";
                            }
                            if (lmpre == "None")
                            {
                                lmpre = "";
                            }
                            // The role flags pick which duration pairs are filled. The first pair
                            // is Pilot, the second CSO/SMA, filled if either is "True", and the
                            // third LM. Each filled pair shows lesson time then brief time, and
                            // unfilled pairs get two empty cells. The branches cover the seven
                            // flag mixes with at least one role set. Columns 1, 2 and 9–12 are the
                            // same in every branch.
                            if (pilot2 == "True" && sma2 == "False" && cso2 == "False" && lm2 == "False")
                            {
                                //pilot only lesson
                                Cell cell86 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(less1));
                                // The width-3 right borders on columns 2, 4, 6 and 8 draw heavier
                                // lines between the title and each role pair.
                                Cell cell87 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(lest));
                                // Pilot only: columns 3 and 4 carry the times, while the CSO/SMA
                                // and LM pairs stay blank.
                                Cell cell88 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell89 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetBorderRight(new SolidBorder(3)).Add(new Paragraph(duration2));
                                Cell cell90 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell91 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetBorderRight(new SolidBorder(3)).Add(new Paragraph(""));
                                Cell cell92 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell93 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetBorderRight(new SolidBorder(3)).Add(new Paragraph(""));
                                // Padding keeps the stacked lesson numbers off the cell edges. The
                                // newlines from the prerequisite lookups put one lesson number per
                                // line.
                                Cell cell94 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(ppre));
                                Cell cell95 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(cpre));
                                Cell cell96 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(lmpre));
                                Cell cell97 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(med));
                                tabley.AddCell(cell86);
                                tabley.AddCell(cell87);
                                tabley.AddCell(cell88);
                                tabley.AddCell(cell89);
                                tabley.AddCell(cell90);
                                tabley.AddCell(cell91);
                                tabley.AddCell(cell92);
                                tabley.AddCell(cell93);
                                tabley.AddCell(cell94);
                                tabley.AddCell(cell95);
                                tabley.AddCell(cell96);
                                tabley.AddCell(cell97);
                            }
                            else if (pilot2 == "True" && (sma2 == "True" || cso2 == "True") && lm2 == "False")
                            {
                                //pilot and CSO/SMA
                                Cell cell98 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(less1));
                                Cell cell99 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(lest));
                                // Pilot with CSO or SMA and no LM: the same times appear in the
                                // Pilot pair and in the CSO/SMA pair, and the LM pair is blank.
                                Cell cell100 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell101 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell102 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell103 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell104 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell105 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell106 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(ppre));
                                Cell cell107 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(cpre));
                                Cell cell108 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(lmpre));
                                Cell cell109 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(med));
                                tabley.AddCell(cell98);
                                tabley.AddCell(cell99);
                                tabley.AddCell(cell100);
                                tabley.AddCell(cell101);
                                tabley.AddCell(cell102);
                                tabley.AddCell(cell103);
                                tabley.AddCell(cell104);
                                tabley.AddCell(cell105);
                                tabley.AddCell(cell106);
                                tabley.AddCell(cell107);
                                tabley.AddCell(cell108);
                                tabley.AddCell(cell109);
                            }
                            else if (pilot2 == "True" && (sma2 == "True" || cso2 == "True") && lm2 == "True")
                            {
                                //pilot, CSO/SMA and LM
                                Cell cell110 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(less1));
                                Cell cell111 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(lest));
                                // All three roles: the identical lesson and brief times are
                                // repeated in all three pairs.
                                Cell cell112 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell113 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell114 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell115 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell116 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell117 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell120 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(ppre));
                                Cell cell121 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(cpre));
                                Cell cell122 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(lmpre));
                                Cell cell123 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(med));
                                tabley.AddCell(cell110);
                                tabley.AddCell(cell111);
                                tabley.AddCell(cell112);
                                tabley.AddCell(cell113);
                                tabley.AddCell(cell114);
                                tabley.AddCell(cell115);
                                tabley.AddCell(cell116);
                                tabley.AddCell(cell117);
                                tabley.AddCell(cell120);
                                tabley.AddCell(cell121);
                                tabley.AddCell(cell122);
                                tabley.AddCell(cell123);
                            }
                            else if (pilot2 == "False" && (sma2 == "True" || cso2 == "True") && lm2 == "True")
                            {
                                //CSO/SMA and LM
                                Cell cell124 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(less1));
                                Cell cell125 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(lest));
                                // CSO or SMA with LM and no pilot: the Pilot pair is blank and the
                                // times go in the CSO/SMA and LM pairs.
                                Cell cell126 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell127 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell128 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell129 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell130 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell131 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell132 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(ppre));
                                Cell cell133 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(cpre));
                                Cell cell134 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(lmpre));
                                Cell cell135 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(med));
                                tabley.AddCell(cell124);
                                tabley.AddCell(cell125);
                                tabley.AddCell(cell126);
                                tabley.AddCell(cell127);
                                tabley.AddCell(cell128);
                                tabley.AddCell(cell129);
                                tabley.AddCell(cell130);
                                tabley.AddCell(cell131);
                                tabley.AddCell(cell132);
                                tabley.AddCell(cell133);
                                tabley.AddCell(cell134);
                                tabley.AddCell(cell135);
                            }
                            else if (pilot2 == "False" && (sma2 == "True" || cso2 == "True") && lm2 == "False")
                            {
                                //two lessons for CSO and SMA
                                Cell cell136 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(less1));
                                Cell cell137 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(lest));
                                // CSO or SMA only: the times fill columns 5 and 6 only.
                                Cell cell138 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell139 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell140 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell141 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell142 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell143 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell144 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(ppre));
                                Cell cell145 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(cpre));
                                Cell cell146 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(lmpre));
                                Cell cell147 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(med));
                                tabley.AddCell(cell136);
                                tabley.AddCell(cell137);
                                tabley.AddCell(cell138);
                                tabley.AddCell(cell139);
                                tabley.AddCell(cell140);
                                tabley.AddCell(cell141);
                                tabley.AddCell(cell142);
                                tabley.AddCell(cell143);
                                tabley.AddCell(cell144);
                                tabley.AddCell(cell145);
                                tabley.AddCell(cell146);
                                tabley.AddCell(cell147);
                            }
                            else if (pilot2 == "True" && sma2 == "False" && cso2 == "False" && lm2 == "True")
                            {
                                //only 2 for pilot and lm
                                Cell cell148 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(less1));
                                Cell cell149 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(lest));
                                // Pilot and LM without CSO or SMA: the times fill the first and
                                // third pairs, and the middle pair is blank.
                                Cell cell150 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell151 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(duration2));
                                Cell cell152 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell153 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell154 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell155 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetBorderRight(new SolidBorder(3)).Add(new Paragraph(duration2));
                                Cell cell156 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(ppre));
                                Cell cell157 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(cpre));
                                Cell cell158 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(lmpre));
                                Cell cell159 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(med));
                                tabley.AddCell(cell148);
                                tabley.AddCell(cell149);
                                tabley.AddCell(cell150);
                                tabley.AddCell(cell151);
                                tabley.AddCell(cell152);
                                tabley.AddCell(cell153);
                                tabley.AddCell(cell154);
                                tabley.AddCell(cell155);
                                tabley.AddCell(cell156);
                                tabley.AddCell(cell157);
                                tabley.AddCell(cell158);
                                tabley.AddCell(cell159);
                            }
                            else if (pilot2 == "False" && sma2 == "False" && cso2 == "False" && lm2 == "True")
                            {
                                //only 1 for lm
                                Cell cell160 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(less1));
                                Cell cell161 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(lest));
                                // LM only: the times fill columns 7 and 8 only.
                                Cell cell162 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell163 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell164 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell165 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell166 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(durationo));
                                Cell cell167 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetBorderRight(new SolidBorder(3)).Add(new Paragraph(duration2));
                                Cell cell168 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(ppre));
                                Cell cell169 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(cpre));
                                Cell cell170 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(lmpre));
                                Cell cell171 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(med));
                                tabley.AddCell(cell160);
                                tabley.AddCell(cell161);
                                tabley.AddCell(cell162);
                                tabley.AddCell(cell163);
                                tabley.AddCell(cell164);
                                tabley.AddCell(cell165);
                                tabley.AddCell(cell166);
                                tabley.AddCell(cell167);
                                tabley.AddCell(cell168);
                                tabley.AddCell(cell169);
                                tabley.AddCell(cell170);
                                tabley.AddCell(cell171);
                            }
                            else
                            {
                                // Reached when no branch matches: all four flags "False", or a
                                // flag that is neither "True" nor "False", such as the empty text
                                // of a NULL. The row still shows the lesson, prerequisites and
                                // media, but every duration cell is empty.
                                Cell cell172 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(less1));
                                Cell cell173 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(lest));
                                Cell cell174 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell175 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell176 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell177 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell178 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(""));
                                Cell cell179 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetBorderRight(new SolidBorder(3)).Add(new Paragraph(""));
                                Cell cell180 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(ppre));
                                Cell cell181 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(cpre));
                                Cell cell182 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).SetPadding(5).Add(new Paragraph(lmpre));
                                Cell cell183 = new Cell(1, 1).SetBorder(new SolidBorder(1)).SetFontSize(10f).Add(new Paragraph(med));
                                tabley.AddCell(cell172);
                                tabley.AddCell(cell173);
                                tabley.AddCell(cell174);
                                tabley.AddCell(cell175);
                                tabley.AddCell(cell176);
                                tabley.AddCell(cell177);
                                tabley.AddCell(cell178);
                                tabley.AddCell(cell179);
                                tabley.AddCell(cell180);
                                tabley.AddCell(cell181);
                                tabley.AddCell(cell182);
                                tabley.AddCell(cell183);
                            }
                        }
                        // Disposed once per lesson row, after the media lookup has added that
                        // lesson's table row.
                        cn4.Dispose();
                    }
                    // Closes the lesson lookup connection before the next builds_list row is read.
                    cn3.Dispose();
                }
                // All lessons for this day are in the table, so only the totals row for the day
                // remains.
                cn2.Dispose();
                //Third internal loop day
                int totalDays = Int32.Parse(days);
                double pil = 0;
                double csosma = 0;
                double lmm = 0;
                // Each pass of the outer day loop reruns this inner loop over days 1 to totalDays
                // and sums every one. Only the pass where d equals the current day adds a row.
                // With days "3" and the current day "2", d = 1 is summed and discarded, d = 2
                // prints, and d = 3 is summed and discarded.
                for (int d = 1; d <= totalDays; d++)
                {
                    SqlConnection cn6 = new SqlConnection(constr);
                    cn6.Open();
                    // The same builds_list query as the lesson rows, but with an integer day. The
                    // totals therefore count every row for the day, including lessons that got no
                    // table row because their media was not found.
                    SqlCommand cdb6 = new SqlCommand("SELECT * from builds_list where buildid=@buildid and day=@day");
                    cdb6.Parameters.AddWithValue("@buildid", buildid);
                    cdb6.Parameters.AddWithValue("@day", d);
                    cdb6.Connection = cn6;
                    SqlDataReader rdb6 = cdb6.ExecuteReader();
                    while (rdb6.Read())
                    {
                        //Day total durations duplicate
                        string dur3 = rdb6["duration"].ToString();
                        double durd = Convert.ToDouble(dur3);
                        string pre = rdb6["prebrief"].ToString();
                        double pred = Convert.ToDouble(pre);
                        string post = rdb6["postbrief"].ToString();
                        double postd = Convert.ToDouble(post);
                        double dural = pred + postd;
                        string pilot3 = rdb6["pilot"].ToString();
                        string cso3 = rdb6["cso"].ToString();
                        string sma3 = rdb6["sma"].ToString();
                        string lm3 = rdb6["lm"].ToString();
                        //pilot
                        if (pilot3 == "True")
                        {
                            // Each role adds lesson time plus brief time for every row where it is
                            // set. A row with both pilot and CSO set counts in both totals.
                            pil = pil + durd + dural;
                        }
                        // A row with both CSO and SMA set is added once, because the two share one
                        // total.
                        if (cso3 == "True" || sma3 == "True")
                        {
                            csosma = csosma + durd + dural;
                        }
                        if (lm3 == "True")
                        {
                            lmm = lmm + durd + dural;
                        }
                    }
                    cn6.Dispose();
                    //Internal combination
                    if (day == d.ToString())
                    {
                        // Example: lesson A with duration 1.5, pre 0.5, post 0.5, pilot and CSO
                        // set, and lesson B with duration 2, no briefs and LM set. These give pil
                        // 2.5, csosma 2.5 and lmm 2. Any total of zero is printed as an empty
                        // cell.
                        string pild = pil.ToString();
                        string csod = csosma.ToString();
                        string lmd = lmm.ToString();
                        if (pil == 0)
                        {
                            pild = "";
                        }
                        if (csosma == 0)
                        {
                            csod = "";
                        }
                        if (lmm == 0)
                        {
                            lmd = "";
                        }
                        string dayday2 = "Totals for Day " + day;
                        // The totals row puts the label in column 1 and each role's total
                        // right-aligned in the first column of its pair, under the lesson-time
                        // column. The heavy right borders line up with the lesson rows.
                        Cell cell184 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(Border.NO_BORDER).SetBorderLeft(new SolidBorder(1)).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(dayday2));
                        Cell cell185 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(""));
                        Cell cell186 = new Cell(1, 1).SetTextAlignment(TextAlignment.RIGHT).SetBorder(Border.NO_BORDER).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(pild));
                        Cell cell187 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(""));
                        Cell cell188 = new Cell(1, 1).SetTextAlignment(TextAlignment.RIGHT).SetBorder(Border.NO_BORDER).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(csod));
                        Cell cell189 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderRight(new SolidBorder(3)).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(""));
                        Cell cell190 = new Cell(1, 1).SetTextAlignment(TextAlignment.RIGHT).SetBorder(Border.NO_BORDER).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(lmd));
                        Cell cell191 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetFontSize(10f).SetBorderRight(new SolidBorder(3)).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(""));
                        Cell cell192 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(""));
                        Cell cell193 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(""));
                        Cell cell194 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(""));
                        Cell cell195 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderRight(new SolidBorder(1)).SetFontSize(10f).SetBackgroundColor(ColorConstants.GRAY).Add(new Paragraph(""));
                        tabley.AddCell(cell184);
                        tabley.AddCell(cell185);
                        tabley.AddCell(cell186);
                        tabley.AddCell(cell187);
                        tabley.AddCell(cell188);
                        tabley.AddCell(cell189);
                        tabley.AddCell(cell190);
                        tabley.AddCell(cell191);
                        tabley.AddCell(cell192);
                        tabley.AddCell(cell193);
                        tabley.AddCell(cell194);
                        tabley.AddCell(cell195);
                    }
                    // Reset after every d, so one day's sums never carry into the next.
                    pil = 0;
                    csosma = 0;
                    lmm = 0;
                    //Internal combination end
                }
                //Third internal loop end day
            }
            // Closes the days reader's connection only after every day has been laid out, since
            // the loop read from it throughout.
            conDays.Dispose();
            //Total duration
            string total = "Total SOI Length = " + days;
            // Closing row: the top and bottom borders on all twelve cells, plus the left and right
            // edges, close the box around the table.
            Cell cell199 = new Cell(1, 1).SetTextAlignment(TextAlignment.RIGHT).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBorderLeft(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(total));
            Cell cell200 = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph("Days"));
            Cell cell201 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell202 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell203 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell204 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell205 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell206 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell207 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell208 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell209 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            Cell cell211 = new Cell(1, 1).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1)).SetBorderBottom(new SolidBorder(1)).SetBorderRight(new SolidBorder(1)).SetBackgroundColor(ColorConstants.GRAY).SetFontSize(10f).Add(new Paragraph(""));
            tabley.AddCell(cell199);
            tabley.AddCell(cell200);
            tabley.AddCell(cell201);
            tabley.AddCell(cell202);
            tabley.AddCell(cell203);
            tabley.AddCell(cell204);
            tabley.AddCell(cell205);
            tabley.AddCell(cell206);
            tabley.AddCell(cell207);
            tabley.AddCell(cell208);
            tabley.AddCell(cell209);
            tabley.AddCell(cell211);
            // The table is added only once all rows exist, and iText splits it across pages as
            // needed. The header rows are ordinary cells, so they appear only at the top of the
            // first page.
            document.Add(tabley);
            // Closing the document finishes the PDF into ms and closes the writer and stream too.
            document.Close();
            // MemoryStream.ToArray still returns its contents after the stream is closed, which is
            // why the bytes can be read here.
            byte[] bytes = ms.ToArray();
            // Maps the application's files folder to a disk path. File.Create below fails if that
            // folder does not exist or cannot be written.
            string serverpath = Server.MapPath("~/files/");
            // The N format gives 32 hex digits without hyphens, which keeps the file name free of
            // separators.
            string fileid = Guid.NewGuid().ToString("N");
            //write to folder
            using (FileStream fs = File.Create(serverpath + "flowreport1_" + fileid + ".pdf"))
            {
                // The unstamped PDF is written under the flowreport1_ prefix so it can be read
                // back for stamping.
                fs.Write(bytes, 0, bytes.Length);
            }
            string src = serverpath + "flowreport_" + fileid + ".pdf";
            string src1 = serverpath + "flowreport1_" + fileid + ".pdf";
            // The stamped copy is written to `src`, and that is the file the user is sent
            // to. Both file names are unique to this request.
            PdfDocument pdfDoc = new PdfDocument(new PdfReader(src1), new PdfWriter(src));
            // A second pass is needed because the total page count exists only after the first
            // document has been laid out and closed.
            Document doc = new Document(pdfDoc);
            // Read from the intermediate file, so the count is the real page count of the finished
            // table.
            int pagetotal = pdfDoc.GetNumberOfPages();
            for (int i = 1; i <= pagetotal; i++)
            {
                // On the 842-point-wide rotated page, x 798 sits 44 points in from the right edge
                // and y 15 near the bottom. Right alignment makes the text end at that point, and
                // passing i places each label on its own page.
                doc.ShowTextAligned(new Paragraph(String.Format("Page "+i.ToString()+" of "+pagetotal.ToString())),
                    798, 15, i, TextAlignment.RIGHT, VerticalAlignment.TOP, 0);
            }
            //Date
            for(int i = 1; i <= pagetotal; i++)
            {
                // The current time is read again on each page, and ToLongDateString formats it
                // with the server's current culture.
                DateTime theDate = DateTime.Now;
                string stringdate = theDate.ToLongDateString();
                // x 45 mirrors the page-number margin on the left. Left alignment makes the date
                // start there, on the same baseline as the page label.
                doc.ShowTextAligned(new Paragraph(String.Format(stringdate)),
                    45, 15, i, TextAlignment.LEFT, VerticalAlignment.TOP, 0);
            }
            // Closing the stamped document writes the stamped copy and releases both files.
            doc.Close();
            // The delete comes after doc.Close because the reader held the intermediate file open
            // until then.
            File.Delete(src1);
            // Passing false keeps Redirect from ending the response with a thread abort. The
            // browser is sent to the stamped file's virtual path.
            Response.Redirect("~/files/flowreport_" + fileid + ".pdf", false);
            // Tells ASP.NET to skip the remaining pipeline events, so the redirect finishes the
            // request without the usual end-of-response handling.
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
