/*
 * Drives the SOI build pages over HTTP and checks the results through the JSON template and build
 * services and through direct SQL. The helpers create the data each test needs: a builder account,
 * an SOI, lessons, and template or build rows. The tests then post the page forms and compare
 * pipe-joined field lists of the returned rows. A build is copied from the SOI's template by
 * NewBuild, so template rows must be added before it is called. SiteAdmin is static and lazy, so
 * every Builder call in the run shares one admin.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace PELVOZA.Tests;

// SOI builds: templates, builds, archive.
public class SoiBuildTests
{
    // The first site admin (made by the DBA, as the README says), who grants the SOI Builds role.
    static readonly Lazy<Site> SiteAdmin = new(() =>
    {
        // The Lazy factory runs once, on the first Value access. The role is set by SQL because no
        // admin exists yet to grant it, and the update comes before the login post, so the login
        // happens with the role already in place.
        var a = Site.Member("Ada");
        Site.Sql($"update MEMBERS set USERROLES=1 where id={a.Id}");
        a.Post("validatelogin.aspx", ("username", a.User), ("password", a.Password));
        return a;
    });

    // A CAT administrator (to make SOIs and lessons) given the SOI Builds role on the Permissions page.
    internal static Site Builder()
    {
        // Each call makes a new administrator, and the shared admin grants it the role by posting
        // its member id as "members3".
        var s = CatLessonTests.Admin();
        Assert.Contains("SOI Build Role Updated", SiteAdmin.Value.Post("admin/addsoibuildrow.aspx", ("members3", s.Id)));
        return s;
    }

    internal static string NewSoi(Site s)
    {
        // The title is made unique so that the select by title below finds this SOI's id.
        string title = Site.Unique("Soi");
        Assert.Contains("SOI Added", s.Post("CAT/addSOI.aspx", ("SOITitle", title), ("SOINote", ""), ("SOIDate", "05/06/2024"), ("SOIStatus", "1"), ("Airframe", "2")));
        return Site.Sql($"select SOIID from SOI where SOITITLE='{title}'");
    }

    /// <summary>
    /// Makes n lessons with unique "Sb" titles and returns what NewLesson gives back, in creation
    /// order; the tests use these values as LESSIDs.
    /// </summary>
    static string[] Lessons(Site s, int n) => Enumerable.Range(0, n).Select(i => CatLessonTests.NewLesson(s, Site.Unique("Sb"))).ToArray();

    // Posts the row form of newsoitable.aspx (type null) or editsoitable.aspx (type "build").
    internal static string AddRow(Site s, string type, string owner, string day, string lessid, params (string, string)[] more)
    {
        // A null type sends the owner as "soiid" to the template form; any other type sends it as
        // "buildid" and adds "?type=build". Example: AddRow(s, null, "7", "1", "9", ("DURATION",
        // "R")) posts soiid=7, DAY=1, LESSID=9, DURATION=R, PREBRIEF=0.5, POSTBRIEF=0.5,
        // MISSIONS=1.
        var f = new List<(string, string)> { (type == null ? "soiid" : "buildid", owner), ("DAY", day), ("LESSID", lessid), ("DURATION", "1.5"),
            ("PREBRIEF", "0.5"), ("POSTBRIEF", "0.5"), ("MISSIONS", "1") };
        // A default whose name appears in more is dropped, so extra fields replace defaults. New
        // names such as PILOT are simply added, and repeated names (two CSOPREREQS) are all
        // posted.
        f.RemoveAll(x => more.Any(m => m.Item1 == x.Item1));
        f.AddRange(more);
        return s.Post("SOITable/newlesson.aspx" + (type == null ? "" : "?type=build"), f.ToArray());
    }

    /// <summary>
    /// Each array element is one row object, and the tests read the rows by position.
    /// </summary>
    static JsonElement[] Template(Site s, string soiid) =>
        JsonDocument.Parse(s.Get("SOITable/gettemplate.asmx/GetTemplate?soiid=" + soiid)).RootElement.EnumerateArray().ToArray();

    static JsonElement[] Build(Site s, string buildid) =>
        JsonDocument.Parse(s.Get("SOITable/getbuilds.asmx/GetBuilds?buildid=" + buildid)).RootElement.EnumerateArray().ToArray();

    /// <summary>
    /// Numbers are read as Int32 and all other values with GetString, so a JSON boolean or a
    /// fractional number here would throw. Example: REVIEW values 1 and 0 give "1|0".
    /// </summary>
    static string Field(JsonElement[] rows, string name) =>
        string.Join("|", rows.Select(r => r.GetProperty(name).ValueKind == JsonValueKind.Number ? r.GetProperty(name).GetInt32().ToString() : r.GetProperty(name).GetString()));

    // The Save Change postback of the row editor's server form.
    static void Reorder(Site s, string page, string rowindex, string newrow)
    {
        // The page is fetched first so its hidden inputs can be posted back with the Save Change
        // fields.
        string html = s.Get(page);
        // Server controls render prefixed names, so the regex captures the whole name attribute
        // that ends in "$" plus the id.
        string Name(string id) => Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        var fields = Site.Hidden(html).Append((Name("rowindex"), rowindex)).Append((Name("newrow"), newrow)).Append((Name("btnSave"), "Save Change")).ToArray();
        s.Post(page, fields);
    }

    internal static string NewBuild(Site s, string soiid)
    {
        // Counting before and after proves that the GET added exactly one build; the highest id
        // for this SOI is then returned as that build.
        string before = Site.Sql($"select count(*) from Builds where soiid={soiid}");
        Assert.Contains("New Build Added", s.Get("SOITable/savebuild.aspx?soiid=" + soiid));
        Assert.Equal((int.Parse(before) + 1).ToString(), Site.Sql($"select count(*) from Builds where soiid={soiid}"));
        return Site.Sql($"select max(id) from Builds where soiid={soiid}");
    }

    [Fact]
    public void TemplateRowsAddEditAndMarkOutOfOrderDaysAndUnmetPrerequisites()
    {
        var s = Builder();
        string soiid = NewSoi(s);
        var l = Lessons(s, 3);
        // With soiid=0 the page lists SOIs and lessons as options; the new SOI and the last lesson
        // must both appear.
        string page = s.Get("SOITable/newsoitable.aspx?soiid=0");
        Assert.Contains("../SOITable/newsoitable.aspx?soiid=0", page);
        Assert.Contains($"<option value={soiid}>", page);
        Assert.Contains("<select id=\"selSOI\"", page);
        Assert.Contains($"<option value={l[2]}>", page);

        string r = AddRow(s, null, soiid, "1", l[0], ("PILOT", "on"), ("Review", "on"));
        Assert.Contains("New Row Added", r);
        Assert.Contains("newsoitable.aspx?soiid=" + soiid, r);
        // l[0] is on an earlier row, so that prerequisite is met; l[2] only comes on a later row.
        AddRow(s, null, soiid, "1", l[1], ("CSO", "on"), ("CSOPREREQS", l[0]), ("CSOPREREQS", l[2]));
        // A DURATION of "R" comes back as "0".
        AddRow(s, null, soiid, "3", l[2], ("DURATION", "R"));

        var rows = Template(s, soiid);
        // Rows keep the order they were added in, and ROW counts from 1.
        Assert.Equal($"{l[0]}|{l[1]}|{l[2]}", Field(rows, "LESSID"));
        Assert.Equal("1|2|3", Field(rows, "ROW"));
        Assert.Equal("True|False|False", Field(rows, "PILOT"));
        // The Review checkbox is stored as 1 or 0, while PILOT comes back as the strings "True"
        // and "False".
        Assert.Equal("1|0|0", Field(rows, "REVIEW"));
        Assert.Equal("0", rows[2].GetProperty("DURATION").GetString());
        // The list keeps the LESSIDs in the order they were posted, joined with commas.
        Assert.Equal($"{l[0]},{l[2]}", rows[1].GetProperty("CSO_PREREQ_LIST").GetString());
        // A met prerequisite is plain; one that comes later, and a day that skips one, are marked.
        string cso = rows[1].GetProperty("CSO_PREREQS").GetString();
        Assert.StartsWith("N-", cso);
        Assert.Contains("<div style='background-color: pink;'>N-", cso);
        // The days go 1, 1, 3, so only the third row skips a day.
        Assert.Equal("1", rows[1].GetProperty("DAYSTRING").GetString());
        Assert.Contains("pink", rows[2].GetProperty("DAYSTRING").GetString());

        // The edit form uses EDIT-prefixed names, and editid takes the row ID read from the JSON.
        r = s.Post("SOITable/editlesson.aspx", ("editsoiid", soiid), ("editid", rows[2].GetProperty("ID").GetInt32().ToString()), ("EDITDAY", "2"),
            ("EDITLESSID", l[2]), ("EDITDURATION", "2"), ("EDITPREBRIEF", "1"), ("EDITPOSTBRIEF", "1"), ("EDITMISSIONS", "3"), ("EDITSMA", "on"),
            ("EDITSMAPREREQS", l[0]), ("EDITReview", "on"));
        Assert.Contains("Row Updated", r);
        rows = Template(s, soiid);
        // With the day now 2, no day is skipped, so the day string is plain.
        Assert.Equal("2", rows[2].GetProperty("DAYSTRING").GetString());
        Assert.Equal("True", rows[2].GetProperty("SMA").GetString());
        Assert.Equal("N-", rows[2].GetProperty("SMA_PREREQS").GetString()[..2]);
        // DURATION and NUM_MISSIONS come back as strings and REVIEW as a number.
        Assert.Equal("2|3|1", string.Join("|", rows[2].GetProperty("DURATION").GetString(), rows[2].GetProperty("NUM_MISSIONS").GetString(), rows[2].GetProperty("REVIEW").GetInt32()));
        Assert.StartsWith("1", s.Get("SOITable/getmediatype.aspx?lessid=" + l[0]));
    }

    [Fact]
    public void TemplateRowsMoveDeleteRenumbersAndTemplateDeletes()
    {
        var s = Builder();
        string soiid = NewSoi(s);
        var l = Lessons(s, 3);
        // All three rows are on day 1, so no day marks are involved.
        foreach (var lessid in l) AddRow(s, null, soiid, "1", lessid);

        // rowindex lists current rows and newrow their new places: row 3 goes to 1, row 1 to 2 and
        // row 2 to 3, giving l[2], l[0], l[1].
        Reorder(s, "SOITable/newsoitable.aspx?soiid=" + soiid, "3,1,2", "1,2,3");
        var rows = Template(s, soiid);
        Assert.Equal($"{l[2]}|{l[0]}|{l[1]}", Field(rows, "LESSID"));
        Assert.Equal("1|2|3", Field(rows, "ROW"));

        // After the move, rows[1] holds l[0]; the rows left are renumbered without a gap.
        string r = s.Get($"SOITable/deletelesson.aspx?selid={rows[1].GetProperty("ID").GetInt32()}&type=template&soiid={soiid}");
        Assert.Contains("Row Deleted", r);
        Assert.Contains("newsoitable.aspx?soiid=" + soiid, r);
        rows = Template(s, soiid);
        Assert.Equal($"{l[2]}|{l[1]}", Field(rows, "LESSID"));
        Assert.Equal("1|2", Field(rows, "ROW"));

        // Deleting the template leaves the service with an empty array.
        Assert.Contains("Template Deleted", s.Get("SOITable/deletetemplate.aspx?soiid=" + soiid));
        Assert.Empty(Template(s, soiid));
    }

    [Fact]
    public void TemplateImportsRowsFromExcelAndStopsAtAnUnknownLesson()
    {
        var s = Builder();
        string soiid = NewSoi(s);
        var l = Lessons(s, 2);
        // The sheet names lessons by LESSNUMBER, and the import maps them back to LESSIDs.
        string n0 = Site.Sql($"select LESSNUMBER from LESSON where LESSID={l[0]}"), n1 = Site.Sql($"select LESSNUMBER from LESSON where LESSID={l[1]}");
        // Row values are placed by position against these column names.
        var header = new[] { "day", "lessid", "duration", "prebrief", "postbrief", "num_missions", "pilot", "pilot_prereqs", "cso", "cso_prereqs",
            "sma", "sma_prereqs", "lm", "lm_prereqs", "review" };
        byte[] Sheet(params object[][] rows) => ImportTests.Workbook(header, rows);
        string Import(byte[] file) => s.PostFile("SOITable/importSOITemplatedata.aspx", new[] { ("importsoiid", soiid) }, "myfile", Site.Unique("soi") + ".xlsx", file);

        // A failing row leaves none of the rows before it.
        string r = Import(Sheet(new object[] { 1, n0 }, new object[] { 2, "NoSuchLesson" + soiid }));
        Assert.Contains("does not exist in database", r);
        Assert.Contains("newsoitable.aspx?soiid=" + soiid, r);
        // An unknown lesson number in lm_prereqs makes the error message name that column.
        Assert.Contains("Check the lm_prereqs column", Import(Sheet(new object[] { 1, n0, 1, 0, 0, 1, true, null, false, null, false, null, false, "Nope" + soiid })));
        // Neither failed import left any rows.
        Assert.Empty(Template(s, soiid));

        // The second row leaves duration blank and fills pilot_prereqs, cso and cso_prereqs.
        r = Import(Sheet(new object[] { 1, n0, 2, 0.5, 0.5, 1, true, null, null, null, null, null, null, null, 1 },
                         new object[] { 2, n1, null, null, null, null, null, n0, true, $"{n0},{n1}" }));
        Assert.Contains("Import Successful", r);
        var rows = Template(s, soiid);
        Assert.Equal($"{l[0]}|{l[1]}", Field(rows, "LESSID"));
        Assert.Equal("1|2", Field(rows, "ROW"));
        Assert.Equal("True|False", Field(rows, "PILOT"));
        Assert.Equal("False|True", Field(rows, "CSO"));
        Assert.Equal("1|0", Field(rows, "REVIEW"));
        Assert.Equal("2|0", Field(rows, "DURATION"));
        // A row with no prerequisites reports "None" as its list.
        Assert.Equal($"None|{l[0]}", Field(rows, "PILOT_PREREQ_LIST"));
        Assert.Equal($"None|{l[0]},{l[1]}", Field(rows, "CSO_PREREQ_LIST"));
    }

    [Fact]
    public void NewBuildCopiesTheTemplateAndIsListedAsActive()
    {
        var s = Builder();
        string soiid = NewSoi(s);
        var l = Lessons(s, 2);
        AddRow(s, null, soiid, "1", l[0], ("PILOT", "on"), ("Review", "on"));
        AddRow(s, null, soiid, "2", l[1], ("LMPREREQS", l[0]));

        string buildid = NewBuild(s, soiid);
        // The expected value holds the two columns of one row, statusid and created_by, joined
        // with "|".
        Assert.Equal($"1|{s.Id}", Site.Sql($"select statusid, created_by from Builds where id={buildid}"));
        var rows = Build(s, buildid);
        Assert.Equal($"{l[0]}|{l[1]}", Field(rows, "LESSID"));
        Assert.Equal("True|False", Field(rows, "PILOT"));
        Assert.Equal("1|0", Field(rows, "REVIEW"));
        Assert.Equal($"None|{l[0]}", Field(rows, "LM_PREREQ_LIST"));

        string title = Site.Sql($"select SOITITLE from SOI where SOIID={soiid}");
        string active = s.Get("SOITable/activesoibuilds.aspx");
        // The listed row has the build id, the SOI title, the creator's name, and today's date in
        // M/d/yyyy form.
        Assert.Contains($"<tr><td>{buildid}</td><td>{title}</td><td>Cat {s.User} ({s.User})</td><td>{DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture)}", active);
        Assert.Contains($"<td style='display: none'>{buildid}</td>", active);
    }

    [Fact]
    public void BuildsArchiveAndUnarchive()
    {
        var s = Builder();
        var other = Site.Member();
        // Only the role holder's home page links to the active builds.
        Assert.DoesNotContain("activesoibuilds.aspx", other.Get("home/Home.aspx"));
        Assert.Contains("../SOITable/activesoibuilds.aspx", s.Get("home/Home.aspx"));
        string soiid = NewSoi(s);
        AddRow(s, null, soiid, "1", Lessons(s, 1)[0]);
        string buildid = NewBuild(s, soiid);
        string row = $"<tr><td>{buildid}</td>";

        // Archive posts the token that the active list holds; a plain link, as from another site, changes nothing.
        Assert.Contains("Access Denied", s.Get("SOITable/archivesoi.aspx?buildid=" + buildid));
        Assert.Contains(row, s.Get("SOITable/activesoibuilds.aspx"));
        // The token is taken from the postbuild call that the active list renders for archiving.
        string token = Regex.Match(s.Get("SOITable/activesoibuilds.aspx"), @"postbuild\('archivesoi\.aspx\?buildid=', '(\w+)'\)").Groups[1].Value;
        string r = s.Post("SOITable/archivesoi.aspx?buildid=" + buildid, ("token", token));
        Assert.Contains("Build Archived", r);
        Assert.Contains("archivedsoibuilds.aspx", r);
        Assert.Contains(row, s.Get("SOITable/archivedsoibuilds.aspx"));
        Assert.DoesNotContain(row, s.Get("SOITable/activesoibuilds.aspx"));

        // Un-archive is requested here by GET, with no token.
        r = s.Get("SOITable/unarchivesoi.aspx?buildid=" + buildid);
        Assert.Contains("Build Un-Archived", r);
        Assert.Contains(row, s.Get("SOITable/activesoibuilds.aspx"));
        Assert.DoesNotContain(row, s.Get("SOITable/archivedsoibuilds.aspx"));
        // A new Site is signed out.
        Assert.Contains("Session Timeout", new Site().Get("SOITable/activesoibuilds.aspx"));

        // A signed-out request changes nothing.
        Assert.Contains("Session Timeout", new Site().Get("SOITable/archivesoi.aspx?buildid=" + buildid));
        Assert.Contains(row, s.Get("SOITable/activesoibuilds.aspx"));
    }

    [Fact]
    public void BuildRowsAddEditMoveAndDeleteLeavingTheTemplate()
    {
        var s = Builder();
        string soiid = NewSoi(s);
        var l = Lessons(s, 3);
        AddRow(s, null, soiid, "1", l[0]);
        AddRow(s, null, soiid, "1", l[1]);
        string buildid = NewBuild(s, soiid);
        string title = Site.Sql($"select SOITITLE from SOI where SOIID={soiid}");
        // The build editor shows the title of the SOI the build came from.
        Assert.Contains(title, s.Get("SOITable/editsoitable.aspx?buildid=" + buildid));

        // The build row names l[0] as its pilot prerequisite.
        string r = AddRow(s, "build", buildid, "2", l[2], ("PILOTPREREQS", l[0]), ("Review", "on"));
        Assert.Contains("New Row Added", r);
        Assert.Contains("editsoitable.aspx?buildid=" + buildid, r);
        var rows = Build(s, buildid);
        Assert.Equal($"{l[0]}|{l[1]}|{l[2]}", Field(rows, "LESSID"));
        Assert.Equal("0|0|1", Field(rows, "REVIEW"));

        // Build edits use ?type=build and editbuildid. This edit moves l[1]'s row to day 2 and
        // turns CSO on.
        r = s.Post("SOITable/editlesson.aspx?type=build", ("editbuildid", buildid), ("editid", rows[1].GetProperty("ID").GetInt32().ToString()),
            ("EDITDAY", "2"), ("EDITLESSID", l[1]), ("EDITDURATION", "4"), ("EDITPREBRIEF", "0"), ("EDITPOSTBRIEF", "0"), ("EDITMISSIONS", "0"), ("EDITCSO", "on"));
        Assert.Contains("Row Updated", r);
        Assert.Contains("editsoitable.aspx?buildid=" + buildid, r);

        // Swapping rows 2 and 3 puts l[1] last, and its edited values move with it.
        Reorder(s, "SOITable/editsoitable.aspx?buildid=" + buildid, "2,3", "3,2");
        rows = Build(s, buildid);
        Assert.Equal($"{l[0]}|{l[2]}|{l[1]}", Field(rows, "LESSID"));
        Assert.Equal("4|True", rows[2].GetProperty("DURATION").GetString() + "|" + rows[2].GetProperty("CSO").GetString());

        // This deletes l[0]'s row, the one that l[2]'s pilot prerequisite names.
        r = s.Get($"SOITable/deletelesson.aspx?selid={rows[0].GetProperty("ID").GetInt32()}&type=build&buildid={buildid}");
        Assert.Contains("Row Deleted", r);
        rows = Build(s, buildid);
        Assert.Equal($"{l[2]}|{l[1]}", Field(rows, "LESSID"));
        Assert.Equal("1|2", Field(rows, "ROW"));
        // The prerequisite is now missing from the earlier rows, so it shows marked.
        Assert.Contains("pink", rows[0].GetProperty("PILOT_PREREQS").GetString());
        // Build edits leave the template's rows as they were.
        Assert.Equal($"{l[0]}|{l[1]}", Field(Template(s, soiid), "LESSID"));
    }

    [Fact]
    public void BuildSavedAsTemplateReplacesTheTemplate()
    {
        var s = Builder();
        string soiid = NewSoi(s);
        var l = Lessons(s, 3);
        AddRow(s, null, soiid, "1", l[0]);
        AddRow(s, null, soiid, "1", l[1]);
        string buildid = NewBuild(s, soiid);
        AddRow(s, "build", buildid, "2", l[2], ("SMA", "on"), ("Review", "on"));
        // Deleting the first build row (l[0]) leaves l[1] and the added l[2].
        s.Get($"SOITable/deletelesson.aspx?selid={Build(s, buildid)[0].GetProperty("ID").GetInt32()}&type=build&buildid={buildid}");

        // The raw client is used so the final URI after the redirect can be checked.
        var page = s.Http.GetAsync("SOITable/savebuildastemplate.aspx?buildid=" + buildid).Result;
        Assert.EndsWith("SOITable/newsoitable.aspx?soiid=" + soiid, page.RequestMessage.RequestUri.ToString());
        var rows = Template(s, soiid);
        // The template now matches the build, renumbered from 1.
        Assert.Equal($"{l[1]}|{l[2]}", Field(rows, "LESSID"));
        Assert.Equal("1|2", Field(rows, "ROW"));
        Assert.Equal("False|True", Field(rows, "SMA"));
        Assert.Equal("0|1", Field(rows, "REVIEW"));
    }
}
