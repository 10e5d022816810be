/*
 * Turns one lesson's database records into a PDF report and sends the browser to the saved file.
 * Page_Load reads the lesson row and its lookup tables, then its objectives, questions and linked
 * syllabus and MI rows, all through parameterized SQL. As it reads, it adds iText tables to an
 * in-memory Document, and the type query value chooses the optional sections and the output file
 * name. Every validation failure writes an alert script and returns before the Document is closed,
 * so no file is produced. On success the bytes are saved as a temporary PDF, reopened to stamp
 * page numbers and a date on each page, and the response redirects to the stamped copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.IO;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Kernel.Font;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using iText.IO.Font.Constants;
using iText.Kernel.Colors;
using iText.Kernel.Events;
using iText.Kernel.Geom;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Canvas.Draw;

namespace PELVOZA.CAT.Reports
{
    public partial class rptFEA : System.Web.UI.Page
    {
        /// <summary>
        /// All work happens in this one handler on every request: it reads the query string,
        /// queries the database, builds the PDF, and then either redirects to the saved file or
        /// emits alert, close or redirect scripts. Each early return leaves the in-memory document
        /// unclosed, so it writes nothing to disk.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            bool testmode = false;
            // type chooses the report variant. "1" is the plain report, "2" adds the MESL block,
            // "3" adds the FOUO notice, and "4" adds revision, MESL, publications and categories
            // and closes the window instead of redirecting on errors. Any other value, including
            // an absent one, still builds and validates the report but matches no save branch at
            // the end, so no file is written and no redirect is issued.
            string type = Request.QueryString["type"];
            string lessid;
            lessid = Request.QueryString["lessid"];
            // Only an absent lessid parameter is caught here. An empty or unmatched id passes, and
            // the lesson fields stay empty strings because the Read below finds no row.
            if (lessid == null)
            {
                Response.Write("<script>alert('" + "Error: No Lesson ID" + "')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            // dtw provides interpretDate for the FEA, revision and syllabus date columns, and
            // getRPLName for each objective's rpl value.
            DbToWeb dtw = new DbToWeb();
            // These start empty, so a lesson id with no row, or a lookup that matches nothing,
            // still prints blank values instead of failing.
            string strNo = "";
            string strTitle = "";
            string strFEADate = "";
            string strMedia = "";
            string strLessNote = "";
            string strMESL = "";
            string strClassification = "";
            string strLessRev = "";
            string strLessRevDate = "";
            // Every query in this handler opens its own connection from this same connection
            // string, so the nested readers further down never share a connection with an outer
            // reader that is still open.
            string connString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn1 = new SqlConnection(connString);
            conn1.Open();
            SqlCommand cmd1 = new SqlCommand("SELECT * from Lesson where lessid=@lessid");
            cmd1.Parameters.AddWithValue("@lessid", lessid);
            cmd1.Connection = conn1;
            SqlDataReader reader1 = cmd1.ExecuteReader();
            // Only the first matching lesson row is used; any further rows with the same lessid
            // are ignored.
            if (reader1.Read())
            {
                strNo = reader1["lessnumber"].ToString();
                strTitle = reader1["lesstitle"].ToString();
                strFEADate = dtw.interpretDate(reader1["feadate"].ToString());
                // mediaiku stores an id. When it is non-empty, it is replaced with the media text
                // from MEDIAIku; if no row matches, the raw id stays in strMedia. This final text
                // is what the question rules below compare against PERFORMANCE, EXAM and LD.
                strMedia = reader1["mediaiku"].ToString();
                if (strMedia != "")
                {
                    SqlConnection conn4 = new SqlConnection(connString);
                    conn4.Open();
                    SqlCommand cmd4 = new SqlCommand("SELECT * from MEDIAIku where id=@id");
                    cmd4.Parameters.AddWithValue("@id", strMedia);
                    cmd4.Connection = conn4;
                    SqlDataReader reader4 = cmd4.ExecuteReader();
                    // If several rows share the id, the value from the last row read is the one
                    // kept.
                    while (reader4.Read())
                    {
                        strMedia = reader4["media"].ToString();
                    }
                    conn4.Dispose();
                }
                strLessNote = reader1["lessnote"].ToString();
                strMESL = reader1["mesl"].ToString();
                // This uses the same id-to-text substitution as media: the CLASSIFICATION text
                // replaces the stored id, and it is uppercased later, just before printing.
                strClassification = reader1["classification"].ToString();
                if (strClassification != "")
                {
                    SqlConnection conn5 = new SqlConnection(connString);
                    conn5.Open();
                    SqlCommand cmd5 = new SqlCommand("SELECT * from CLASSIFICATION where id=@id");
                    cmd5.Parameters.AddWithValue("@id", strClassification);
                    cmd5.Connection = conn5;
                    SqlDataReader reader5 = cmd5.ExecuteReader();
                    while (reader5.Read())
                    {
                        strClassification = reader5["classification"].ToString();
                    }
                    conn5.Dispose();
                }
                // The revision id is resolved through REViku to its rev text, which is printed
                // only in the type 4 variant.
                strLessRev = reader1["lessrev"].ToString();
                if (strLessRev != "")
                {
                    SqlConnection conn19 = new SqlConnection(connString);
                    conn19.Open();
                    SqlCommand cmd19 = new SqlCommand("SELECT * from REViku where id=@id");
                    cmd19.Parameters.AddWithValue("@id", strLessRev);
                    cmd19.Connection = conn19;
                    SqlDataReader reader19 = cmd19.ExecuteReader();
                    while (reader19.Read())
                    {
                        strLessRev = reader19["rev"].ToString();
                    }
                    conn19.Dispose();
                }
                // Both dates go through interpretDate; the revision date, like the revision,
                // appears only for type 4.
                strLessRevDate = dtw.interpretDate(reader1["revdate"].ToString());
            }
            conn1.Dispose();
            // objid only ever holds the printed label "No. m" for the objective being rendered,
            // not a database key; the keys are kept in objlist.
            string objid = "";
            // t is the lesson's objective count. It chooses between the no-objectives error and
            // the per-objective loop, and it is the upper bound of that loop.
            int t = 0;
            SqlConnection connects = new SqlConnection(connString);
            connects.Open();
            // COUNT(*) returns exactly one row, so the loop below runs once and leaves t equal to
            // the count. A count of zero leads to the error branch further down, which is reached
            // only after the header sections are already built.
            SqlCommand TotalObj = new SqlCommand("SELECT count(*) as totalobj from Objectives where lessidfk=@lessid");
            TotalObj.Parameters.AddWithValue("@lessid", lessid);
            TotalObj.Connection = connects;
            SqlDataReader objters = TotalObj.ExecuteReader();
            while (objters.Read())
            {
                string totalobj;
                totalobj = objters["totalobj"].ToString();
                t = int.Parse(totalobj);
            }
            connects.Dispose();
            // The PDF is rendered into memory first. The total page count is unknown until the
            // document is closed, which is why page numbers are stamped in a second pass at the
            // end.
            MemoryStream ms = new MemoryStream();
            PdfWriter pdf = new PdfWriter(ms);
            // Smart mode lets iText reuse identical resources, such as the embedded font data,
            // across pages instead of writing duplicates.
            PdfDocument pdfDocument = new PdfDocument(pdf.SetSmartMode(true));
            // LETTER is 612 by 792 points, and the stamp coordinates used in the second pass rely
            // on that width.
            Document document = new Document(pdfDocument, PageSize.LETTER);
            // This bold Helvetica is applied to each label Text, while values use the default
            // font, so the label and value in each pair look different.
            PdfFont font = PdfFontFactory.CreateFont(StandardFonts.HELVETICA_BOLD);
            // Centered alignment is the document default, so the title lines center with no
            // further settings, and any cell meant to read from the left sets LEFT explicitly.
            document.SetTextAlignment(TextAlignment.CENTER);
            string strTitle1 = "AIRCREW TRAINING AND REHEARSAL SUPPORT";
            Text header = new Text(strTitle1).SetFont(font);
            Text header1 = new Text("Lesson Front End Analysis Report").SetFont(font);
            document.Add(new Paragraph(header));
            document.Add(new Paragraph(header1));
            // A single separator instance is added many times throughout the report; adding it
            // twice here draws a double rule under the title.
            SolidLine line = new SolidLine(1f);
            LineSeparator mainSeparator = new LineSeparator(line);
            document.Add(mainSeparator);
            document.Add(mainSeparator);
            if (type == "3") //FOUO
            {
                // Only type 3 gets this notice, set at 9 points so that it is smaller than the
                // 10-point table text.
                Text text = new Text("This document contains FOUO information. All page/portion markings contained within reflect the original, source referenced, U.S. Government document. Further questions regarding specific FOUO content (e.g., portion markings not enumerated) should be directed to the responsible U.S. Government representative(s).").SetFontSize(9.0f);
                document.Add(new Paragraph(text));
            }
            document.Add(new Paragraph("")); //add empty line

            // Each label is a bold Text and each value a plain Text; each is wrapped in a
            // Paragraph inside a borderless cell.
            Text lessNoH = new Text("Lesson Identifier:").SetFont(font);
            Text lessNo = new Text(strNo);
            Text lessTitH = new Text("Lesson Title:").SetFont(font);
            Text lessTit = new Text(strTitle);

            // The five columns hold a label, its value, an empty spacer, a second label and its
            // value. The blank third cell keeps the two pairs apart, and the same label, value and
            // spacer pattern repeats in the tables below.
            Table tableHeader = new Table(new float[] { 25, 25, 25, 25, 25 });
            // With no border, these tables act only as invisible layout grids.
            Cell cellP1 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(lessNoH));
            Cell cellP2 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(lessNo));
            Cell cellP3 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(""));
            Cell cellP4 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(lessTitH));
            Cell cellP5 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(lessTit));
            tableHeader.AddCell(cellP1);
            tableHeader.AddCell(cellP2);
            tableHeader.AddCell(cellP3);
            tableHeader.AddCell(cellP4);
            tableHeader.AddCell(cellP5);
            document.Add(tableHeader);

            // The revision and revision date appear only in the type 4 variant, laid out like the
            // identifier and title row above.
            if (type == "4") //verification
            {
                document.Add(new Paragraph(""));
                Text revH = new Text("Rev:").SetFont(font);
                Text rev = new Text(strLessRev);
                Text revDH = new Text("Rev Date:").SetFont(font);
                Text revD = new Text(strLessRevDate);

                Table tableHeader2 = new Table(new float[] { 25, 25, 25, 25, 25 });
                Cell cellP7 = new Cell(1, 1)
                    .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                    .SetFontSize(10f).SetTextAlignment(TextAlignment.LEFT)
                    .Add(new Paragraph(revH));
                Cell cellP8 = new Cell(1, 1)
                    .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                    .SetFontSize(10f).SetTextAlignment(TextAlignment.LEFT)
                    .Add(new Paragraph(rev));
                Cell cellP9 = new Cell(1, 1)
                    .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                    .SetFontSize(10f)
                    .Add(new Paragraph(""));
                Cell cellP10 = new Cell(1, 1)
                    .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                    .SetFontSize(10f).SetTextAlignment(TextAlignment.LEFT)
                    .Add(new Paragraph(revDH));
                Cell cellP11 = new Cell(1, 1)
                    .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                    .SetFontSize(10f).SetTextAlignment(TextAlignment.LEFT)
                    .Add(new Paragraph(revD));
                tableHeader2.AddCell(cellP7);
                tableHeader2.AddCell(cellP8);
                tableHeader2.AddCell(cellP9);
                tableHeader2.AddCell(cellP10);
                tableHeader2.AddCell(cellP11);
                document.Add(tableHeader2);
            }

            // Empty Paragraphs act as vertical spacing between blocks.
            document.Add(new Paragraph(""));

            Text feaDH = new Text("FEA Date:").SetFont(font);
            Text feaD = new Text(strFEADate);
            Text mediaH = new Text("Media:").SetFont(font);
            Text media = new Text(strMedia);

            // Six cells go into this eight-column table: date label, date, spacer, media label,
            // media text and a trailing spacer, filling the first six columns of its single row.
            Table tableHeader3 = new Table(new float[] { 25, 25, 25, 25, 25, 25, 25, 25 });
            Cell cellP13 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(feaDH));
            Cell cellP14 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(feaD));
            Cell cellP15 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(""));
            Cell cellP16 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(mediaH));
            Cell cellP17 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(media));
            Cell cellP18 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(""));
            tableHeader3.AddCell(cellP13);
            tableHeader3.AddCell(cellP14);
            tableHeader3.AddCell(cellP15);
            tableHeader3.AddCell(cellP16);
            tableHeader3.AddCell(cellP17);
            tableHeader3.AddCell(cellP18);
            document.Add(tableHeader3);
            document.Add(new Paragraph(""));

            Text lessNoteH = new Text("Lesson Note:").SetFont(font);
            Text lessNote = new Text(strLessNote);

            // The explicit cell widths of 65 and 400 size the label and text columns, so a long
            // note wraps inside the wide second cell.
            Table tableNote = new Table(new float[] { 25, 25 });
            Cell cellNote = new Cell(1, 1)
            .SetWidth(65)
            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
            .SetFontSize(10f)
            .SetTextAlignment(TextAlignment.LEFT)
            .Add(new Paragraph(lessNoteH));
            Cell cellNote2 = new Cell(1, 1)
            .SetWidth(400)
            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
            .SetFontSize(10f)
            .SetTextAlignment(TextAlignment.LEFT)
            .Add(new Paragraph(lessNote));
            tableNote.AddCell(cellNote);
            tableNote.AddCell(cellNote2);
            document.Add(tableNote);

            // MESL text is printed for types 2 and 4 only; types 1 and 3 omit it even when the
            // lesson has a value.
            if (type == "2" || type == "4") //mesl
            {
                document.Add(new Paragraph(""));
                Text mesltextH = new Text("MESL:").SetFont(font);
                Text mesltext = new Text(strMESL);

                Table mesltable = new Table(new float[] { 25, 25 });
                Cell cell = new Cell(1, 1)
                    .SetWidth(35)
                    .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                    .SetFontSize(10f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .Add(new Paragraph(mesltextH));
                Cell cell2 = new Cell(1, 1)
                    .SetWidth(500)
                    .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                    .SetFontSize(10f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .Add(new Paragraph(mesltext));
                mesltable.AddCell(cell);
                mesltable.AddCell(cell2);
                document.Add(mesltable);
            }


            document.Add(new Paragraph("")); //add empty line

            Text classH = new Text("Classification:").SetFont(font);
            // The classification is uppercased for display. When the lesson had no classification
            // id it is the empty string and prints nothing.
            strClassification = strClassification.ToUpper();
            Text classT = new Text(strClassification);

            Table tableClass = new Table(new float[] { 25, 25 });
            Cell cellClass1 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(classH));
            Cell cellClass2 = new Cell(1, 1)
                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                .SetFontSize(10f)
                .Add(new Paragraph(classT));
            tableClass.AddCell(cellClass1);
            tableClass.AddCell(cellClass2);
            document.Add(tableClass);

            // This rule closes the lesson header, and each later section is closed by the same
            // separator.
            document.Add(mainSeparator);

            //begin publications
            if (type == "4")
            {
                // Publications are listed only for type 4. Each PUBLESS row for the lesson points
                // at a PUBS row, and each PUBS row found adds exactly five cells, which is one
                // full row of this five-column table.
                document.Add(new Paragraph("Publications:").SetFont(font).SetTextAlignment(TextAlignment.LEFT));
                Table topicpubTbl = new Table(new float[] { 15, 15, 15, 15, 15 });

                SqlConnection connection = new SqlConnection(connString);
                connection.Open();

                SqlCommand qname = new SqlCommand("SELECT * from PUBLESS where LESSPUBIDfk=@lessid");
                qname.Parameters.AddWithValue("@lessid", lessid);
                qname.Connection = connection;
                SqlDataReader namer = qname.ExecuteReader();
                // Each PUBLESS row's PUBLESSIDFK column holds the PUBID to look up.
                while (namer.Read())
                {
                    string pubid = namer["PUBLESSIDFK"].ToString();
                    // Link rows with an empty publication id are skipped; a non-empty id with no
                    // matching PUBS row adds nothing.
                    if (pubid != "")
                    {
                        // A second connection is opened because the outer reader is still open on
                        // the first one.
                        SqlConnection connection2 = new SqlConnection(connString);
                        connection2.Open();
                        SqlCommand qname2 = new SqlCommand("SELECT * from PUBS where PUBID=@pubid");
                        qname2.Parameters.AddWithValue("@pubid", pubid);
                        qname2.Connection = connection2;
                        SqlDataReader namer2 = qname2.ExecuteReader();
                        while (namer2.Read())
                        {
                            string pb1 = namer2["PUBNUMBER"].ToString();
                            string pb2 = namer2["PUBNAME"].ToString();

                            Text ph1 = new Text("Pub ID:").SetFont(font);
                            Text pt1 = new Text(pb1);
                            Text ph2 = new Text("Pub Title:").SetFont(font);
                            Text pt2 = new Text(pb2);

                            // The widths 65, 200, 20, 65 and 300 give the publication title the
                            // widest column; the 20-point middle cell is a spacer between the
                            // number pair and the title pair.
                            Cell cp1 = new Cell(1, 1)
                            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                            .SetFontSize(10f)
                            .SetTextAlignment(TextAlignment.LEFT)
                            .SetWidth(65)
                            .Add(new Paragraph(ph1));

                            Cell cp2 = new Cell(1, 1)
                            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                            .SetFontSize(10f)
                            .SetTextAlignment(TextAlignment.LEFT)
                            .SetWidth(200)
                            .Add(new Paragraph(pt1));

                            Cell cp3 = new Cell(1, 1)
                            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                            .SetFontSize(10f)
                            .SetWidth(20)
                            .Add(new Paragraph(""));

                            Cell cp4 = new Cell(1, 1)
                            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                            .SetFontSize(10f)
                            .SetTextAlignment(TextAlignment.LEFT)
                            .SetWidth(65)
                            .Add(new Paragraph(ph2));

                            Cell cp5 = new Cell(1, 1)
                            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                            .SetFontSize(10f)
                            .SetTextAlignment(TextAlignment.LEFT)
                            .SetWidth(300)
                            .Add(new Paragraph(pt2));

                            topicpubTbl.AddCell(cp1);
                            topicpubTbl.AddCell(cp2);
                            topicpubTbl.AddCell(cp3);
                            topicpubTbl.AddCell(cp4);
                            topicpubTbl.AddCell(cp5);
                        }
                        connection2.Dispose();
                    }
                }

                connection.Dispose();
                // The table is added only after all links are read, so a lesson with no
                // publications still prints the Publications heading and the closing separator.
                document.Add(topicpubTbl);
                document.Add(mainSeparator);
            }
            //end publication show

            //begin topic show

            if (type == "4")
            {
                // Categories also appear only for type 4. Each TOPICLESS link resolves to TOPICS
                // rows, and each of those adds a two-cell row with the Topic label and its text.
                document.Add(new Paragraph("Categories:").SetFont(font).SetTextAlignment(TextAlignment.LEFT));
                Table topictbl = new Table(new float[] { 15, 15 });

                SqlConnection connection = new SqlConnection(connString);
                connection.Open();

                SqlCommand qname = new SqlCommand("SELECT * from TOPICLESS where LESSIDfkTOPIC=@lessid");
                qname.Parameters.AddWithValue("@lessid", lessid);
                qname.Connection = connection;
                SqlDataReader namer = qname.ExecuteReader();
                while (namer.Read())
                {
                    string topicid = namer["TOPICIDFKLESS"].ToString();
                    // An empty topic id is looked up as "0" instead of being skipped, so it prints
                    // something only if a TOPICS row has that id.
                    if (topicid == "")
                    {
                        topicid = "0";
                    }
                    if (topicid != "")
                    {
                        SqlConnection connection2 = new SqlConnection(connString);
                        connection2.Open();
                        SqlCommand qname2 = new SqlCommand("SELECT * from TOPICS where TOPICID=@topicid");
                        qname2.Parameters.AddWithValue("@topicid", topicid);
                        qname2.Connection = connection2;
                        SqlDataReader namer2 = qname2.ExecuteReader();
                        while (namer2.Read())
                        {
                            string topicdesc = namer2["TOPIC"].ToString();
                            Text cell11H = new Text("Topic:").SetFont(font);
                            Text cell12 = new Text(topicdesc);

                            Cell c11c = new Cell(1, 1)
                            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                            .SetFontSize(10f)
                            .SetTextAlignment(TextAlignment.LEFT)
                            .Add(new Paragraph(cell11H));

                            Cell c12c = new Cell(1, 1)
                            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                            .SetFontSize(10f)
                            .SetTextAlignment(TextAlignment.LEFT)
                            .Add(new Paragraph(cell12));

                            topictbl.AddCell(c11c);
                            topictbl.AddCell(c12c);
                        }
                        connection2.Dispose();
                    }
                }

                connection.Dispose();
                document.Add(topictbl);
                document.Add(mainSeparator);
            }
            //end topic show

            if (t != 0)
            {
                // m runs from 1 to t. It is used both as the printed number and, minus one, as the
                // index into the lists filled by the ordered objective query. Example: with t = 3,
                // the second pass prints "No. 2" together with the RPL and description of the
                // objective that has the second-lowest id.
                for (int m = 1; m <= t; m++)
                {
                    // These lists are rebuilt on every pass, so each pass reads all of the
                    // lesson's objectives again and uses only element m - 1.
                    List<string> objids = new List<string>();
                    List<string> names = new List<string>();
                    List<string> rpls = new List<string>();

                    string connStringt1 = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                    SqlConnection connecttt1 = new SqlConnection(connStringt1);
                    connecttt1.Open();
                    // Ordering by id fixes which objective receives which number, so the numbering
                    // is the same on every pass and on every request.
                    SqlCommand qname1 = new SqlCommand("SELECT * from Objectives where lessidfk=@lessid order by id");
                    qname1.Parameters.AddWithValue("@lessid", lessid);
                    qname1.Connection = connecttt1;
                    SqlDataReader readers1 = qname1.ExecuteReader();
                    while (readers1.Read())
                    {
                        string descript = readers1["objdesc"].ToString();
                        // A blank description on any objective stops the whole report, even on a
                        // later pass after earlier objectives have already been added to the
                        // document.
                        if (descript == "")
                        {
                            // This error pattern is used throughout. An alert is written to the
                            // response; type 4 then registers a script that closes the window,
                            // while the other types are sent back to the lesson page with lessid
                            // JavaScript-encoded into the URL and objid and questionid set to 0.
                            // The return leaves the document unclosed, so nothing is saved.
                            Response.Write("<script>alert('" + "At least one of the objectives was left blank!" + "')</script>");
                            if (type == "4")
                            {
                                string script = "<script>window.close();</script>";
                                ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                            }
                            else
                            {
                                Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                            }
                            connecttt1.Dispose();
                            return;
                        }
                        else
                        {
                            objid = "No. " + m.ToString();
                            // getRPLName receives the raw rpl value and the connection string, and
                            // its result is the text printed under RPL.
                            rpls.Add(dtw.getRPLName(readers1["rpl"].ToString(), connString));
                            names.Add(readers1["objdesc"].ToString());
                            // The objid column values drive, through index m - 1, the question
                            // count, the question query and the SOIMI2OBJ match further down.
                            objids.Add(readers1["objid"].ToString());
                        }
                    }
                    connecttt1.Dispose();

                    string[] objlist = objids.ToArray();
                    string[] descriptlist = names.ToArray();
                    string[] rpllist = rpls.ToArray();

                    document.Add(new Paragraph(""));

                    Text objH = new Text("Objective:").SetFont(font);
                    Text objText = new Text(objid);
                    Text rplH = new Text("RPL:").SetFont(font);
                    Text rplT = new Text(rpllist[m - 1]);
                    Text descript2 = new Text(descriptlist[m - 1]);

                    // The seven columns hold the label, the number, a spacer, the RPL label, the
                    // RPL name, a second spacer, and finally the left-aligned description.
                    Table tableObj = new Table(new float[] { 25, 30, 25, 25, 25, 25, 25 });
                    Cell cell1 = new Cell(1, 1)
                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                        .SetFontSize(10f)
                        .Add(new Paragraph(objH));
                    Cell cell2 = new Cell(1, 1)
                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                        .SetFontSize(10f)
                        .Add(new Paragraph(objText));
                    Cell cell3 = new Cell(1, 1)
                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                        .SetFontSize(10f)
                        .Add(new Paragraph(""));
                    Cell cell4 = new Cell(1, 1)
                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                        .SetFontSize(10f)
                        .Add(new Paragraph(rplH));
                    Cell cell5 = new Cell(1, 1)
                         .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                         .SetFontSize(10f)
                         .Add(new Paragraph(rplT));
                    Cell cell6 = new Cell(1, 1)
                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                        .SetFontSize(10f)
                        .Add(new Paragraph(""));
                    Cell cell7 = new Cell(1, 1)
                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                        .SetFontSize(10f)
                        .SetTextAlignment(TextAlignment.LEFT)
                        .Add(new Paragraph(descript2));
                    tableObj.AddCell(cell1);
                    tableObj.AddCell(cell2);
                    tableObj.AddCell(cell3);
                    tableObj.AddCell(cell4);
                    tableObj.AddCell(cell5);
                    tableObj.AddCell(cell6);
                    tableObj.AddCell(cell7);
                    document.Add(tableObj);

                    document.Add(mainSeparator);

                    //begin question section

                    string questionid = "";
                    // q is this objective's question count. Zero leads to an error branch;
                    // otherwise q bounds the question loop, just as t bounds the objective loop.
                    int q = 0;
                    SqlConnection connects2 = new SqlConnection(connString);
                    connects2.Open();
                    SqlCommand TotalQues = new SqlCommand("SELECT count(*) as questioncounter from QUESTION where objidfk=@objid");
                    TotalQues.Parameters.AddWithValue("@objid", objlist[m - 1]);
                    TotalQues.Connection = connects2;
                    SqlDataReader quesers = TotalQues.ExecuteReader();
                    while (quesers.Read())
                    {
                        string totalq;
                        totalq = quesers["questioncounter"].ToString();
                        if (totalq == "")
                        {
                            q = 0;
                        }
                        else
                        {
                            q = int.Parse(totalq);
                        }
                    }
                    connects2.Dispose();
                    if (q != 0)
                    {
                        // r plays the same role as m: it is printed as "No. r" and used as index r
                        // - 1 into the question texts. The question query has no ORDER BY, so
                        // which question lands at each index follows the order in which the
                        // database returns the rows.
                        for (int r = 1; r <= q; r++)
                        {
                            List<string> names2 = new List<string>();

                            SqlConnection connStringg = new SqlConnection(connString);
                            connStringg.Open();
                            SqlCommand qname2 = new SqlCommand("SELECT * from QUESTION where objidfk=@objid");
                            qname2.Parameters.AddWithValue("@objid", objlist[m - 1]);
                            qname2.Connection = connStringg;
                            SqlDataReader readers112 = qname2.ExecuteReader();
                            // Every pass checks all of the objective's questions, not just the one
                            // being printed, so one bad question aborts the report even if earlier
                            // questions were already rendered.
                            while (readers112.Read())
                            {
                                questionid = "No. " + r.ToString();
                                string questdesc = readers112["QUESTIONDESC"].ToString();
                                if (questdesc == "")
                                {
                                    Response.Write("<script>alert('" + "At least one of the questions was left blank!" + "')</script>");
                                    if (type == "4")
                                    {
                                        string script = "<script>window.close();</script>";
                                        ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                                    }
                                    else
                                    {
                                        Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                                    }
                                    connStringg.Dispose();
                                    return;
                                }
                                else
                                {
                                    names2.Add(readers112["QUESTIONDESC"].ToString());
                                    // The question text rules depend on strMedia, the looked-up
                                    // media text. A PERFORMANCE lesson needs every question
                                    // description to be exactly "N/A".
                                    if (strMedia == "PERFORMANCE")
                                    {
                                        if (readers112["QUESTIONDESC"].ToString() != "N/A")
                                        {
                                            Response.Write("<script>alert('" + "At least one of the objectives did not have N/A as the question description!" + "')</script>");
                                            if (type == "4")
                                            {
                                                string script = "<script>window.close();</script>";
                                                ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                                            }
                                            else
                                            {
                                                Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                                            }
                                            connStringg.Dispose();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // For other media, "N/A" is rejected unless the media is
                                        // EXAM or LD, or the uppercased title contains QUIZ,
                                        // REVIEW, CRITIQUE or MISSION PLANNING. Example: the title
                                        // "Weekly Review" becomes "WEEKLY REVIEW", which matches
                                        // REVIEW, so N/A questions are accepted. The title check
                                        // ignores case, but the strMedia comparisons are exact.
                                        string upperstr = strTitle.ToUpper();
                                        if (!(strMedia == "EXAM" || strMedia == "LD" || upperstr.Contains("QUIZ") || upperstr.Contains("REVIEW") || upperstr.Contains("CRITIQUE") || upperstr.Contains("MISSION PLANNING")))
                                        {
                                            if (readers112["QUESTIONDESC"].ToString() == "N/A")
                                            {
                                                Response.Write("<script>alert('" + "At least one of the objectives has a question description as N/A when it should not!" + "')</script>");
                                                if (type == "4")
                                                {
                                                    string script = "<script>window.close();</script>";
                                                    ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                                                }
                                                else
                                                {
                                                    Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                                                }
                                                connStringg.Dispose();
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            connStringg.Dispose();
                            // names2 holds every question description in query order, and only
                            // element r - 1 is printed in this pass.
                            string[] objlist2 = names2.ToArray();

                            document.Add(new Paragraph(""));

                            Text questtextH = new Text("Question:").SetFont(font);
                            Text questtext = new Text(questionid);
                            Text questtext2 = new Text(objlist2[r - 1]);

                            // Question rows are indented by an empty first cell, followed by the
                            // label, the number, a spacer and the left-aligned question text.
                            Table tabletext = new Table(new float[] { 25, 25, 30, 25, 25 });
                            Cell cell11 = new Cell(1, 1)
                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                .SetFontSize(10f)
                                .Add(new Paragraph(""));
                            Cell cell22 = new Cell(1, 1)
                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                .SetFontSize(10f)
                                .Add(new Paragraph(questtextH));
                            Cell cell33 = new Cell(1, 1)
                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                .SetFontSize(10f)
                                .Add(new Paragraph(questtext));
                            Cell cell44 = new Cell(1, 1)
                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                .SetFontSize(10f)
                                .Add(new Paragraph(""));
                            Cell cell55 = new Cell(1, 1)
                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                .SetFontSize(10f)
                                .SetTextAlignment(TextAlignment.LEFT)
                                .Add(new Paragraph(questtext2));
                            tabletext.AddCell(cell11);
                            tabletext.AddCell(cell22);
                            tabletext.AddCell(cell33);
                            tabletext.AddCell(cell44);
                            tabletext.AddCell(cell55);
                            document.Add(tabletext);

                            // Each question is followed by the lesson's syllabus blocks. These
                            // queries depend on the lesson and the current objective but not on r,
                            // so the same syllabus and MI listing repeats under every question of
                            // the objective.
                            string SOItitle, SOIdate;
                            string MImsg = "I DON'T KNOW WHY";
                            SqlConnection connSOI = new SqlConnection(connString);
                            connSOI.Open();
                            // Syllabus links are read with the highest id first, so the most
                            // recently added link prints first. A lesson with no links at all
                            // fails the report with the MI message in the else branch below.
                            SqlCommand cmd3 = new SqlCommand("SELECT * from SOILESS where LESSIDfk=@lessid order by id desc");
                            cmd3.Parameters.AddWithValue("@lessid", lessid);
                            cmd3.Connection = connSOI;
                            SqlDataReader reader3 = cmd3.ExecuteReader();
                            if (reader3.HasRows)
                            {
                                while (reader3.Read())
                                {
                                    // Each link's SOIIDFK is looked up in SOI; a link with no SOI
                                    // row prints nothing.
                                    string soiid = reader3["SOIIDFK"].ToString();
                                    SqlConnection connSOI2 = new SqlConnection(connString);
                                    connSOI2.Open();
                                    SqlCommand cmd33 = new SqlCommand("SELECT * from SOI where SOIID=@soiid");
                                    cmd33.Parameters.AddWithValue("@soiid", soiid);
                                    cmd33.Connection = connSOI2;
                                    SqlDataReader reader33 = cmd33.ExecuteReader();
                                    if (reader33.HasRows)
                                    {
                                        
                                        while (reader33.Read())
                                        {
                                            // For each SOI row, the title and date are captured,
                                            // and then a fresh MI list is collected for that
                                            // syllabus alone, so nothing carries over from a
                                            // previous syllabus.
                                            SOItitle = reader33["SOITITLE"].ToString();
                                            SOIdate = dtw.interpretDate(reader33["SOIDATE"].ToString());

                                            //reset the MIs
                                            List<string> namesMI = new List<string>();
                                            //now show associated MIID records
                                            SqlConnection connMI2 = new SqlConnection(connString);
                                            connMI2.Open();
                                            // Collecting MIs walks three tables. SOIMI gives each
                                            // MI link of the syllabus (MIIDFK plus its SOIMIID),
                                            // MI supplies the MIDESC text, and SOIMI2OBJ keeps
                                            // only the links tied to the current objective.
                                            SqlCommand qname1M = new SqlCommand("SELECT * from SOIMI where soiidfk=@soiid");
                                            qname1M.Parameters.AddWithValue("@soiid", soiid);
                                            qname1M.Connection = connMI2;
                                            SqlDataReader readers1M = qname1M.ExecuteReader();
                                            if (readers1M.HasRows)
                                            {
                                                while (readers1M.Read())
                                                {
                                                    string miid = readers1M["MIIDFK"].ToString();
                                                    string soimiid4 = readers1M["SOIMIID"].ToString();
                                                    // Links with an empty MI id are skipped.
                                                    if (miid != "")
                                                    {
                                                        SqlConnection connMI = new SqlConnection(connString);
                                                        connMI.Open();
                                                        SqlCommand qnameMI = new SqlCommand("SELECT * from MI where MIID=@miid");
                                                        qnameMI.Parameters.AddWithValue("@miid", miid);
                                                        qnameMI.Connection = connMI;
                                                        SqlDataReader readersMI = qnameMI.ExecuteReader();
                                                        if (readersMI.HasRows)
                                                        {
                                                            while (readersMI.Read())
                                                            {
                                                                string midesc = readersMI["MIDESC"].ToString();

                                                                SqlConnection connection15 = new SqlConnection(connString);
                                                                connection15.Open();
                                                                // Filtering on both the objective id and the SOIMI
                                                                // link id means an MI is listed under an objective
                                                                // only if it was mapped to that objective for this
                                                                // particular syllabus.
                                                                SqlCommand qname15 = new SqlCommand("SELECT * from SOIMI2OBJ where OBJIDFK=@objid and SOIMIIDFK=@soimiid order by id");
                                                                qname15.Parameters.AddWithValue("@objid", objlist[m - 1]);
                                                                qname15.Parameters.AddWithValue("@soimiid", soimiid4);
                                                                qname15.Connection = connection15;
                                                                SqlDataReader readers15 = qname15.ExecuteReader();
                                                                if (readers15.HasRows)
                                                                {
                                                                    while (readers15.Read())
                                                                    {
                                                                        string objid4 = readers15["SOIMIOBJID"].ToString();
                                                                        // Each mapping row with a non-empty SOIMIOBJID adds
                                                                        // the MI text once, so two mapping rows for the same
                                                                        // link list that MI twice.
                                                                        if (objid4 != "")
                                                                        {
                                                                            namesMI.Add(midesc);
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    MImsg = "reader11 has no rows: " + qname15.CommandText;
                                                                }
                                                                connection15.Dispose();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            MImsg = "reader10 has no rows: " + qnameMI.CommandText;
                                                        }
                                                        connMI.Dispose();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                MImsg = "reader9 has no rows: " + qname1M.CommandText;
                                            }
                                            connMI2.Dispose();
                                            string[] objlistMI = namesMI.ToArray();

                                            document.Add(new Paragraph(""));

                                            Text little1 = new Text("Syllabus:").SetFont(font);
                                            Text little2 = new Text(SOItitle);
                                            Text little3 = new Text("Date:").SetFont(font);
                                            Text little4 = new Text(SOIdate);

                                            // The six columns hold a spacer, the Syllabus label,
                                            // the title (widened to 120), a spacer, the Date label
                                            // and the date.
                                            Table tablelittle = new Table(new float[] { 45, 30, 30, 25, 25, 25 });
                                            Cell cellsmall1 = new Cell(1, 1)
                                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                .SetFontSize(10f)
                                                .Add(new Paragraph(""));
                                            Cell cellsmall2 = new Cell(1, 1)
                                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                .SetFontSize(10f)
                                                .Add(new Paragraph(little1));
                                            Cell cellsmall3 = new Cell(1, 1)
                                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                .SetWidth(120)
                                                .SetFontSize(10f)
                                                .SetTextAlignment(TextAlignment.LEFT)
                                                .Add(new Paragraph(little2));
                                            Cell cellsmall4 = new Cell(1, 1)
                                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                .SetFontSize(10f)
                                                .Add(new Paragraph(""));
                                            Cell cellsmall5 = new Cell(1, 1)
                                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                .SetFontSize(10f)
                                                .Add(new Paragraph(little3));
                                            Cell cellsmall6 = new Cell(1, 1)
                                                .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                .SetFontSize(10f)
                                                .Add(new Paragraph(little4));
                                            tablelittle.AddCell(cellsmall1);
                                            tablelittle.AddCell(cellsmall2);
                                            tablelittle.AddCell(cellsmall3);
                                            tablelittle.AddCell(cellsmall4);
                                            tablelittle.AddCell(cellsmall5);
                                            tablelittle.AddCell(cellsmall6);
                                            document.Add(tablelittle);

                                            // A syllabus with at least one mapped MI prints its MI
                                            // list. A syllabus with none for this objective aborts
                                            // the whole report, so each linked syllabus that has
                                            // an SOI row needs at least one MI mapped to every
                                            // objective.
                                            if (objlistMI.Length > 0)
                                            {
                                                document.Add(new Paragraph(""));
                                                Text minttl = new Text("MI/TTL:").SetFont(font);

                                                Table tableMI = new Table(new float[] { 25, 25, 35 });
                                                // Each MI gets its own three-cell row: an empty
                                                // indent 100 wide, the MI/TTL label, and the
                                                // left-aligned MI text 300 wide.
                                                for (int n = 0; n < objlistMI.Length; n++)
                                                {
                                                    Cell miCell1 = new Cell(1, 1)
                                                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                        .SetFontSize(10f)
                                                        .SetWidth(100)
                                                        .Add(new Paragraph(""));
                                                    Cell miCell2 = new Cell(1, 1)
                                                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                        .SetFontSize(10f)
                                                        .Add(new Paragraph(minttl));
                                                    Cell miCell3 = new Cell(1, 1)
                                                        .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
                                                        .SetFontSize(10f)
                                                        .SetWidth(300)
                                                        .SetTextAlignment(TextAlignment.LEFT)
                                                        .Add(new Paragraph(objlistMI[n]));
                                                    tableMI.AddCell(miCell1);
                                                    tableMI.AddCell(miCell2);
                                                    tableMI.AddCell(miCell3);
                                                }
                                                document.Add(tableMI);
                                            }
                                            else
                                            {
                                                if (testmode)
                                                {
                                                    Response.Write("<script>alert('" + MImsg + "')</script>");
                                                }
                                                else
                                                {
                                                    Response.Write("<script>alert('" + "Either one objective is missing an MI or select \"No MIs Apply\" for a PERFORMANCE/EXAM/QUIZ/REVIEW/CRITIQUE/MISSION PLANNING lesson!" + "')</script>");
                                                }
                                                if (type == "4")
                                                {
                                                    string script = "<script>window.close();</script>";
                                                    ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                                                }
                                                else
                                                {
                                                    Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                                                }
                                                connSOI2.Dispose();
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MImsg = "reader8 has no rows: " + cmd33.CommandText;
                                    }
                                    connSOI2.Dispose();
                                }
                            }
                            else
                            {
                                // This branch is reached when the lesson has no SOILESS rows at
                                // all, and it uses the same abort handling as a syllabus without
                                // MIs.
                                if (testmode)
                                {
                                    Response.Write("<script>alert('" + "reader2 has no rows" + "')</script>");
                                }
                                else
                                {
                                    Response.Write("<script>alert('" + "Either one objective is missing an MI or select \"No MIs Apply\" for a PERFORMANCE/EXAM/QUIZ/REVIEW/CRITIQUE/MISSION PLANNING lesson!" + "')</script>");
                                }
                                if (type == "4")
                                {
                                    string script = "<script>window.close();</script>";
                                    ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                                }
                                else
                                {
                                    Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                                }
                                connSOI.Dispose();
                                return;
                            }
                            connSOI.Dispose();
                            // A separator closes each question's block, after its syllabus
                            // listings.
                            document.Add(mainSeparator);
                        }
                        //finished question section
                    }
                    else
                    {
                        // With zero questions, a PERFORMANCE lesson gets the N/A message, since
                        // its questions are expected to read N/A; other lessons get the
                        // no-questions message. Both abort the report.
                        if (strMedia == "PERFORMANCE")
                        {
                            Response.Write("<script>alert('" + "At least one of the objectives did not have N/A as the question description!" + "')</script>");
                            if (type == "4")
                            {
                                string script = "<script>window.close();</script>";
                                ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                            }
                            else
                            {
                                Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                            }
                            return;
                        }
                        else
                        {
                            Response.Write("<script>alert('" + "At least one objective had no questions added!" + "')</script>");
                            if (type == "4")
                            {
                                string script = "<script>window.close();</script>";
                                ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                            }
                            else
                            {
                                Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                            }
                            return;
                        }
                    }
                }
            }
            else
            {
                // A lesson with no objectives never gets a report, whatever the type.
                Response.Write("<script>alert('" + "No objectives added to this lesson!" + "')</script>");
                if (type == "4")
                {
                    string script = "<script>window.close();</script>";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "keyClientBlock", script);
                }
                else
                {
                    Response.Write("<script>window.location.href='" + "../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=0&questionid=0'" + "</script>");
                }
                return;
            }
            // Closing the Document flushes and closes the PdfDocument, its writer and the
            // MemoryStream; ToArray still returns the bytes after the stream has been closed.
            document.Close();
            byte[] bytesStream = ms.ToArray();

            // Reports are written under the site's files folder and served from there by the
            // redirect, so File.Create below needs that folder to exist and be writable.
            string targetFile2 = Server.MapPath("~/files/");
            // The "N" format gives 32 hex digits without hyphens, so concurrent requests get
            // distinct file names.
            string uniq = Guid.NewGuid().ToString("N");

            // Each type repeats the same two-pass save with its own name prefix. The unnumbered
            // bytes go to the prefix plus uniq plus "1.pdf"; that file is read back and stamped
            // into the name without the "1", and the temporary file is then deleted.
            if (type == "1")//original fea
            {
                using (var fs = File.Create(targetFile2 + "rptFEA_" + uniq + "1.pdf")) //this is so we can record the page numbers after the full report is done
                {
                    fs.Write(bytesStream, 0, bytesStream.Length);
                }

                string dest = targetFile2 + "rptFEA_" + uniq + ".pdf";
                string src = targetFile2 + "rptFEA_" + uniq + "1.pdf";
                // Opening with both a reader and a writer copies the existing pages into dest, so
                // text can be drawn over them now that the total page count is known.
                PdfDocument pdf2 = new PdfDocument(new PdfReader(src), new PdfWriter(dest));
                Document doc = new Document(pdf2);
                // Example: a three-page report is stamped "Page 1 of 3", "Page 2 of 3" and "Page 3
                // of 3".
                int total = pdf2.GetNumberOfPages();
                for (int i = 1; i <= total; i++)
                {
                    // Letter pages are 612 points wide, so x = 568 right-aligns the page number 44
                    // points from the right edge, mirroring the date at x = 45 on the left. With
                    // top vertical alignment at y = 15, both sit in the bottom margin with their
                    // top 15 points above the page edge.
                    doc.ShowTextAligned(new Paragraph(String.Format("Page " + i + " of " + total, i)), 568, 15, i, TextAlignment.RIGHT, VerticalAlignment.TOP, 0);
                    // The date is read for each page, in the server's long date format, and
                    // reflects the time of stamping rather than the time of the data.
                    System.DateTime now = DateTime.Now;
                    string phrase = now.ToLongDateString();
                    doc.ShowTextAligned(new Paragraph(String.Format(phrase, i)), 45, 15, i, TextAlignment.LEFT, VerticalAlignment.TOP, 0);
                }

                // Closing doc writes dest and releases the source reader, which is why the delete
                // comes only after it.
                doc.Close();
                File.Delete(src);
                // Passing false avoids aborting the thread, and CompleteRequest then skips the
                // rest of the pipeline, so the redirect is the response the browser receives.
                Response.Redirect("~/files/rptFEA_" + uniq + ".pdf", false);
                Context.ApplicationInstance.CompleteRequest();
            }
            else
            if (type == "2")//show original fea with mesl section shown
            {
                // Type 2 output uses the rptFEA_PEFORM_MESL_ prefix; the stamping steps are the
                // same as for type 1.
                using (var fs = File.Create(targetFile2 + "rptFEA_PEFORM_MESL_" + uniq + "1.pdf")) //this is so we can record the page numbers after the full report is done
                {
                    fs.Write(bytesStream, 0, bytesStream.Length);
                }

                string dest = targetFile2 + "rptFEA_PEFORM_MESL_" + uniq + ".pdf";
                string src = targetFile2 + "rptFEA_PEFORM_MESL_" + uniq + "1.pdf";
                PdfDocument pdf2 = new PdfDocument(new PdfReader(src), new PdfWriter(dest));
                Document doc = new Document(pdf2);
                int total = pdf2.GetNumberOfPages();
                for (int i = 1; i <= total; i++)
                {
                    doc.ShowTextAligned(new Paragraph(String.Format("Page " + i + " of " + total, i)), 568, 15, i, TextAlignment.RIGHT, VerticalAlignment.TOP, 0);
                    System.DateTime now = DateTime.Now;
                    string phrase = now.ToLongDateString();
                    doc.ShowTextAligned(new Paragraph(String.Format(phrase, i)), 45, 15, i, TextAlignment.LEFT, VerticalAlignment.TOP, 0);
                }

                doc.Close();
                File.Delete(src);
                Response.Redirect("~/files/rptFEA_PEFORM_MESL_" + uniq + ".pdf", false);
                Context.ApplicationInstance.CompleteRequest();
            }
            else
            if (type == "3")//show original fea with ouo updated
            {
                // Type 3 uses the rptFEA_FOUO_ prefix with the same save, stamp and delete steps.
                using (var fs = File.Create(targetFile2 + "rptFEA_FOUO_" + uniq + "1.pdf")) //this is so we can record the page numbers after the full report is done
                {
                    fs.Write(bytesStream, 0, bytesStream.Length);
                }

                string dest = targetFile2 + "rptFEA_FOUO_" + uniq + ".pdf";
                string src = targetFile2 + "rptFEA_FOUO_" + uniq + "1.pdf";
                PdfDocument pdf2 = new PdfDocument(new PdfReader(src), new PdfWriter(dest));
                Document doc = new Document(pdf2);
                int total = pdf2.GetNumberOfPages();
                for (int i = 1; i <= total; i++)
                {
                    doc.ShowTextAligned(new Paragraph(String.Format("Page " + i + " of " + total, i)), 568, 15, i, TextAlignment.RIGHT, VerticalAlignment.TOP, 0);
                    System.DateTime now = DateTime.Now;
                    string phrase = now.ToLongDateString();
                    doc.ShowTextAligned(new Paragraph(String.Format(phrase, i)), 45, 15, i, TextAlignment.LEFT, VerticalAlignment.TOP, 0);
                }

                doc.Close();
                File.Delete(src);
                Response.Redirect("~/files/rptFEA_FOUO_" + uniq + ".pdf", false);
                Context.ApplicationInstance.CompleteRequest();
            }
            else
            if (type == "4")
            {
                // Type 4 saves under the rptVerification_ prefix and, on success, redirects like
                // the other types, even though its error paths close the window instead.
                using (var fs = File.Create(targetFile2 + "rptVerification_" + uniq + "1.pdf")) //this is so we can record the page numbers after the full report is done
                {
                    fs.Write(bytesStream, 0, bytesStream.Length);
                }

                string dest = targetFile2 + "rptVerification_" + uniq + ".pdf";
                string src = targetFile2 + "rptVerification_" + uniq + "1.pdf";
                PdfDocument pdf2 = new PdfDocument(new PdfReader(src), new PdfWriter(dest));
                Document doc = new Document(pdf2);
                int total = pdf2.GetNumberOfPages();
                for (int i = 1; i <= total; i++)
                {
                    doc.ShowTextAligned(new Paragraph(String.Format("Page " + i + " of " + total, i)), 568, 15, i, TextAlignment.RIGHT, VerticalAlignment.TOP, 0);
                    System.DateTime now = DateTime.Now;
                    string phrase = now.ToLongDateString();
                    doc.ShowTextAligned(new Paragraph(String.Format(phrase, i)), 45, 15, i, TextAlignment.LEFT, VerticalAlignment.TOP, 0);
                }

                doc.Close();
                File.Delete(src);
                Response.Redirect("~/files/rptVerification_" + uniq + ".pdf", false);
                Context.ApplicationInstance.CompleteRequest();
            }
        }
    }
}
