/*
 * Builds a PDF summary of one build's lesson hours, with one table per role, and sends the browser
 * to the saved file. Page_Load first asks Builds_list whether the build has any SMA rows, which
 * picks the second role. Then, for each role, it reads that role's Builds_list rows, looks up each
 * row's lesson and that lesson's subtype, and sums hours into academic, device and flying buckets.
 * Add, AddSummaryRow and SectionCell turn those sums into table rows, while BandCell, HeaderCell,
 * BodyCell and WriteStamped come from pdfreport through the static import. The PDF is built in
 * memory and must be closed before its bytes are saved.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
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
    public partial class summaryreport : System.Web.UI.Page
    {
        /// <summary>
        /// The Summary report of a build as a PDF: for Pilot, CSO or SMA, and LM, the hours of
        /// the build's lessons by emphasis area (academic media, device subtype, flying media),
        /// with the same rows and totals as the Summary report of build_reports.aspx, written to
        /// ~/files/, stamped with page numbers and the date, and the browser sent to it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // If buildid is absent, the parameter becomes DBNull. Under standard SQL null rules,
            // "buildid = NULL" matches nothing, so every query finds no rows and each table has
            // only headings and zero totals.
            var buildId = Request.QueryString["buildid"];
            var reportId = Request.QueryString["reportid"];

            // The whole PDF is built in this stream, and the stream's bytes are only read after
            // document.Close.
            MemoryStream memoryStream = new MemoryStream();
            var pdfWriter = new PdfWriter(memoryStream);
            // Smart mode lets the writer reuse identical objects, such as the fonts repeated
            // across the three tables, instead of writing them again.
            var pdfDocument = new PdfDocument(pdfWriter.SetSmartMode(true));
            var document = new Document(pdfDocument, PageSize.LETTER);

            // Both are standard PDF fonts, so no font file is loaded; the italic font is used for
            // every table heading.
            PdfFont font = PdfFontFactory.CreateFont("Times-Bold");
            PdfFont italics = PdfFontFactory.CreateFont("Times-BoldItalic");

            document.SetTextAlignment(TextAlignment.CENTER);
            document.Add(new Paragraph(new Text("Summary Report").SetFont(font)));

            LineSeparator ls = new LineSeparator(new SolidLine(1f));
            // The same separator is added twice, which gives a double rule under the title.
            document.Add(ls);
            document.Add(ls);

            // All four kinds of query in this page open their own connections with this one
            // string.
            var connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // A build with any SMA row reports SMA rows in its second table and leaves CSO rows
            // out.
            bool smaBuild;
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // Only HasRows is read, so any number of matching rows gives the same answer.
                var command = new SqlCommand("SELECT * from Builds_list where buildid=@buildid and SMA='True'", conn);
                command.Parameters.AddWithValue("@buildid", (object)buildId ?? DBNull.Value);
                using (var reader = command.ExecuteReader())
                {
                    smaBuild = reader.HasRows;
                }
            }

            // Each role name is also the name of a 'True' flag column in Builds_list, because it
            // is pasted into the query below.
            string[] roles = { "Pilot", smaBuild ? "SMA" : "CSO", "LM" };

            // The academic media codes and their rows, in the order of the HTML report.
            string[] academicCodes = { "6", "3", "2", "1", "7" };
            string[] academicNames = { "Administration (ADM)", "Lecture Discussion (LD)", "Lecture Discussion with Electronic Media (LDE)",
                "Computer Aided Instruction (CAI)", "Academic Ground Training (AGT)" };

            // The media code of the last lesson read, kept when a lesson is missing, as in the
            // HTML report.
            string aircraft = "";

            foreach (string role in roles)
            {
                // An empty paragraph adds space between the previous block and this role's table.
                document.Add(new Paragraph(""));

                // Nine columns: emphasis area, academic hours, ATD missions, sortie and support
                // hours, aircraft missions, sortie and support hours, total training hours.
                Table table = new Table(new float[] { 150f, 35f, 35f, 35f, 35f, 35f, 35f, 35f, 40f });
                // The first band row spans the role title across all nine columns.
                table.AddCell(BandCell(role + " Report", italics, 9).SetTextAlignment(TextAlignment.LEFT));
                table.AddCell(BandCell("", italics, 2));
                table.AddCell(BandCell("ATDs", italics, 3));
                table.AddCell(BandCell("Aircraft", italics, 3));
                table.AddCell(BandCell("", italics, 1));
                table.AddCell(HeaderCell("Emphasis Area", italics).SetTextAlignment(TextAlignment.LEFT));
                foreach (string column in new[] { "Acad Hrs", "No. Msns", "Sortie Hrs", "Supp Hrs", "No. Msns", "Sortie Hrs", "Supp Hrs", "Total Tng Hrs" })
                {
                    table.AddCell(HeaderCell(column, italics));
                }

                // Slot i holds the hours for academicCodes[i]. For example, media "3" adds into
                // slot 1, the Lecture Discussion row.
                double[] academic = new double[academicCodes.Length];
                // Device rows by subtype id: missions, sortie hours, support hours, and the name.
                var devices = new SortedDictionary<int, double[]>();
                // Holds the last subtype name read for each device row, and is used only to label
                // that row.
                var deviceNames = new Dictionary<int, string>();
                // Flying rows: FLGT (media 10) and ACF (media 11).
                double[] flgt = null, acf = null;

                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();

                    // Concatenating role is possible only because its values come from the fixed
                    // roles array; every role table uses the same buildid parameter.
                    string sqlQuery = "SELECT * from Builds_list where buildid=@buildid and " + role + "='True'";

                    using (var command = new SqlCommand(sqlQuery, conn))
                    {
                        command.Parameters.AddWithValue("@buildid", (object)buildId ?? DBNull.Value);

                        using (var reader = command.ExecuteReader())
                        {
                            // Both are declared per role, not per row. A row whose lesson or
                            // subtype lookup finds nothing reuses the previous row's values.
                            string lessonsubtype = "";
                            string subtypename = "";
                            while (reader.Read())
                            {
                                int missions = Int32.Parse(reader["num_missions"].ToString());
                                double duration = Convert.ToDouble(reader["duration"].ToString());
                                // Support is pre-brief plus post-brief.
                                double support = Convert.ToDouble(reader["prebrief"].ToString()) + Convert.ToDouble(reader["postbrief"].ToString());

                                // A second connection is opened because the outer reader is still
                                // open on the first, and a connection without multiple active
                                // result sets can run only one reader at a time.
                                using (SqlConnection lessonConn = new SqlConnection(connectionString))
                                {
                                    lessonConn.Open();
                                    var lessonCommand = new SqlCommand("SELECT * from lesson where lessid=@lessid", lessonConn);
                                    lessonCommand.Parameters.AddWithValue("@lessid", reader["lessid"].ToString());
                                    using (var lessonReader = lessonCommand.ExecuteReader())
                                    {
                                        while (lessonReader.Read())
                                        {
                                            // If several lesson rows share the lessid, the last
                                            // one read sets the media and subtype.
                                            aircraft = lessonReader["mediaiku"].ToString();
                                            lessonsubtype = lessonReader["subtype"].ToString();
                                            // An empty subtype skips the lookup and leaves
                                            // subtypename as it was. Since an empty string cannot
                                            // be parsed, such a lesson adds no device row.
                                            if (lessonsubtype != "")
                                            {
                                                using (SqlConnection subtypeConn = new SqlConnection(connectionString))
                                                {
                                                    subtypeConn.Open();
                                                    var subtypeCommand = new SqlCommand("SELECT * from subtypes where id=@id", subtypeConn);
                                                    subtypeCommand.Parameters.AddWithValue("@id", lessonsubtype);
                                                    using (var subtypeReader = subtypeCommand.ExecuteReader())
                                                    {
                                                        while (subtypeReader.Read())
                                                        {
                                                            // If the subtype id has no row, subtypename keeps
                                                            // the name from an earlier lesson.
                                                            subtypename = subtypeReader["subtype"].ToString();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // IndexOf returns -1 for any media not in the academic list, such
                                // as "10" or "11", so those lessons add no academic hours.
                                int code = Array.IndexOf(academicCodes, aircraft);
                                if (code >= 0)
                                {
                                    academic[code] += duration;
                                }

                                // Flying rows are counted apart from the device rows, so a
                                // flying lesson with a subtype counts in both.
                                if (aircraft == "10")
                                {
                                    flgt = Add(flgt, missions, duration, support);
                                }
                                else if (aircraft == "11")
                                {
                                    acf = Add(acf, missions, duration, support);
                                }

                                // Device rows exist for subtype ids 1, 3 to 36 and 38 to 41.
                                int subtype;
                                if (int.TryParse(lessonsubtype, out subtype) && subtype >= 1 && subtype <= 41 && subtype != 2 && subtype != 37)
                                {
                                    double[] device;
                                    // TryGetValue leaves device null for a new subtype, and Add
                                    // then creates its array. For example, two lessons with 2
                                    // missions, 1.5 hours and 0.5 support give [4, 3, 1].
                                    devices.TryGetValue(subtype, out device);
                                    devices[subtype] = Add(device, missions, duration, support);
                                    // The name is overwritten on each lesson, so the row shows the
                                    // last name read for that id.
                                    deviceNames[subtype] = subtypename;
                                }
                            }
                        }
                    }
                }

                // The three sections. A row shows only when its area has hours (academic) or a
                // name (device), or when a lesson of that media was read (flying); each row's
                // total is its hours, without mission counts.
                double[] totals = new double[8];
                table.AddCell(SectionCell("a. Academic Training", italics));
                for (int i = 0; i < academic.Length; i++)
                {
                    // An area that summed to exactly zero is left out, even if lessons with zero
                    // duration were read for it.
                    if (academic[i] != 0)
                    {
                        AddSummaryRow(table, academicNames[i], academic[i].ToString(), "", "", "", "", "", "", academic[i]);
                        totals[0] += academic[i];
                    }
                }

                table.AddCell(SectionCell("b. Device Training", italics));
                foreach (var device in devices)
                {
                    double[] v = device.Value;
                    // A device with an empty name gets no row, but its sums still go into the
                    // totals below.
                    if (deviceNames[device.Key] != "")
                    {
                        AddSummaryRow(table, deviceNames[device.Key], "", v[0].ToString(), v[1].ToString(), v[2].ToString(), "", "", "", v[1] + v[2]);
                    }
                    // totals slots: 0 academic, 1-3 ATD missions, sortie and support, 4-6 aircraft
                    // missions, sortie and support, 7 grand total.
                    totals[1] += v[0];
                    totals[2] += v[1];
                    totals[3] += v[2];
                }

                table.AddCell(SectionCell("c. Flying Training", italics));
                // The array is non-null only if at least one lesson with media "10" was read for
                // this role.
                if (flgt != null)
                {
                    AddSummaryRow(table, "Flightline Ground Training (FLGT)", "", "", "", "", flgt[0].ToString(), flgt[1].ToString(), flgt[2].ToString(), flgt[1] + flgt[2]);
                }
                if (acf != null)
                {
                    AddSummaryRow(table, "Aircraft Flying (ACF)", "", "", "", "", acf[0].ToString(), acf[1].ToString(), acf[2].ToString(), acf[1] + acf[2]);
                }
                // Flying sums are added to the totals apart from the printing above, and rows that
                // are null are skipped.
                foreach (double[] v in new[] { flgt, acf })
                {
                    if (v != null)
                    {
                        totals[4] += v[0];
                        totals[5] += v[1];
                        totals[6] += v[2];
                    }
                }

                // The totals row: the grand total adds hours only, not mission counts.
                totals[7] = totals[0] + totals[2] + totals[3] + totals[5] + totals[6];
                // The grey first cell fills the Emphasis Area column, and the eight totals fill
                // the other eight columns.
                table.AddCell(BodyCell("").SetBackgroundColor(ColorConstants.LIGHT_GRAY));
                foreach (double total in totals)
                {
                    table.AddCell(BodyCell(total.ToString()).SetBackgroundColor(ColorConstants.LIGHT_GRAY));
                }

                document.Add(table);
            }

            // Closing flushes the PDF into memoryStream and closes it. MemoryStream.ToArray still
            // returns the bytes after the stream is closed.
            document.Close();

            // All three role tables are written by now, because this runs after the role loop.
            byte[] bytes = memoryStream.ToArray();
            // WriteStamped receives the physical path of ~/files/ and returns the file name it
            // wrote, and the redirect below uses that name.
            string file = pdfreport.WriteStamped(bytes, Server.MapPath("~/files/"), "summaryreport");

            // Passing false does not end the request thread at once, so no ThreadAbortException is
            // raised here.
            Response.Redirect("~/files/" + file, false);
            // Skips the rest of the ASP.NET pipeline, so nothing more is added to the redirect
            // response.
            this.Context.ApplicationInstance.CompleteRequest();
        }

        // Adds one lesson's missions, sortie hours and support hours to a row's sums.
        private static double[] Add(double[] sums, int missions, double duration, double support)
        {
            // Returning the array lets callers begin with null for a row with no lessons yet and
            // store the new array the first time.
            if (sums == null)
            {
                sums = new double[3];
            }
            // Slot 0 sums mission counts, and slots 1 and 2 sum hours. The row totals use only
            // slots 1 and 2.
            sums[0] += missions;
            sums[1] += duration;
            sums[2] += support;
            return sums;
        }

        /// <summary>
        /// Writes one nine-cell body row. Blank strings fill the columns that do not apply to the
        /// area's section.
        /// </summary>
        private static void AddSummaryRow(Table table, string area, string acad, string atdMissions, string atdSortie, string atdSupport,
            string airMissions, string airSortie, string airSupport, double total)
        {
            // Only the area name is left-aligned; the numbers keep the document's centre
            // alignment.
            table.AddCell(BodyCell(area).SetTextAlignment(TextAlignment.LEFT));
            foreach (string value in new[] { acad, atdMissions, atdSortie, atdSupport, airMissions, airSortie, airSupport })
            {
                table.AddCell(BodyCell(value));
            }
            // The total uses double.ToString with the current culture, like the other numbers, so
            // decimals print without fixed rounding.
            table.AddCell(BodyCell(total.ToString()));
        }

        // A section heading across the whole row.
        private static Cell SectionCell(string text, PdfFont font)
        {
            // Spanning one row and nine columns matches the nine column widths of each role table.
            return new Cell(1, 9)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(new Text(text).SetFont(font)));
        }
    }
}
