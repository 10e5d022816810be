/*
 * Builds a Letter-size PDF report of the lessons in one build, chosen by the buildid query-string
 * value, and sends the browser to it. Page_Load runs straight through. It writes a title and two
 * header rows into a nine-column iText table, then reads the build's rows from SQL Server and adds
 * one table row per lesson, keeping a row count and five hour totals as it goes. It then appends a
 * spacer row and a totals row. The finished PDF is built in memory and written to a temporary file
 * under ~/files/. A second pass reopens that file, stamps each page with its number and the date
 * into a second file, deletes the temporary one and redirects to the stamped one.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.IO;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Borders;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Layout.Properties;
using System.Data.SqlClient;
using iText.Kernel.Colors;
using iText.Kernel.Pdf.Canvas.Draw;
using Table = iText.Layout.Element.Table;

namespace PELVOZA.SOITable
{
    public partial class sptreport : System.Web.UI.Page
    {
        /// <summary>
        /// The whole report is produced here on every load of the page, since nothing checks
        /// IsPostBack; each run writes a new stamped file into ~/files/ and does not remove it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //grab the build id from the previous page
            var buildid = Request.QueryString["buildid"];
            var reportid = Request.QueryString["reportid"];

            //create a memory stream and select a location to save it
            MemoryStream stream = new MemoryStream();
            // The PDF is first built in a MemoryStream, because the total page count is needed for
            // the footer and is only known after this document is closed; smart mode lets iText
            // reuse identical resources instead of writing them again.
            PdfWriter writer = new PdfWriter(stream);
            PdfDocument pdfDocument = new PdfDocument(writer.SetSmartMode(true));
            // PageSize.LETTER is 612 by 792 points, which is the basis for the footer coordinates
            // used in the second pass.
            Document document = new Document(pdfDocument, PageSize.LETTER); //you need the iText.Kernel.Geom for PageSize functionality

            //create a fonts
            PdfFont boldstring = PdfFontFactory.CreateFont("Times-Bold");
            // Both are standard Times fonts built into PDF readers, so no font file is needed; the
            // italic one is used for every table header label.
            PdfFont bolditbold = PdfFontFactory.CreateFont("Times-BoldItalic");

            // Centre alignment becomes the default for everything added later, so table cells stay
            // centred unless they set their own alignment, as the identifier and title cells do.
            document.SetTextAlignment(TextAlignment.CENTER);

            //add the title
            String title = "Spt Report";
            Text pdftitle = new Text(title).SetFont(boldstring);
            document.Add(new Paragraph(pdftitle));

            //add horizontal line
            SolidLine line = new SolidLine(1f);
            LineSeparator ls = new LineSeparator(line);
            document.Add(ls);
            // The same separator object is added twice, giving a double rule under the title.
            document.Add(ls);

            // ConnectionStrings returns null for a name that is not configured, so a missing
            // "Database1.mdf" entry makes this line throw a NullReferenceException before any
            // query runs.
            string connstr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // The empty paragraphs only add vertical space around the subheading.
            document.Add(new Paragraph(""));
            document.Add(new Paragraph("Support Hour Breakdown")).SetTextAlignment(TextAlignment.CENTER);
            document.Add(new Paragraph(""));

            //create a table
            String buildtitle = "C";
            String trtitle = "TR";
            String AS = "A";
            String FS = "F";
            //the first five columns come from preflight screen
            //then the next 5 from assessment screen
            Text BuildHeader = new Text(buildtitle).SetFont(bolditbold);
            Text TitleHeader = new Text(trtitle).SetFont(bolditbold);
            Text ATDHeader = new Text(AS).SetFont(bolditbold);
            Text FlyHeader = new Text(FS).SetFont(bolditbold);
            // The nine widths fix the column layout, and every row below adds exactly nine cells
            // in order; if a row adds more or fewer, all later cells shift into the wrong columns.
            Table table = new Table(new float[] { 100f, 200f, 30f, 30f, 30f, 30f, 30f, 30f, 70f, }); //creates a 9 column table
            // In the first header row, columns one to four and nine stay empty; these cells only
            // draw the top border, the left edge and the grey band.
            Cell BuildCell = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderLeft(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(""));
            Cell TitleCell = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(""));
            Cell AccomCell = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(""));
            Cell PreMsnCell = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(""));
            // Column five is right-aligned and column six is left-aligned with -2 padding, so
            // their two short labels meet at the shared edge; neither cell draws that edge and the
            // right border is on column six, so the pair reads as one header box.
            Cell PostMsnCell = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(BuildHeader));
            Cell TotalMsnCell = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT).SetPaddingLeft(-2)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(TitleHeader));
            // Columns seven and eight repeat the paired layout of columns five and six, with the
            // right border again on the second cell of the pair.
            Cell RetentionCell = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(ATDHeader));
            Cell AssessCell = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT).SetPaddingLeft(-2)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(FlyHeader));
            Cell IncCell = new Cell(1, 1)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .Add(new Paragraph(""));
            table.AddCell(BuildCell);
            table.AddCell(TitleCell);
            table.AddCell(AccomCell);
            table.AddCell(PreMsnCell);
            table.AddCell(PostMsnCell);
            table.AddCell(TotalMsnCell);
            table.AddCell(RetentionCell);
            table.AddCell(AssessCell);
            table.AddCell(IncCell);
            //second header row
            Text IdentifierHeader = new Text("\nIdentifier").SetFont(bolditbold);
            Text TitleHeader2 = new Text("\nTitle").SetFont(bolditbold);
            Text MPHeader = new Text("\nMP").SetFont(bolditbold);
            Text PreMsnHeader = new Text("Total\nSupt\nHours").SetFont(bolditbold);
            Text PreMsnHeader2 = new Text("\nPre-Msn").SetFont(bolditbold);
            Text PostMsnHeader = new Text("\nPost-Msn").SetFont(bolditbold);
            Text MedHeader = new Text("\nMedia").SetFont(bolditbold);
            Cell IdentifierCell = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(IdentifierHeader));
            Cell TitleCell2 = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(TitleHeader2));
            Cell MPCell = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(MPHeader));
            Cell PreMsnCell2 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(PreMsnHeader));
            Cell PostMsnCell2 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(PreMsnHeader2));
            Cell TotalMsnCell2 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(PostMsnHeader));
            // Columns seven and eight reuse the Pre-Msn and Post-Msn labels, so in the second
            // header row the two hour pairs look the same; only the first header row tells them
            // apart.
            Cell RetentionCell2 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(PreMsnHeader2));
            Cell AssessCell2 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(PostMsnHeader));
            Cell IncCell2 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10f)
                .Add(new Paragraph(MedHeader));
            table.AddCell(IdentifierCell);
            table.AddCell(TitleCell2);
            table.AddCell(MPCell);
            table.AddCell(PreMsnCell2);
            table.AddCell(PostMsnCell2);
            table.AddCell(TotalMsnCell2);
            table.AddCell(RetentionCell2);
            table.AddCell(AssessCell2);
            table.AddCell(IncCell2);

            //i need a variable that's the spt hour sum and i need to print it
            int buildcount = 0;
            double sumspthours = 0;

            //i also need a preflight and post flight sum for the subtotals
            double subsumprehours = 0;
            double subsumpostHours = 0;
            double subsumatdprehours = 0;
            double subsumatdpostHours = 0;

            //fetch the data for the buildids
            SqlConnection conn = new SqlConnection(connstr);
            conn.Open();
            // The query joins the four tables for one build, and ordering by b.id keeps the report
            // rows in the order the build's entries were stored.
            SqlCommand cmd = new SqlCommand(
                "SELECT l.subtype, l.lessnumber, l.lesstitle, b.duration, b.prebrief, b.postbrief, b.review, m.mp, l.mediaiku, a.media from Builds_list b, lesson l, mp m, mediaiku a " +
                "where b.buildid=@buildid and b.lessid=l.lessid and m.id=l.mp and l.mediaiku=a.id order by b.id");
            // When buildid is absent, DBNull is passed; in SQL, an equality test with NULL matches
            // no row, so the report then has only headers, a count of 0 and zero totals.
            cmd.Parameters.AddWithValue("@buildid", (object)buildid ?? DBNull.Value);
            cmd.Connection = conn;
            SqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                String LessonNum = reader["lessnumber"].ToString();
                String LessonName = reader["lesstitle"].ToString();
                String Medium = reader["media"].ToString();
                String MedId = reader["mediaiku"].ToString();
                String MP = reader["MP"].ToString();
                String Duration = reader["duration"].ToString();
                double dblDuration = Convert.ToDouble(Duration);
                // "#,##0.0" keeps one decimal and groups thousands, for example 1234.56 becomes
                // "1,234.6" and 2 becomes "2.0".
                Duration = dblDuration.ToString("#,##0.0");
                //convert the durations to the correct format
                String prebrief = reader["prebrief"].ToString();
                double dblprebrief = Convert.ToDouble(prebrief);
                String postbrief = reader["postbrief"].ToString();
                double dblpostbrief = Convert.ToDouble(postbrief);
                prebrief = dblprebrief.ToString("#,##0.0");
                postbrief = dblpostbrief.ToString("#,##0.0");
                String review = reader["review"].ToString();
                //if it's a review LAB and it's pre-brief column then put a R in the duration box
                if (MedId == "1" && review == "1")
                {
                    Duration = "R";
                }
                //Null = no overrides, 0 = ATD, 1 = Fly
                String subtype = reader["subtype"].ToString();
                // A NULL subtype reads as an empty string and skips this lookup, so Medium keeps
                // the media value from the main query.
                if (subtype != "")
                {
                    // This second connection is opened while the main reader is still open on
                    // conn, so the lookup does not depend on the first connection allowing more
                    // than one open reader.
                    SqlConnection connlab = new SqlConnection(connstr);
                    connlab.Open();
                    SqlCommand cmdlab = new SqlCommand("select * from subtypes where id=@id");
                    cmdlab.Parameters.AddWithValue("@id", subtype);
                    cmdlab.Connection = connlab;
                    SqlDataReader readerlab = cmdlab.ExecuteReader();
                    // Every returned subtypes row overwrites Medium, so if several rows match, the
                    // last one decides; category "0" gives "ATD" and any other value gives "FLY".
                    while (readerlab.Read())
                    {
                        String subtypecategory = readerlab["subtypecategory"].ToString();
                        if (subtypecategory == "0")
                        {
                            Medium = "ATD";
                        }
                        else
                        {
                            Medium = "FLY";
                        }
                    }
                    connlab.Dispose();
                }
                //Change any spt hours of 0 minutes to blank
                if (prebrief == "0.0")
                {
                    prebrief = "";
                }
                if (postbrief == "0.0")
                {
                    postbrief = "";
                }
                //change any AD, CBT, MP labs to PERF
                if (MedId == "4")
                {
                    Medium = "PERF";
                }
                if (MedId == "9")
                {
                    Medium = "IBT";
                }
                //a pre flight event would have a MP of C [and therefore is not sorted in assessment], sorted in PreMsnCell
                if (MP == "C")
                {
                    // The totals add the parsed doubles, not the rounded display strings, so the
                    // totals row can differ from the sum of the shown values in the last decimal.
                    subsumprehours = subsumprehours + dblprebrief;
                    subsumpostHours = subsumpostHours + dblpostbrief;
                    Cell LNoCell = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(LessonNum));
                    Cell TitleCell3 = new Cell(1, 1)
                        .SetTextAlignment(TextAlignment.LEFT)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(LessonName));
                    Cell MPCell2 = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(MP));
                    Cell TotalHoursCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(Duration));
                    Cell PreBriefCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(prebrief));
                    Cell PostBriefCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(postbrief));
                    Cell RetentionCell3 = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(""));
                    Cell ATDCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(""));
                    Cell MediaCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(Medium));
                    table.AddCell(LNoCell);
                    table.AddCell(TitleCell3);
                    table.AddCell(MPCell2);
                    table.AddCell(TotalHoursCell);
                    table.AddCell(PreBriefCell);
                    table.AddCell(PostBriefCell);
                    table.AddCell(RetentionCell3);
                    table.AddCell(ATDCell);
                    table.AddCell(MediaCell);
                }
                else if (MP == "A")
                {
                    subsumatdprehours = subsumatdprehours + dblprebrief;
                    subsumatdpostHours = subsumatdpostHours + dblpostbrief;
                    Cell LNoCell = new Cell(1, 1).SetTextAlignment(TextAlignment.LEFT)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(LessonNum));
                    Cell TitleCell3 = new Cell(1, 1)
                        .SetTextAlignment(TextAlignment.LEFT)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(LessonName));
                    Cell MPCell2 = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(MP));
                    Cell TotalHoursCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(Duration));
                    Cell PreBriefCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(""));
                    Cell PostBriefCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(""));
                    Cell RetentionCell3 = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(prebrief));
                    Cell ATDCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(postbrief));
                    Cell MediaCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(Medium));
                    table.AddCell(LNoCell);
                    table.AddCell(TitleCell3);
                    table.AddCell(MPCell2);
                    table.AddCell(TotalHoursCell);
                    table.AddCell(PreBriefCell);
                    table.AddCell(PostBriefCell);
                    table.AddCell(RetentionCell3);
                    table.AddCell(ATDCell);
                    table.AddCell(MediaCell);
                }
                //else for everything else
                else
                {
                    subsumprehours = subsumprehours + dblprebrief;
                    subsumpostHours = subsumpostHours + dblpostbrief;
                    subsumatdprehours = subsumatdprehours + dblprebrief;
                    subsumatdpostHours = subsumatdpostHours + dblpostbrief;
                    //changed this is be the same as the ATD because that's alway more than assessment
                    Cell LessonNoCell = new Cell(1, 1)
                        .SetTextAlignment(TextAlignment.LEFT)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(LessonNum));
                    Cell LessonNameCell = new Cell(1, 1)
                        .SetTextAlignment(TextAlignment.LEFT)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(LessonName));
                    Cell MPCell3 = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(MP));
                    Cell TotalMSNCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(Duration));
                    Cell PreMSNHourCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(prebrief));
                    Cell PostMSNHourCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(postbrief));
                    Cell PreASSESSHourCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(prebrief));
                    Cell PostASSESSHourCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(postbrief));
                    Cell MediaCell = new Cell(1, 1)
                        .SetBorder(new SolidBorder(1f))
                        .SetFontSize(10f)
                        .Add(new Paragraph(Medium));
                    table.AddCell(LessonNoCell);
                    table.AddCell(LessonNameCell);
                    table.AddCell(MPCell3);
                    table.AddCell(TotalMSNCell);
                    table.AddCell(PreMSNHourCell);
                    table.AddCell(PostMSNHourCell);
                    table.AddCell(PreASSESSHourCell);
                    table.AddCell(PostASSESSHourCell);
                    table.AddCell(MediaCell);
                }
                //this is for the spt hour sum
                buildcount = buildcount + 1;
                sumspthours = sumspthours + dblDuration;
            }
            conn.Dispose();

            //make the subtotal row
            Cell TotalEventCell = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .SetHeight(10f).Add(new Paragraph(""));
            Cell TotalSubtotal = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f).Add(new Paragraph(""));
            Cell TotalSubtotal2 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f).Add(new Paragraph(""));
            Cell TotalSubtotal3 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f).Add(new Paragraph(""));
            Cell TotalSubtotal4 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f).Add(new Paragraph(""));
            Cell TotalSubtotal5 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f).Add(new Paragraph(""));
            Cell TotalSubtotal6 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f).Add(new Paragraph(""));
            Cell TotalSubtotal7 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f).Add(new Paragraph(""));
            Cell TotalSubtotal8 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f).Add(new Paragraph(""));
            table.AddCell(TotalEventCell);
            table.AddCell(TotalSubtotal);
            table.AddCell(TotalSubtotal2);
            table.AddCell(TotalSubtotal3);
            table.AddCell(TotalSubtotal4);
            table.AddCell(TotalSubtotal5);
            table.AddCell(TotalSubtotal6);
            table.AddCell(TotalSubtotal7);
            table.AddCell(TotalSubtotal8);

            //add the spt hours as a string
            string stringsptHours = sumspthours.ToString();
            string stringspreHours = subsumprehours.ToString();
            string stringspostHours = subsumpostHours.ToString();
            string stringsatdpreHours = subsumatdprehours.ToString();
            string stringsatdpostHours = subsumatdpostHours.ToString();
            string stringbuildcount = buildcount.ToString();
            //give it the table information
            Cell SubTotalEventCell = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph("Total Events: " + stringbuildcount));
            Cell SubTotalSubtotal = new Cell(1, 1)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph(""));
            Cell SubTotalSubtotal2 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph(""));
            Cell SubTotalSubtotal3 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph(stringsptHours));
            Cell SubTotalSubtotal4 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph(stringspreHours));
            Cell SubTotalSubtotal5 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph(stringspostHours));
            Cell SubTotalSubtotal6 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph(stringsatdpreHours));
            Cell SubTotalSubtotal7 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph(stringsatdpostHours));
            Cell SubTotalSubtotal8 = new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10f)
                .Add(new Paragraph(""));
            table.AddCell(SubTotalEventCell);
            table.AddCell(SubTotalSubtotal);
            table.AddCell(SubTotalSubtotal2);
            table.AddCell(SubTotalSubtotal3);
            table.AddCell(SubTotalSubtotal4);
            table.AddCell(SubTotalSubtotal5);
            table.AddCell(SubTotalSubtotal6);
            table.AddCell(SubTotalSubtotal7);
            table.AddCell(SubTotalSubtotal8);
            // The table is added only once all rows are in, so it is laid out in one step and can
            // break across pages.
            document.Add(table);

            //close the document
            document.Close();

            //convert the stream to a byte array, then write it to a PDF and load that pdf
            byte[] bytestream = stream.ToArray();
            // Every request writes its own two file names in ~/files/, made distinct by a new
            // GUID, so reports from different users do not share output files.
            var pdfpath = Server.MapPath("~/files/");
            var uniq = Guid.NewGuid().ToString("N");
            // File.Create overwrites any existing file of that name; the GUID makes such a name
            // clash unlikely.
            using (FileStream fs = File.Create(pdfpath + "sptreport1_" + uniq + ".pdf"))
            {
                fs.Write(bytestream, 0, bytestream.Length);
            }

            //now you need to find the number of pages of the file you just created -- add a page number to that very paeg
            string target = pdfpath + "sptreport_" + uniq + ".pdf";
            string source = pdfpath + "sptreport1_" + uniq + ".pdf";
            // A second pass is needed because the total page count is only known once the first
            // document is closed. It reads the sptreport1 file and writes the sptreport file, so the two
            // paths must differ.
            PdfDocument pdfDoc = new PdfDocument(new PdfReader(source), new PdfWriter(target));
            Document doc = new Document(pdfDoc);
            int n = pdfDoc.GetNumberOfPages();
            for (int i = 1; i <= n; i++)
            {
                //add page number
                doc.ShowTextAligned(new Paragraph(String.Format("Page " + i + " of " + n)),
                        568, 15, i, TextAlignment.RIGHT, VerticalAlignment.TOP, 0);

                //show the date
                var date = DateTime.Now;
                var newstring = date.ToLongDateString();
                // The date is left-aligned at 45 points from the left edge, on the same baseline
                // height as the page number.
                doc.ShowTextAligned(new Paragraph(String.Format(newstring)),
                        45, 15, i, TextAlignment.LEFT, VerticalAlignment.TOP, 0);
            }
            doc.Close();
            // Only the unstamped temporary file is removed; the stamped file stays so that the
            // redirect below can serve it.
            File.Delete(source);
            //once you are here then you can direct them to the file
            Response.Redirect("~/files/sptreport_" + uniq + ".pdf", false);
            this.Context.ApplicationInstance.CompleteRequest();
        }
    }
}
