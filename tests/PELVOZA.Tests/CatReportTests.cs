/*
 * Exercises the CAT report pages through Site sessions over HTTP and checks the HTML, the Excel
 * workbooks and the PDF text they return. Test data is made by posting the same forms a user
 * would, through CatLessonTests.NewLesson and Lesson, and each new database ID is then read back
 * from an option list or table row on a later page, so every step depends on the one before it.
 * Download, Excel, Row and PdfText turn a response into plain text to compare, and rows are looked
 * up by names made with Site.Unique.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using OfficeOpenXml;

namespace PELVOZA.Tests;

// CAT reports: feedback and review reports, the Excel exports, the reports hub and the FEA PDF.
public class CatReportTests
{
    /// <summary>
    /// The value may or may not be in single quotes, and text is a regex fragment, so callers
    /// escape a literal bar as \\|. With no match the group's value is the empty string, not null.
    /// </summary>
    static string Option(string html, string text) => Regex.Match(html, $"<option value='?(\\d+)'?>{text}</option>").Groups[1].Value;

    // A lesson (CAI, note "note <t>") with one objective and its question; with linked, the lesson is
    // in a new SOI whose CTS MI is linked to the objective. Gives back the LESSID, OBJID and SOIID.
    static (string lessid, string objid, string soiid) Lesson(Site s, string t, bool linked = true, string media = "1", string question = null)
    {
        // The lesson note becomes "note <t>", which the SOI and audit exports later show as a
        // column.
        string lessid = CatLessonTests.NewLesson(s, t, ("LESSNOTE", "note " + t), ("MEDIATYPE", media));
        s.Post("CAT/addOBJ.aspx", ("Desc", t + " obj"), ("RPL", "2"), ("lessid", lessid));
        // The objective's option reads "<number> | RPL: 2 | <t> obj", and its value is the OBJID.
        string objid = Option(s.Get($"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0"), $"\\d+ \\| RPL: 2 \\| {t} obj");
        // A null question falls back to "<t> question"; passing "N/A" lets the FEA checks test the
        // N/A rules.
        s.Post("CAT/addQuestion.aspx", ("QNumber", "1"), ("Desc", question ?? t + " question"), ("objid", objid), ("qlessid", lessid));
        // Without the SOI, CTS and MI steps the objective has no MI, which is the case
        // FeaChecksNameWhatIsMissing needs for its missing-MI alert.
        if (!linked) return (lessid, objid, null);
        s.Post("CAT/addSOI.aspx", ("SOITitle", t), ("SOINote", "note"), ("SOIDate", "2024-05-06"), ("SOIStatus", "1"), ("Airframe", "2"));
        string soiid = Option(s.Get("CAT/SOI.aspx?id=0"), t);
        s.Post("CAT/addLesson.aspx", ("soiid", soiid), ("LESSID", lessid));
        s.Post("CAT/addCTS.aspx", ("Desc", t), ("RelDate", "2024-05-06"));
        string ctsid = Option(s.Get("CAT/CTS.aspx?id=0"), t);
        s.Post("CAT/addMI.aspx", ("CTSID", ctsid), ("Desc", t + " mi"));
        // The MI has no option list, so its ID comes from the first cell of its row in the CTS
        // table.
        string miid = Regex.Match(s.Get($"CAT/CTS.aspx?id={ctsid}"), $"<tr><td>(\\d+)</td><td>{t} mi</td>").Groups[1].Value;
        // The MI is added to the SOI first; the objective link on the next line uses the same
        // SOIID.
        s.Get($"CAT/addMItoSOI.aspx?id={miid}&SOIID={soiid}&CTSID={ctsid}");
        Assert.Contains("MI(s) added to Objective", s.Get($"CAT/addMItoObj.aspx?id={miid}&lessid={lessid}&SOIID={soiid}&OBJID={objid}"));
        return (lessid, objid, soiid);
    }

    // Gives back the report's bytes: sent as the attachment <file>, or by a redirect to this
    // request's own copy in ~/files/, <name>_<32 hex digits><ext>, which no other request writes.
    static byte[] Download(Site s, string path, string file)
    {
        // HttpClient follows redirects by default, so RequestMessage.RequestUri is the final
        // address, which is the copy under /files/ when the page redirects.
        var r = s.Http.GetAsync(path).Result;
        if (r.Content.Headers.ContentDisposition != null) Assert.Equal(file, r.Content.Headers.ContentDisposition.FileName);
        else Assert.Matches($"^/files/{Path.GetFileNameWithoutExtension(file)}_[0-9a-f]{{32}}\\{Path.GetExtension(file)}$", r.RequestMessage.RequestUri.AbsolutePath);
        return r.Content.ReadAsByteArrayAsync().Result;
    }

    // The rows of the first sheet of the workbook, as text.
    static List<string[]> Excel(Site s, string path, string file)
    {
        // The workbook is read straight from the downloaded bytes, without a temporary file.
        using var p = new ExcelPackage(new MemoryStream(Download(s, path, file)));
        var w = p.Workbook.Worksheets.First();
        // Rows and columns run from 1 to the end of the used range, so the list also starts at row
        // 1, which is the header; empty cells become "".
        return Enumerable.Range(1, w.Dimension.End.Row)
            .Select(r => Enumerable.Range(1, w.Dimension.End.Column).Select(c => w.Cells[r, c].Value?.ToString() ?? "").ToArray()).ToList();
    }

    /// <summary>
    /// Contains on a string[] compares whole cells, and Single throws if zero or several rows have
    /// that cell, so each key must be unique on the sheet.
    /// </summary>
    static string Row(List<string[]> rows, string text) => string.Join("|", rows.Single(r => r.Contains(text)));

    static string PdfText(byte[] pdf)
    {
        string f = Path.GetTempFileName();
        File.WriteAllBytes(f, pdf);
        // pdftotext must be on the PATH; "-" sends its text to standard output instead of a file.
        var p = Process.Start(new ProcessStartInfo("pdftotext", new[] { "-layout", f, "-" }) { RedirectStandardOutput = true });
        string text = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        File.Delete(f);
        // -layout pads columns with runs of spaces; collapsing them lets "Lesson Identifier:
        // N-x" be matched as "Lesson Identifier: N-x".
        return Regex.Replace(text, "[ \t]+", " ");
    }

    /// <summary>
    /// The query must return a single number as text.
    /// </summary>
    static int Count(string sql) => int.Parse(Site.Sql(sql));

    // The feedback report by type, all, lessons, dates and TCP, and its two Excel exports.
    [Fact]
    public void FeedbackReportsAndExports()
    {
        var s = CatLessonTests.Admin();
        Site prim = Site.Member("Prim"), alt = Site.Member("Alt");
        string a = Site.Unique("FbA"), b = Site.Unique("FbB");
        // Lesson A has both instructors set and lesson B has none, so B's row shows two empty
        // instructor cells.
        string la = CatLessonTests.NewLesson(s, a, ("PRIMARYINSTRUCTOR", prim.Id), ("ALTERNATEINSTRUCTOR", alt.Id)), lb = CatLessonTests.NewLesson(s, b);
        // The comment holds markup, which the HTML report must escape and the Excel export must
        // keep as it is.
        s.Post("CAT/AddFeedback.aspx", ("lessid", la), ("feedback_date", "2024-08-09"), ("feedback_type", "2"), ("comments", a + " <b>one</b>"));
        s.Post("CAT/AddFeedback.aspx", ("lessid", lb), ("feedback_date", "2030-08-10"), ("feedback_type", "3"), ("comments", b + " two"));
        // Dates show as MM/dd/yyyy, type 2 as Instructor and 3 as Observer, and each instructor as
        // "user,First (user)".
        string rowA = $"<tr><td>N-{a} | {a}</td><td>08/09/2024</td><td>Instructor</td><td>{prim.User},Prim ({prim.User})</td><td>{alt.User},Alt ({alt.User})</td><td>No</td><td>{a} &lt;b&gt;one&lt;/b&gt;</td></tr>";
        string rowB = $"<tr><td>N-{b} | {b}</td><td>08/10/2030</td><td>Observer</td><td></td><td></td><td>No</td><td>{b} two</td></tr>";

        string html = s.Get($"CAT/FeedbackReports.aspx?lessid={la},{lb}");
        Assert.Contains("<option value=3>Observer</option>", html);
        Assert.Contains($"<option value={la}>N-{a} | {a}</option>", html);
        // Both rows are in one string, so A must come directly before B.
        Assert.Contains(rowA + rowB, html);
        html = s.Get("CAT/FeedbackReports.aspx?feedbacktypeid=3");
        Assert.Contains(rowB, html);
        Assert.DoesNotContain(rowA, html);
        // A range whose start and end are the same day still includes that day.
        html = s.Get("CAT/FeedbackReports.aspx?startdate=2030-08-10&enddate=2030-08-10");
        Assert.Contains(rowB, html);
        Assert.DoesNotContain(rowA, html);
        Assert.Contains(rowA, s.Get("CAT/FeedbackReports.aspx?all=true"));
        Assert.Contains(rowA, s.Get("CAT/FeedbackReports.aspx?tcp=0"));
        Assert.DoesNotContain(rowA, s.Get($"CAT/FeedbackReports.aspx?lessid={lb}"));

        var rows = Excel(s, $"CAT/ExportFeedbackReportsLessons.aspx?lessid={la},{lb}", "FEEDBACKREPORT.xlsx");
        Assert.Equal("LESSON|FEEDBACK DATE|FEEDBACK TYPE|PRIMARY INSTRUCTOR|ALTERNATE INSTRUCTOR|TCP REQUESTED|COMMENTS", string.Join("|", rows[0]));
        Assert.Equal($"N-{a} | {a}|08/09/2024|Instructor|{prim.User},Prim ({prim.User})|{alt.User},Alt ({alt.User})|No|{a} <b>one</b>", Row(rows, $"N-{a} | {a}"));
        // One header and the two lessons' rows make three, so the lessid export holds no other
        // lessons.
        Assert.Equal(3, rows.Count);
        rows = Excel(s, "CAT/ExportFeedbackReports.aspx?startdate=2030-08-10&enddate=2030-08-10", "FEEDBACKREPORT.xlsx");
        Assert.Equal($"N-{b} | {b}|08/10/2030|Observer|||No|{b} two", Row(rows, $"N-{b} | {b}"));
        Assert.DoesNotContain(rows, r => r[0] == $"N-{a} | {a}");
    }

    // The review report by instructor, all reviews, all lessons, lessons and dates, and its two Excel
    // exports; a review whose instructor is gone (none chosen, or the member deleted) keeps the reports up.
    [Fact]
    public void ReviewReportsAndExports()
    {
        var s = CatLessonTests.Admin();
        var inst = CatLessonTests.WithRole(s, "4");
        string a = Site.Unique("RvA"), b = Site.Unique("RvB"), c = Site.Unique("RvC");
        string la = CatLessonTests.NewLesson(s, a), lb = CatLessonTests.NewLesson(s, b);
        CatLessonTests.NewLesson(s, c);
        s.Post("CAT/addReview.aspx", ("lessid", la), ("review_date", "2024-07-08"), ("instructorid", inst.Id), ("comments", a + " reviewed"));
        // An empty instructorid saves the review with no instructor, and its row shows an empty
        // instructor cell.
        s.Post("CAT/addReview.aspx", ("lessid", lb), ("review_date", "2031-07-09"), ("instructorid", ""), ("comments", b + " reviewed"));
        // The instructor filter and its option list show the name with a space after the comma,
        // unlike the lessid view and its export.
        string name = $"{inst.User}, Role4 ({inst.User})";
        string rowA = $"<tr><td>N-{a} | {a}</td><td>07/08/2024</td><td>{name}</td><td>{a} reviewed</td></tr>";
        string rowB = $"<tr><td>N-{b} | {b}</td><td>07/09/2031</td><td></td><td>{b} reviewed</td></tr>";

        string html = s.Get($"CAT/ReviewReports.aspx?instructorid={inst.Id}");
        Assert.Contains($"<option value={inst.Id}>{name}</option>", html);
        Assert.Contains($"<option value=\"{lb}\">N-{b} | {b}</option>", html);
        Assert.Contains(rowA, html);
        Assert.DoesNotContain(rowB, html);
        html = s.Get("CAT/ReviewReports.aspx?all=reviews");
        Assert.Contains(rowA, html);
        Assert.Contains(rowB, html);
        html = s.Get("CAT/ReviewReports.aspx?all=lessons");
        // all=lessons extends the lesson cell with revision and revision date, and lists lesson C,
        // which has no review, with three empty cells.
        Assert.Contains($"<tr><td>N-{a} | {a} | REV Basic | 01/02/2024</td><td>07/08/2024</td><td>{name}</td><td>{a} reviewed</td></tr>", html);
        Assert.Contains($"<tr><td>N-{c} | {c} | REV Basic | 01/02/2024</td><td></td><td></td><td></td></tr>", html);
        Assert.Contains($"<tr><td>N-{a} | {a}</td><td>07/08/2024</td><td>{inst.User},Role4 ({inst.User})</td>", s.Get($"CAT/ReviewReports.aspx?lessid={la},{lb}"));
        html = s.Get("CAT/ReviewReports.aspx?startdate=2031-07-09&enddate=2031-07-09");
        Assert.Contains(rowB, html);
        Assert.DoesNotContain(rowA, html);

        var rows = Excel(s, $"CAT/ExportReviewReports.aspx?instructorid={inst.Id}", "REVIEWREPORT.xlsx");
        Assert.Equal("LESSON ID|LESSON NAME|REVIEW DATE|INSTRUCTOR|COMMENTS", string.Join("|", rows[0]));
        // This export splits the lesson number and the lesson name into two columns.
        Assert.Equal($"N-{a}|{a} | REV Basic | 01/02/2024|07/08/2024|{name}|{a} reviewed", Row(rows, $"N-{a}"));
        Assert.Equal($"N-{b}|{b} | REV Basic | 01/02/2024|07/09/2031||{b} reviewed", Row(Excel(s, "CAT/ExportReviewReports.aspx?all=reviews", "REVIEWREPORT.xlsx"), $"N-{b}"));
        rows = Excel(s, $"CAT/ExportReviewReportsLessons.aspx?lessid={la},{lb}", "REVIEWREPORT.xlsx");
        Assert.Equal("LESSON|REVIEW DATE|INSTRUCTOR|TCP REQUESTED|COMMENTS", string.Join("|", rows[0]));
        Assert.Equal($"N-{a} | {a}|07/08/2024|{inst.User},Role4 ({inst.User})|No|{a} reviewed", Row(rows, $"N-{a} | {a}"));
        Assert.Equal(3, rows.Count);

        // Once the member is deleted, the review must still be listed, with an empty instructor
        // cell, in both the page and the export.
        Assert.Contains("Member Deleted", s.Get("admin/deletememberrow.aspx?selid=" + inst.Id));
        Assert.Contains($"<tr><td>N-{a} | {a}</td><td>07/08/2024</td><td></td><td>{a} reviewed</td></tr>", s.Get("CAT/ReviewReports.aspx?all=reviews"));
        Assert.Equal($"N-{a}|{a} | REV Basic | 01/02/2024|07/08/2024||{a} reviewed", Row(Excel(s, "CAT/ExportReviewReports.aspx?all=lessons", "REVIEWREPORT.xlsx"), $"N-{a}"));
    }

    // The lessons that use a publication, in PUBSQUERY.xlsx.
    [Fact]
    public void PublicationReportToExcel()
    {
        var s = CatLessonTests.Admin();
        string t = Site.Unique("PubR"), lessid = CatLessonTests.NewLesson(s, t);
        s.Post("CAT/addPUB.aspx", ("PUBNUMBER", t), ("PUBNAME", "Manual"), ("PUBDATE", "2024-02-03"), ("PUBREV", "2"));
        // The publication's ID is read from its "number | name" option on the reports hub.
        string pubid = Option(s.Get("CAT/Reports.aspx"), $"{t} \\| Manual");
        s.Post("CAT/addPublication.aspx", ("PUBID", pubid), ("objid3", "0"), ("lessid3", lessid));
        var rows = Excel(s, $"CAT/PubReport.aspx?pubid={pubid}", "PUBSQUERY.xlsx");
        Assert.Equal("PUBID|PUBNUMBER|PUBNAME|LESSNUMBER|REV|REV DATE|LESSTITLE", string.Join("|", rows[0]));
        Assert.Equal($"{pubid}|{t}|Manual|N-{t}|Basic|01/02/2024|{t}", string.Join("|", rows[1]));
        // The header plus one lesson row: the publication is linked to this lesson only.
        Assert.Equal(2, rows.Count);
    }

    // The hub lists lessons, publications and SOIs; the audit counts and buttons only for catroles 1 and 3.
    [Fact]
    public void ReportsHubListsAndAudits()
    {
        var admin = CatLessonTests.Admin();
        string t = Site.Unique("Hub");
        string lessid = CatLessonTests.NewLesson(admin, t, ("FORMFTRUCKER", "on"));
        admin.Post("CAT/addSOI.aspx", ("SOITitle", t), ("SOINote", "note"), ("SOIDate", "2024-05-06"), ("SOIStatus", "1"), ("Airframe", "2"));
        // The count can change while the page is built, so it is taken before and after and the
        // shown number must lie between the two.
        string ft = "select count(*) from LESSON where MP!=1 and STATUS=1 and FTRUCKER=1";
        int before = Count(ft);
        string html = admin.Get("CAT/Reports.aspx");
        int after = Count(ft);
        var airframes = Regex.Matches(Regex.Match(html, "<table id='airframes'>.*?</table>").Value, "<td>([\\d,]+)</td>");
        // The sixth number cell of the airframes table, with thousands separators removed, so
        // "1,234" becomes 1234.
        int shown = int.Parse(airframes[5].Groups[1].Value.Replace(",", ""));
        Assert.InRange(shown, Math.Min(before, after), Math.Max(before, after));
        // The new lesson must appear in exactly three option lists on the hub, and the new SOI in
        // exactly two.
        Assert.Equal(3, Regex.Matches(html, $"<option value='{lessid}'>N-{t} \\| {t}</option>").Count);
        Assert.Equal(2, Regex.Matches(html, $"<option value='\\d+'>{t}</option>").Count);
        Assert.Matches("<h4>Total Active Lessons: [1-9][\\d,]*</h4>", html);
        Assert.Contains("onclick='audit1()'", html);
        Assert.Contains("function audit1()", html);

        // A member with no CAT role still sees the lists but not the audit section.
        html = Site.Member().Get("CAT/Reports.aspx");
        Assert.Contains($"N-{t} | {t}</option>", html);
        Assert.DoesNotContain("Courseware Audits", html);
        Assert.Contains("Courseware Audits", CatLessonTests.WithRole(admin, "3").Get("CAT/Reports.aspx"));
        Assert.DoesNotContain("Courseware Audits", CatLessonTests.WithRole(admin, "2").Get("CAT/Reports.aspx"));
    }

    // SOIReport1: the SOI's lessons with objectives, questions and MIs; SOIReport2: its lessons; SOIReport3: all SOIs' lessons.
    [Fact]
    public void SoiReportsToExcel()
    {
        var s = CatLessonTests.Admin();
        string t = Site.Unique("SoiR");
        var (_, _, soiid) = Lesson(s, t);
        // SOIReport1 has one row per MI, so the row is found by the MI's description.
        Assert.Equal($"{soiid}|{t}|05/06/2024|Active|N-{t}|{t}|Basic|01/02/2024|03/04/2024|Active|note {t}|CAI|1|{t} obj|2|1|{t} question|{t} mi|Unclassified",
            Row(Excel(s, $"CAT/SOIReport1.aspx?soiid={soiid}", "SOIQRY.xlsx"), t + " mi"));
        Assert.Equal($"{soiid}|{t}|Active|N-{t}|{t}|CAI|03/04/2024|Basic|01/02/2024|Unclassified",
            Row(Excel(s, $"CAT/SOIReport2.aspx?soiid={soiid}", "QRYSOILESS.xlsx"), $"N-{t}"));
        Assert.Equal($"Active|{t}|05/06/2024|Active|N-{t}|{t}|Basic|01/02/2024|03/04/2024|CAI|Unclassified",
            Row(Excel(s, "CAT/SOIReport3.aspx", "ALLSOILESSINFO.xlsx"), $"N-{t}"));
    }

    // AuditReport1: lessons with their objectives that no MI is linked to (and lessons without objectives);
    // AuditReport2: basic lesson info.
    [Fact]
    public void AuditsToExcel()
    {
        var s = CatLessonTests.Admin();
        string t = Site.Unique("Aud"), bare = Site.Unique("Bare");
        var (lessid, _, _) = Lesson(s, t);
        // A second objective (number 2) with no MI; objective 1 has one through Lesson.
        s.Post("CAT/addOBJ.aspx", ("Desc", t + " unlinked"), ("RPL", "1"), ("lessid", lessid));
        CatLessonTests.NewLesson(s, bare);
        var rows = Excel(s, "CAT/AuditReport1.aspx", "qryLessObjNoMI.xlsx");
        Assert.Equal("LESSNUMBER|LESSTITLE|LESSREV|STATUS|MEDIAlku|OBJNUMBER|OBJDESC", string.Join("|", rows[0]));
        // Only the unlinked objective is listed; if objective 1 were listed too, Row would find
        // two rows and throw.
        Assert.Equal($"N-{t}|{t}|Basic|Active|CAI|2|{t} unlinked", Row(rows, $"N-{t}"));
        // A lesson with no objectives is listed with both objective cells empty.
        Assert.Equal($"N-{bare}|{bare}|Basic|Active|CAI||", Row(rows, $"N-{bare}"));

        Assert.Equal($"N-{t}|{t}|Basic|01/02/2024|03/04/2024|Active|2|note {t}|CAI|", Row(Excel(s, "CAT/AuditReport2.aspx", "qryLessInfo.xlsx"), $"N-{t}"));
    }

    // The FEA and verification PDFs of a lesson that passes the checks, with "Page i of n".
    [Fact]
    public void FeaPdf()
    {
        var s = CatLessonTests.Admin();
        string t = Site.Unique("Fea");
        var (lessid, _, _) = Lesson(s, t);
        // Type 1 gives the FEA PDF, named rptFEA.pdf.
        string text = PdfText(Download(s, $"CAT/rptFEA.aspx?lessid={lessid}&type=1", "rptFEA.pdf"));
        Assert.Contains($"Lesson Identifier: N-{t} Lesson Title: {t}", text);
        // Matches treats t as part of the pattern.
        Assert.Matches($"Objective: No. 1 RPL: 2 {t} obj", text);
        Assert.Contains($"Question: No. 1 {t} question", text);
        Assert.Contains($"Syllabus: {t}", text);
        Assert.Contains($"MI/TTL: {t} mi", text);
        Assert.Contains("Page 1 of 1", text);
        // Type 4 gives the verification PDF, named rptVerification.pdf.
        text = PdfText(Download(s, $"CAT/rptFEA.aspx?lessid={lessid}&type=4", "rptVerification.pdf"));
        Assert.Contains("Rev: Basic Rev Date: 01/02/2024", text);
    }

    // A lesson that fails a check gets the alert naming what is missing and goes back to the lesson
    // (the verification window closes instead).
    [Fact]
    public void FeaChecksNameWhatIsMissing()
    {
        var s = CatLessonTests.Admin();
        string t = Site.Unique("Chk");
        string Fea(string lessid, string type = "1") => s.Get($"CAT/rptFEA.aspx?lessid={lessid}&type={type}");
        string lessid = CatLessonTests.NewLesson(s, t);
        // A new lesson has no objectives, so the first check fails.
        string html = Fea(lessid);
        Assert.Contains("alert('No objectives added to this lesson!')", html);
        Assert.Contains($"window.location.href='../CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0'", html);
        // Type 4 shows the same alert, then closes the window instead of going back to the lesson.
        html = Fea(lessid, "4");
        Assert.Contains("alert('No objectives added to this lesson!')", html);
        Assert.Contains("<script>window.close();</script>", html);
        Assert.DoesNotContain("Lesson.aspx", html);

        // Now there is an objective without a question, so the next check is the one that fails.
        s.Post("CAT/addOBJ.aspx", ("Desc", t), ("RPL", "1"), ("lessid", lessid));
        Assert.Contains("alert('At least one objective had no questions added!')", Fea(lessid));
        Assert.Contains("alert('Either one objective is missing an MI", Fea(Lesson(s, t + "m", linked: false).lessid));
        // Media type 1 must not have "N/A" as a question description.
        Assert.Contains("alert('At least one of the objectives has a question description as N/A when it should not!')", Fea(Lesson(s, t + "n", question: "N/A").lessid));
        // Media type 4 must have "N/A" as every question description.
        Assert.Contains("alert('At least one of the objectives did not have N/A as the question description!')", Fea(Lesson(s, t + "p", media: "4").lessid));
        // A media 4 lesson with N/A passes every check, and type 2 ends at a file whose path
        // contains rptFEA_PEFORM_MESL_.
        Assert.Contains("rptFEA_PEFORM_MESL_", s.Http.GetAsync($"CAT/rptFEA.aspx?lessid={Lesson(s, t + "q", media: "4", question: "N/A").lessid}&type=2").Result.RequestMessage.RequestUri.AbsolutePath);
    }
}
