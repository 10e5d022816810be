/*
 * Checks the six SOI build reports, both as HTML tables and as PDF exports. Most tests share one
 * build, made lazily on first use: a builder member, an imported device subtype, and five lessons
 * of different media spread over three days. Report flattens a report page into "|"-separated
 * cells per line. Pdf follows the export's redirect to the written file and turns it into text
 * with pdftotext. One test builds its own SOI to check day totals and prerequisites.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace PELVOZA.Tests;

// SOI build reports and their PDF exports.
public class SoiReportTests
{
    // One build made once for the report tests: lessons of each kind of media, on three days.
    record Build(Site S, string Id, string Title, string Adm, string Cai, string Sim, string Flt, string Acf, string Device);

    /// <summary>
    /// The first test to read Made.Value does the setup. Later tests reuse the same build and its
    /// signed-in member.
    /// </summary>
    static readonly Lazy<Build> Made = new(() =>
    {
        var s = SoiBuildTests.Builder();
        // A device subtype (ATD: category 0) from the subtype import, with an id the Summary report has a row for.
        string device = Site.Unique("Sim");
        // The import page is a server form, so its hidden state fields are posted back together
        // with the Upload button's field.
        var fields = Site.Hidden(s.Get("importdata.aspx")).Append(("ctl02", "Upload")).ToArray();
        s.PostFile("importdata.aspx", fields, "FileUpload1", "subtypes.xlsx", ImportTests.Workbook(new[] { "Id", "subtype" }, new object[] { 40, device }));

        string soiid = SoiBuildTests.NewSoi(s);
        // Arguments are media, subtype and MP. Only the device lesson takes subtype 40, the id
        // imported above.
        string adm = Lesson(s, "6", "", "3"), cai = Lesson(s, "1", "", "2"), sim = Lesson(s, "9", "40", "1"), flt = Lesson(s, "10", "", "2"), acf = Lesson(s, "11", "", "3");
        // Each row takes crew flags and prerequisites, then duration, briefing hours and missions.
        // Prebrief and postbrief always get the same value.
        void Row(string day, string title, string dur, string brief, string msns, params (string, string)[] crew) =>
            SoiBuildTests.AddRow(s, null, soiid, day, Id(title), crew.Concat(new[] { ("DURATION", dur), ("PREBRIEF", brief), ("POSTBRIEF", brief), ("MISSIONS", msns) }).ToArray());
        Row("1", adm, "1.5", "0", "0", ("PILOT", "on"), ("CSO", "on"), ("LM", "on"));
        Row("1", cai, "2", "0", "0", ("PILOT", "on"), ("Review", "on"), ("PILOTPREREQS", Id(adm)));
        Row("2", sim, "3", "0.5", "2", ("PILOT", "on"), ("CSO", "on"));
        Row("2", flt, "1.5", "0.5", "1", ("PILOT", "on"), ("LM", "on"));
        Row("3", acf, "4", "1", "1", ("SMA", "on"), ("LM", "on"));
        // The title is read from the SOI row so tests can look for it on the report pages.
        return new Build(s, SoiBuildTests.NewBuild(s, soiid), Site.Sql($"select SOITITLE from SOI where SOIID={soiid}"), adm, cai, sim, flt, acf, device);
    });

    // A lesson with the given media, subtype and MP; its title (its number is "N-" + title).
    static string Lesson(Site s, string media, string subtype, string mp)
    {
        string title = Site.Unique("Rp");
        Assert.Contains("New Lesson Added", s.Post("CAT/NewLesson.aspx", ("LESSNUMBER", "N-" + title), ("LESSTITLE", title), ("REV", "1"), ("REVDATE", "01/02/2024"),
            ("MEDIATYPE", media), ("SUBTYPE", subtype), ("FEADATE", "2024-03-04"), ("STATUS", "1"), ("CLASSIFICATION", "1"), ("ICWL", ""), ("LESSNOTE", ""),
            ("MESL", ""), ("MP", mp), ("PRIMARYINSTRUCTOR", ""), ("ALTERNATEINSTRUCTOR", "")));
        return title;
    }

    static string Id(string title) => Site.Sql($"select LESSID from LESSON where LESSTITLE='{title}'");

    // The HTML report as rows of cells: "a|b|c|" per line.
    static string Report(Build b, int reportid) =>
        Regex.Replace(Regex.Replace(b.S.Get($"SOITable/build_reports.aspx?buildid={b.Id}&reportid={reportid}").Replace("<tr", "\n<tr"), "</t[dh]>", "|"), "<[^>]*>", "");

    // The text of a report's PDF: the page writes it to its own file in ~/files/ and sends the
    // browser there.
    static string Pdf(Build b, string page, int reportid)
    {
        // HttpClient follows the redirect, so RequestMessage carries the final address. That file
        // must be named after the page plus 32 hex digits.
        var r = b.S.Http.GetAsync($"SOITable/{page}.aspx?buildid={b.Id}&reportid={reportid}").Result;
        Assert.Matches($"/files/{page}_[0-9a-f]{{32}}\\.pdf$", r.RequestMessage.RequestUri.AbsolutePath);
        var p = Process.Start(new ProcessStartInfo("pdftotext", new[] { "-layout", "-", "-" }) { RedirectStandardInput = true, RedirectStandardOutput = true });
        // "-" makes pdftotext read the PDF from stdin and write text to stdout. Closing stdin ends
        // its input so ReadToEnd can finish.
        p.StandardInput.BaseStream.Write(r.Content.ReadAsByteArrayAsync().Result);
        p.StandardInput.Close();
        string text = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Contains("Page 1 of 1", text);
        // Runs of spaces and tabs from layout mode shrink to one space, so asserts can match
        // columns with single spaces.
        return Regex.Replace(text, "[ \t]+", " ");
    }

    [Fact]
    public void BuildReportsShowTheSixReportsOfTheBuild()
    {
        var b = Made.Value;
        string page = b.S.Get($"SOITable/build_reports.aspx?reportid=0&buildid={b.Id}");
        Assert.Contains(b.Title, page);
        Assert.Contains("function exporttopdf()", page);
        // reportid 0 gives the page with no report heading.
        Assert.DoesNotContain("Report</h3>", page);

        string summary = Report(b, 1);
        Assert.Contains("Administration (ADM)|1.5|||||||1.5|", summary);
        // The device row ends in 4, its 3 hours of duration plus 0.5 prebrief and 0.5 postbrief,
        // after 2 missions. The pilot total of 10 adds ADM 1.5, CAI 2, device 4 and flight 2.5.
        Assert.Contains($"{b.Device}||2|3|1||||4|", summary);
        Assert.Contains("|3.5|2|3|1|1|1.5|1|10|", summary);
        Assert.Contains("SMA Report", summary);
        Assert.Contains("Aircraft Flying (ACF)|||||1|4|2|6|", summary);
        Assert.Contains("<img src='../images/adobe.png' onclick='exporttopdf();'", b.S.Get($"SOITable/build_reports.aspx?buildid={b.Id}&reportid=1"));
        Assert.True(b.S.Http.GetAsync("images/adobe.png").Result.IsSuccessStatusCode);

        string flow = Report(b, 2);
        Assert.Contains($"N-{b.Cai}|{b.Cai}|R||||||N-{b.Adm}", flow);
        // Day 2's 6.5 is the device lesson's 4 (3 plus 1 of briefing) plus the flight's 2.5 (1.5
        // plus 1).
        Assert.Contains("Totals for Day 2||6.5||4||2.5|", flow);
        Assert.Contains("Total SOI Length = 3 Days", flow);

        string acad = Report(b, 3);
        // MP maps to a letter: ADM was made with MP 3 and shows C, CAI with 2 shows B, and the
        // device lesson with 1 shows A.
        Assert.Contains($"N-{b.Adm}|{b.Adm}|C|1.5||1.5|1.5|1.5|", acad);
        Assert.Contains($"N-{b.Cai}|{b.Cai}|B|R|R|R|||", acad);
        Assert.Contains("1 Events|Total Hours:||2.0|2.0|2.0|0.0|0.0|", acad);

        Assert.Contains($"N-{b.Sim}|{b.Sim}|A|||3.0|1.0|3.0|1.0|3.0|1.0|||", Report(b, 4));
        string fly = Report(b, 5);
        Assert.Contains($"N-{b.Acf}|{b.Acf}|C|4.0|2.0|||||4.0|2.0|4.0|2.0|", fly);
        // The flying totals 5.5 and 3.0 are the flight's 1.5 plus ACF's 4 hours, and their
        // briefings 1 plus 2.
        Assert.Contains("2 Events|Total Hours:||5.5|3.0|1.5|1.0|1.5|1.0|4.0|2.0|5.5|3.0|", fly);
        string spt = Report(b, 6);
        Assert.Contains($"N-{b.Flt}|{b.Flt}|B|1.5|0.5|0.5|0.5|0.5|FLGT|", spt);
        // 12 is the sum of the five lessons' durations: 1.5 + 2 + 3 + 1.5 + 4.
        Assert.Contains("Total Events: 5|||12|1.5|1.5|1|1|", spt);
    }

    [Fact]
    public void SummaryPdfHasEachCrewPositionsHoursByArea()
    {
        var b = Made.Value;
        string text = Pdf(b, "summaryreport", 1);
        Assert.Contains("Summary Report", text);
        Assert.Contains("Administration (ADM) 1.5 1.5", text);
        Assert.Contains("Computer Aided Instruction (CAI) 2 2", text);
        Assert.Contains($"{b.Device} 2 3 1 4", text);
        Assert.Contains("Flightline Ground Training (FLGT) 1 1.5 1 2.5", text);
        Assert.Contains(" 3.5 2 3 1 1 1.5 1 10", text);
        Assert.Contains("SMA Report", text);
        Assert.Contains("Aircraft Flying (ACF) 1 4 2 6", text);
        Assert.Contains(" 1.5 0 0 0 2 5.5 3 10", text);
    }

    [Fact]
    public void FlowPdfListsTheLessonsByDay()
    {
        var b = Made.Value;
        string text = Pdf(b, "flowreport", 2);
        Assert.Contains(b.Title, text);
        Assert.Contains($"N-{b.Adm} {b.Adm} 1.5 1.5 1.5 ADM", text);
        Assert.Contains($"N-{b.Acf} {b.Acf} 4 2 4 2 ACF", text);
        Assert.Contains("Totals for Day 1 3.5 1.5 1.5", text);
        Assert.Contains("Total SOI Length = 3 Days", text);
    }

    [Fact]
    public void FlowTotalsStayWithTheirDayAndBothCsoAndSmaPrerequisitesShow()
    {
        var s = SoiBuildTests.Builder();
        string soiid = SoiBuildTests.NewSoi(s);
        string a = Lesson(s, "6", "", "3"), b = Lesson(s, "6", "", "3"), c = Lesson(s, "6", "", "3"), d = Lesson(s, "6", "", "3");
        // Days added as 1, 3, 2, 3; the day-3 lesson needs a for the CSO and c for the SMA.
        SoiBuildTests.AddRow(s, null, soiid, "1", Id(a), ("PILOT", "on"), ("DURATION", "1"), ("PREBRIEF", "0"), ("POSTBRIEF", "0"));
        SoiBuildTests.AddRow(s, null, soiid, "3", Id(b), ("PILOT", "on"), ("DURATION", "30"), ("PREBRIEF", "0"), ("POSTBRIEF", "0"),
            ("CSO", "on"), ("CSOPREREQS", Id(a)), ("SMA", "on"), ("SMAPREREQS", Id(c)));
        SoiBuildTests.AddRow(s, null, soiid, "2", Id(c), ("PILOT", "on"), ("DURATION", "2"), ("PREBRIEF", "0"), ("POSTBRIEF", "0"));
        SoiBuildTests.AddRow(s, null, soiid, "3", Id(d), ("PILOT", "on"), ("DURATION", "7"), ("PREBRIEF", "0"), ("POSTBRIEF", "0"));
        var build = new Build(s, SoiBuildTests.NewBuild(s, soiid), "", a, "", "", "", "", "");

        string text = Pdf(build, "flowreport", 2);
        // Rows were added for days 1, 3, 2, 3. Day 3's 37 is b's 30 plus d's 7, so each total must
        // gather its own day's rows even when they were not added together.
        Assert.Contains("Totals for Day 3 37", text);
        Assert.Contains("Totals for Day 2 2", text);
        // b's row lists a, its CSO prerequisite, and then c, its SMA prerequisite. Newlines are
        // flattened so the match can span wrapped PDF lines.
        Assert.Matches($"N-{b} {b} .*N-{a}.*N-{c}", text.Replace("\n", " "));
        string html = Report(build, 2);
        Assert.Contains("Totals for Day 3||37|", html);
        Assert.Contains("Totals for Day 2||2|", html);
        // Once tags are stripped, both prerequisite numbers sit in one HTML cell with nothing
        // between them.
        Assert.Contains($"N-{a}N-{c}", html);
    }

    [Fact]
    public void AcadPdfHasATablePerAcademicMedia()
    {
        var b = Made.Value;
        string text = Pdf(b, "acadreport", 3);
        Assert.Contains("Lecture Discussion with Electronic Media (LDE)", text);
        Assert.Contains($"N-{b.Adm} {b.Adm} C 1.5 1.5 1.5 1.5", text);
        Assert.Contains("1 Events Total Hours: 1.5 0.0 1.5 1.5 1.5", text);
        Assert.Contains($"N-{b.Cai} {b.Cai} B R R R", text);
        Assert.Contains("1 Events Total Hours: 2.0 2.0 2.0 0.0 0.0", text);
        Assert.DoesNotContain(b.Flt, text);
    }

    [Fact]
    public void AtdPdfListsTheDeviceLessons()
    {
        var b = Made.Value;
        string text = Pdf(b, "atdreport", 4);
        Assert.Contains($"N-{b.Sim} {b.Sim} A 3.0 1.0 3.0 1.0 3.0 1.0", text);
        Assert.Contains("1 Events Total Hours: 0.0 0.0 3.0 1.0 3.0 1.0 3.0 1.0 0.0 0.0", text);
        Assert.DoesNotContain(b.Adm, text);
    }

    [Fact]
    public void FlyPdfListsTheFlyingLessons()
    {
        var b = Made.Value;
        string text = Pdf(b, "flyreport", 5);
        Assert.Contains("Fly Report", text);
        Assert.Contains($"N-{b.Flt} {b.Flt} B 1.5 1.0 1.5 1.0 1.5 1.0 1.5 1.0", text);
        Assert.Contains($"N-{b.Acf} {b.Acf} C 4.0 2.0 4.0 2.0 4.0 2.0", text);
        Assert.Contains("2 Events Total Hours: 5.5 3.0 1.5 1.0 1.5 1.0 4.0 2.0 5.5 3.0", text);
        Assert.DoesNotContain(b.Sim, text);
    }

    [Fact]
    public void SptPdfListsTheSupportHours()
    {
        var b = Made.Value;
        string text = Pdf(b, "sptreport", 6);
        Assert.Contains($"N-{b.Flt} {b.Flt} B 1.5 0.5 0.5 0.5 0.5 FLGT", text);
        // The ACF lesson shows its 4 hours of duration followed by 1.0 prebrief and 1.0 postbrief.
        Assert.Contains($"N-{b.Acf} {b.Acf} C 4.0 1.0 1.0 ACF", text);
        Assert.Contains("Total Events: 5 12 1.5 1.5 1 1", text);
    }
}
