/*
 * Exercises the CAT pages: lessons with their objectives, questions, publications and categories,
 * SOIs and the lessons linked to them, CTS records and their MIs, and the limits CAT roles put on
 * changes. Admin seeds the first CAT administrator by SQL, and WithRole then grants other roles
 * through the Role Editor using that administrator's session. NewLesson, NewSoi and NewCts create
 * records through forms and return their keys, read by SQL or from picker options via Option. Row
 * and HiddenCell pull keys out of list rows. LessonJson reads the lesson service, whose values
 * come back as display strings.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace PELVOZA.Tests;

// CAT lessons, objectives, questions, SOIs, CTS and MIs.
public class CatLessonTests
{
    // The first CAT administrator: no page can grant catroles 1 before one exists.
    public static Site Admin()
    {
        var s = Site.Member("Cat");
        Site.Sql($"update MEMBERS set catroles=1, catrole_status=1 where id={s.Id}");
        return s;
    }

    // A member given a CAT role through the Role Editor.
    public static Site WithRole(Site admin, string role)
    {
        var s = Site.Member("Role" + role);
        // The Role Editor takes the member's key and the role number, both as strings.
        Assert.Contains("CAT Member Added", admin.Post("CAT/addcatmember.aspx", ("members", s.Id), ("catroles", role)));
        return s;
    }

    // Adds a lesson through the lesson list's form (fields given replace the defaults) and gives back its LESSID.
    public static string NewLesson(Site s, string title, params (string, string)[] more)
    {
        // Every lesson field gets a default. LESSNUMBER is "N-" plus the title, which later pages
        // search for.
        var fields = new List<(string, string)> { ("LESSNUMBER", "N-" + title), ("LESSTITLE", title), ("REV", "1"), ("REVDATE", "01/02/2024"),
            ("MEDIATYPE", "1"), ("SUBTYPE", ""), ("FEADATE", "2024-03-04"), ("STATUS", "1"), ("CLASSIFICATION", "1"), ("ICWL", ""),
            ("LESSNOTE", ""), ("MESL", ""), ("MP", "2"), ("PRIMARYINSTRUCTOR", ""), ("ALTERNATEINSTRUCTOR", "") };
        // Fields passed in more replace any default of the same name, and new names such as the
        // FORM checkboxes are simply added. For example, ("LESSNOTE", "old note") removes the
        // empty LESSNOTE and appends the new one.
        fields.RemoveAll(f => more.Any(m => m.Item1 == f.Item1));
        fields.AddRange(more);
        Assert.Contains("New Lesson Added", s.Post("CAT/NewLesson.aspx", fields.ToArray()));
        // The key is read back by title, so each title must be unique for the query to yield one
        // value.
        return Site.Sql($"select LESSID from LESSON where LESSTITLE='{title}'");
    }

    static string NewSoi(Site s, string title)
    {
        // Success is a redirect naming EditSOI.aspx, and the new key is then read from the SOI
        // picker.
        Assert.Contains("EditSOI.aspx", s.Post("CAT/addSOI.aspx", ("SOITitle", title), ("SOINote", "note"), ("SOIDate", "2024-05-06"), ("SOIStatus", "1"), ("Airframe", "2")));
        return Option(s.Get("CAT/SOI.aspx?id=0"), title);
    }

    static string NewCts(Site s, string name)
    {
        // Success is a redirect naming EditCTS.aspx, and the key comes from the CTS picker.
        Assert.Contains("EditCTS.aspx", s.Post("CAT/addCTS.aspx", ("Desc", name), ("RelDate", "2024-05-06")));
        return Option(s.Get("CAT/CTS.aspx?id=0"), name);
    }

    // The value of the option whose text matches (the pickers' keys).
    static string Option(string html, string text) => Regex.Match(html, $"<option value='?(\\d+)'?>{text}</option>").Groups[1].Value;
    /// <summary>
    /// Objective options read "&lt;number&gt; | RPL: &lt;number&gt; | &lt;description&gt;". The
    /// pipes are escaped because this text becomes part of Option's regex.
    /// </summary>
    static string Objective(string html, string desc) => Option(html, $"\\d+ \\| RPL: \\d+ \\| {desc}");

    // The hidden cells of the rows that hold the text.
    static string Row(string html, string text) => Regex.Match(html, $"<tr>(?:(?!</tr>).)*{text}(?:(?!</tr>).)*</tr>").Value;
    /// <summary>
    /// n chooses which hidden cell of the row to read, starting at 0. Some rows keep their key in a
    /// later cell, as the callers' n of 1 or 2 show. Asking past the last cell throws.
    /// </summary>
    static string HiddenCell(string row, int n = 0) => Regex.Matches(row, "<td style='display: none'>([^<]*)</td>")[n].Groups[1].Value;

    /// <summary>
    /// FirstOrDefault gives a default JsonElement when no lesson has the title, so callers test for
    /// ValueKind Undefined to show absence.
    /// </summary>
    static JsonElement LessonJson(Site s, string title) =>
        JsonDocument.Parse(s.Get("CAT/getlessons.asmx/GetLessons")).RootElement.EnumerateArray().FirstOrDefault(l => l.GetProperty("LESSTITLE").GetString() == title);

    // A new key is the newest row's key + 1, and 1 on an empty table (0 means "nothing chosen");
    // the new lesson, objective, SOI and CTS open in their pages.
    [Fact]
    public void NewKeysStartAtOneAndOpen()
    {
        var s = Admin();
        string t = Site.Unique("First");
        // Counts the table before adding. Only an empty table lets the new key be pinned to 1;
        // otherwise the key is only checked not to be 0.
        void NewKey(string table, string key, string where, Action add)
        {
            bool empty = Site.Sql($"select count(*) from {table}") == "0";
            add();
            string k = Site.Sql($"select {key} from {table} where {where}");
            Assert.NotEqual("0", k);
            if (empty) Assert.Equal("1", k);
        }
        string lessid = null, soiid = null, ctsid = null;
        // The lambdas assign the keys so that the steps after each NewKey call can open the new
        // record.
        NewKey("LESSON", "LESSID", $"LESSTITLE='{t}'", () => lessid = NewLesson(s, t));
        // The lesson page heading joins number and title with " | ".
        Assert.Contains($"N-{t} | {t}</h2>", s.Get($"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0"));
        NewKey("OBJECTIVES", "OBJID", $"OBJDESC='{t}'", () => s.Post("CAT/addOBJ.aspx", ("Desc", t), ("RPL", ""), ("lessid", lessid)));
        string objid = Objective(s.Get($"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0"), t);
        // The objective's MI page opens and shows its description.
        Assert.Contains(t, s.Get($"CAT/viewMItoObj.aspx?lessid={lessid}&objid={objid}&SOIID=0"));
        NewKey("SOI", "SOIID", $"SOITITLE='{t}'", () => soiid = NewSoi(s, t));
        Assert.Contains($"<td>{soiid}</td><td>{t}</td>", s.Get($"CAT/SOI.aspx?id={soiid}"));
        NewKey("CTS", "CTSID", $"CTSAIRFRAMEIku='{t}'", () => ctsid = NewCts(s, t));
        Assert.Contains($"<td>{ctsid}</td><td>{t}</td>", s.Get($"CAT/CTS.aspx?id={ctsid}"));
    }

    [Fact]
    public void LessonListAddEditDelete()
    {
        var s = Admin();
        // The edit list's media picker offers PERFORMANCE as value 4, which the update below
        // posts.
        Assert.Contains("<option value='4'>PERFORMANCE</option>", s.Get("CAT/EditLessons.aspx"));
        string t = Site.Unique("List");
        // Checked boxes post as "on", and unchecked ones are simply not sent.
        NewLesson(s, t, ("FORMHC130J", "on"), ("FORMFTRUCKER", "on"));
        var l = LessonJson(s, t);
        // A checked airframe reads "True" and an unchecked one reads empty.
        Assert.Equal(("True", "True", ""), (l.GetProperty("HC130J").GetString(), l.GetProperty("FTRUCKER").GetString(), l.GetProperty("CV22").GetString()));
        // Codes come back decoded: REV 1 as Basic and MP 2 as B. Dates come back as MM/dd/yyyy
        // whichever format was posted.
        Assert.Equal(("Basic", "01/02/2024", "03/04/2024", "B"), (l.GetProperty("REV").GetString(), l.GetProperty("REVDATE").GetString(), l.GetProperty("FEADATE").GetString(), l.GetProperty("MP").GetString()));
        string id = l.GetProperty("Id").GetInt32().ToString();

        // Only FORMCV22 is sent, so the earlier boxes must come back cleared.
        Assert.Contains("'../CAT/EditLessons.aspx'", s.Post("CAT/UpdateLesson.aspx", ("lessonid", id), ("LESSNUMBER", "N2"), ("LESSTITLE", t + "b"), ("REV", "2"), ("REVDATE", ""),
            ("MEDIATYPE", "4"), ("SUBTYPE", ""), ("FEADATE", "2025-01-31"), ("STATUS", "1"), ("CLASSIFICATION", "2"), ("ICWL", "3"), ("LESSNOTE", "note"), ("MESL", "mesl"),
            ("MP", "3"), ("PRIMARYINSTRUCTOR", ""), ("ALTERNATEINSTRUCTOR", ""), ("FORMCV22", "on")));
        l = LessonJson(s, t + "b");
        // REV 2 reads A, MEDIATYPE 4 reads PERFORMANCE and CLASSIFICATION 2 reads CUI, while an
        // empty REVDATE stays empty.
        Assert.Equal(("A", "", "PERFORMANCE", "01/31/2025", "CUI", "3", "note"), (l.GetProperty("REV").GetString(), l.GetProperty("REVDATE").GetString(), l.GetProperty("MEDIA").GetString(),
            l.GetProperty("FEADATE").GetString(), l.GetProperty("LESS_CLASSIFICATION").GetString(), l.GetProperty("ICWL").GetString(), l.GetProperty("LESSNOTE").GetString()));
        Assert.Equal(("", "True", ""), (l.GetProperty("HC130J").GetString(), l.GetProperty("CV22").GetString(), l.GetProperty("FTRUCKER").GetString()));

        // deleteLesson redirects to the edit list, and the lesson then drops out of the JSON.
        Assert.Contains("'../CAT/EditLessons.aspx'", s.Get($"CAT/deleteLesson.aspx?selid={id}"));
        Assert.Equal(JsonValueKind.Undefined, LessonJson(s, t + "b").ValueKind);
    }

    // Each role changes only the fields the code lets it; role 6 and members without a role are turned away.
    [Fact]
    public void LessonPageByRole()
    {
        var admin = Admin();
        var editor = WithRole(admin, "2");
        var instructor = WithRole(admin, "4");
        string t = Site.Unique("Role");
        string lessid = NewLesson(admin, t, ("LESSNOTE", "old note"), ("FORMUH1N", "on"));
        string page = $"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0";

        string html = editor.Get(page);
        // A role 2 editor gets no delete button on the lesson page.
        Assert.DoesNotContain("onclick='deleteless()'", html);
        // The lesson key is read from the page's own hidden form field.
        string id = Regex.Match(html, "name='lessonid' id='lessonid' value='(\\d+)'").Groups[1].Value;
        var form = new[] { ("lessonid", id), ("LESSNUMBER", "X"), ("LESSTITLE", "changed"), ("REV", "1"), ("REVDATE", ""), ("MEDIATYPE", "1"), ("SUBTYPE", ""), ("FEADATE", ""),
            ("STATUS", "1"), ("CLASSIFICATION", "2"), ("ICWL", ""), ("LESSNOTE", "new note"), ("MESL", ""), ("MP", "2"), ("PRIMARYINSTRUCTOR", instructor.Id), ("ALTERNATEINSTRUCTOR", ""), ("FORMHH60", "on") };
        // Role 2 is redirected back to the same lesson page. The checks that follow show which of
        // its fields were stored.
        Assert.Contains($"Lesson.aspx?id={lessid}&objid=0&questionid=0", editor.Post("CAT/UpdateLesson.aspx?id=lesson", form));
        html = admin.Get(page);
        // The lesson number is unchanged, so the editor's "X" was not taken.
        Assert.Contains($"value='N-{t}'", html);
        // Note, airframe boxes and classification did change: HH60 is now checked and UH1N, not
        // sent, is cleared.
        Assert.Contains(">new note</textarea>", html);
        Assert.Contains("name='FORMHH60' checked", html);
        Assert.Contains("name='FORMUH1N'><label", html);
        Assert.Contains("<option value='2' selected='selected'>CUI", html);
        // The editor could not set the primary instructor.
        Assert.DoesNotContain($"<option value='{instructor.Id}' selected='selected'>", html);

        // Role 4 posts the same form.
        instructor.Post("CAT/UpdateLesson.aspx?id=lesson", form);
        html = admin.Get(page);
        // After role 4's post, the instructor is selected, shown with the user name in
        // parentheses.
        Assert.Matches($"<option value='{instructor.Id}' selected='selected'>[^<]*\\({instructor.User}\\)", html);
        // The lesson number still keeps its original value after role 4's post.
        Assert.Contains($"value='N-{t}'", html);

        var viewer = WithRole(admin, "6");
        // Role 6 and a member with no CAT role both get the Sorry alert on the lesson page.
        Assert.Contains("alert('Sorry')", viewer.Get(page));
        // An update from role 6 is sent to Default.aspx, and its delete attempt is refused.
        Assert.Contains("Default.aspx", viewer.Post("CAT/UpdateLesson.aspx?id=lesson", form));
        Assert.Contains("alert('Access Denied!')", viewer.Get($"CAT/delLesson.aspx?selid={lessid}"));
        Assert.Contains($"value='N-{t}'", admin.Get(page));
        Assert.Contains("alert('Sorry')", Site.Member().Get(page));

        // html is still the administrator's page from before the viewer steps, and only that page
        // carries the delete button.
        Assert.Contains("onclick='deleteless()'", html);
        // Deleting redirects to the lesson page with no lesson chosen, where the title no longer
        // appears.
        Assert.Contains("Lesson.aspx?id=0&objid=0&questionid=0", admin.Get($"CAT/delLesson.aspx?selid={lessid}"));
        Assert.DoesNotContain(t, admin.Get("CAT/Lesson.aspx?id=0&objid=0&questionid=0"));
    }

    [Fact]
    public void ObjectivesAddEditDelete()
    {
        var s = Admin();
        string t = Site.Unique("Obj"), lessid = NewLesson(s, t);
        // Adding redirects to the lesson's objective list.
        Assert.Contains($"EditObjectives.aspx?id={lessid}'", s.Post("CAT/addOBJ.aspx", ("Desc", t), ("RPL", ""), ("lessid", lessid)));
        string row = Row(s.Get($"CAT/EditObjectives.aspx?id={lessid}"), t);
        // An objective added with an empty RPL is listed with 5.
        Assert.Contains($"<td>{t}</td><td>5</td>", row);
        // An objective's key is the second hidden cell of its row.
        string id = HiddenCell(row, 1);
        s.Post("CAT/editOBJrow.aspx", ("editid", id), ("EditRPL", "2"), ("EditDesc", t + "b"), ("editlessid", lessid));
        Assert.Contains($"<td>{t}b</td><td>2</td>", s.Get($"CAT/EditObjectives.aspx?id={lessid}"));
        // Deleting needs the lesson key too, so the redirect can return to that lesson's list.
        Assert.Contains($"EditObjectives.aspx?id={lessid}'", s.Get($"CAT/deleteOBJ.aspx?selid={id}&lessid={lessid}"));
        Assert.DoesNotContain($"<td>{t}b</td>", s.Get($"CAT/EditObjectives.aspx?id={lessid}"));
    }

    [Fact]
    public void QuestionsAddEditDelete()
    {
        var s = Admin();
        string t = Site.Unique("Q"), lessid = NewLesson(s, t);
        s.Post("CAT/addOBJ.aspx", ("Desc", t), ("RPL", "1"), ("lessid", lessid));
        string objid = Objective(s.Get($"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0"), t);
        // tabid=2 selects the questions tab, and the redirects below point back to this same page.
        string page = $"CAT/Lesson.aspx?id={lessid}&objid={objid}&questionid=1&tabid=2";
        // Substring(4) drops "CAT/", because the redirect is relative to the CAT folder.
        Assert.Contains($"'../CAT/{page.Substring(4)}'", s.Post("CAT/addQuestion.aspx", ("QNumber", "2"), ("Desc", t + " two"), ("objid", objid), ("qlessid", lessid)));
        s.Post("CAT/addQuestion.aspx", ("QNumber", ""), ("Desc", t + " none"), ("objid", objid), ("qlessid", lessid));
        string html = s.Get(page);
        // The unnumbered question is listed before the numbered one.
        Assert.True(html.IndexOf(t + " none") < html.IndexOf(t + " two"));
        // A question's key is the first hidden cell of its row.
        string id = HiddenCell(Row(html, t + " two"));
        // The edit sends an empty number, yet the next check shows the row still listed with 2.
        Assert.Contains(page.Substring(4), s.Post("CAT/editQuestion.aspx", ("editrowid", id), ("EditQNumber", ""), ("EditDesc", t + " edited"), ("editobjid", objid), ("editlessid", lessid)));
        Assert.Contains("<td>2</td><td><textarea rows='10' cols='130' style='resize: none;' readonly>" + t + " edited", s.Get(page));
        Assert.Contains(page.Substring(4), s.Get($"CAT/deletequestion.aspx?selid={id}&objid={objid}&lessid={lessid}"));
        Assert.DoesNotContain(t + " edited", s.Get(page));
    }

    [Fact]
    public void PublicationsAndCategoriesOfALesson()
    {
        var s = Admin();
        string t = Site.Unique("Pub"), lessid = NewLesson(s, t);
        // These add to the shared publication and category lists, not yet to the lesson.
        s.Post("CAT/addPUB.aspx", ("PUBNUMBER", t), ("PUBNAME", "Manual"), ("PUBDATE", "2024-02-03"), ("PUBREV", "2"));
        s.Post("CAT/addCAT.aspx", ("TOPIC", t));
        string page = $"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0", html = s.Get(page);
        // Publication options read "<number> | <name>", and category options read the topic alone.
        string pub = Option(html, $"{t} \\| Manual"), topic = Option(html, t);
        // Linking answers with a redirect to tab 4 for publications and tab 5 for categories. An
        // objid of 0 means no objective is chosen.
        Assert.Contains("tabid=4'", s.Post("CAT/addPublication.aspx", ("PUBID", pub), ("objid3", "0"), ("lessid3", lessid)));
        Assert.Contains("tabid=5'", s.Post("CAT/addCategory.aspx", ("TOPIC", topic), ("objid4", "0"), ("lessid4", lessid)));
        html = s.Get(page);
        // PUBREV 2 shows as A, and the date posted as yyyy-MM-dd shows as MM/dd/yyyy.
        Assert.Contains($"<tr><td>{t}</td><td>Manual</td><td>02/03/2024</td><td>A</td><td style='display: none'>{pub}</td></tr>", html);
        Assert.Contains($"<tr><td>{t}</td><td style='display: none'>{topic}</td></tr>", html);
        // Once linked, the publication drops out of the lesson's picker.
        Assert.Equal("", Option(html, $"{t} \\| Manual"));
        // Role 4 may not unlink a publication.
        Assert.Contains("alert('Access Denied!')", WithRole(s, "4").Get($"CAT/removepub.aspx?selid={pub}&objid=0&lessid={lessid}"));
        Assert.Contains("tabid=4'", s.Get($"CAT/removepub.aspx?selid={pub}&objid=0&lessid={lessid}"));
        Assert.Contains("tabid=5'", s.Get($"CAT/removecat.aspx?selid={topic}&objid=0&lessid={lessid}"));
        html = s.Get(page);
        Assert.DoesNotContain($"<td>{t}</td>", html);
        // Unlinking puts the publication back in the picker.
        Assert.NotEqual("", Option(html, $"{t} \\| Manual"));
    }

    // The lesson page shows the lesson's SOIs, reviews and feedback.
    [Fact]
    public void LessonPageShowsSoisReviewsFeedback()
    {
        var s = Admin();
        var instructor = WithRole(s, "4");
        string t = Site.Unique("Show"), lessid = NewLesson(s, t), soiid = NewSoi(s, t);
        // Links the SOI to the lesson, so the lesson page lists it.
        s.Post("CAT/addLesson.aspx", ("soiid", soiid), ("LESSID", lessid));
        s.Post("CAT/addReview.aspx", ("lessid", lessid), ("review_date", "2024-06-07"), ("instructorid", instructor.Id), ("comments", t + " reviewed"));
        s.Post("CAT/AddFeedback.aspx", ("lessid", lessid), ("feedback_date", "2024-06-08"), ("feedback_type", "2"), ("comments", t + " feedback"));
        string html = s.Get($"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0");
        Assert.Contains($"<tr><td>{soiid}</td><td>{t}</td><td>05/06/2024</td>", html);
        // The review shows the instructor with the user name in parentheses.
        Assert.Matches($"<tr><td>06/07/2024</td><td>[^<]*\\({instructor.User}\\)</td><td>{t} reviewed</td></tr>", html);
        // feedback_type 2 is shown as Instructor.
        Assert.Contains($"<tr><td>06/08/2024</td><td>Instructor</td><td>{t} feedback</td></tr>", html);
    }

    [Fact]
    public void SoiLessonsAddRemove()
    {
        var s = Admin();
        string t = Site.Unique("SoiL"), lessid = NewLesson(s, t), soiid = NewSoi(s, t);
        string html = s.Get($"CAT/SOI.aspx?id={soiid}");
        Assert.Contains("addLesson()", html);
        // The SOI page offers the lesson as "number | title", with its LESSID as the option value.
        Assert.Equal(lessid, Option(html, $"N-{t} \\| {t}"));
        Assert.Contains($"SOI.aspx?id={soiid}'", s.Post("CAT/addLesson.aspx", ("soiid", soiid), ("LESSID", lessid)));
        string row = Row(s.Get($"CAT/SOI.aspx?id={soiid}"), $"N-{t}");
        // The linked row shows REV 1 as Basic and STATUS 1 as Active.
        Assert.Contains($"<td>N-{t}</td><td>{t}</td><td>Basic</td><td>01/02/2024</td><td>Active</td>", row);
        // The link is removed by the row's first hidden cell, together with the SOI key for the
        // redirect.
        Assert.Contains($"SOI.aspx?id={soiid}'", s.Get($"CAT/removelesson.aspx?selid={HiddenCell(row)}&soiid={soiid}"));
        Assert.DoesNotContain($"<td>N-{t}</td>", s.Get($"CAT/SOI.aspx?id={soiid}"));
    }

    // Deleting an SOI also drops its lesson and MI links.
    [Fact]
    public void SoiListAddEditDelete()
    {
        var s = Admin();
        string t = Site.Unique("SoiE"), soiid = NewSoi(s, t), lessid = NewLesson(s, t);
        string row = Row(s.Get("CAT/EditSOI.aspx"), t);
        // SOIStatus 1 reads Active and Airframe 2 reads HC130J.
        Assert.Contains($"<td>{soiid}</td><td>{t}</td><td>05/06/2024</td><td>Active</td><td>HC130J</td><td>note</td>", row);
        // An SOI row keeps its key in its third hidden cell.
        string id = HiddenCell(row, 2);
        // A signed-out add is refused, and SQL confirms that no SOI was stored.
        Assert.Contains("alert('Access Denied!')", new Site().Post("CAT/addSOI.aspx", ("SOITitle", t + "x"), ("SOINote", "note"), ("SOIDate", "2024-05-06"), ("SOIStatus", "1"), ("Airframe", "2")));
        Assert.Equal("0", Site.Sql($"select count(*) from SOI where SOITITLE='{t}x'"));
        Assert.Contains("EditSOI.aspx'", s.Post("CAT/editSOIrow.aspx", ("editid", id), ("EditSOITitle", t + "b"), ("EditSOIDate", "12/31/2025"), ("EditSOINote", "n2"), ("EditSOIStatus", "2"), ("EditAirframe", "7")));
        // After the edit, status 2 reads Hidden and airframe 7 reads Ft Rucker.
        Assert.Contains($"<td>{soiid}</td><td>{t}b</td><td>12/31/2025</td><td>Hidden</td><td>Ft Rucker</td><td>n2</td>", s.Get("CAT/EditSOI.aspx"));
        s.Post("CAT/addLesson.aspx", ("soiid", soiid), ("LESSID", lessid));
        Assert.Contains("EditSOI.aspx'", s.Get($"CAT/deleteSOI.aspx?selid={id}"));
        Assert.DoesNotContain(t + "b", s.Get("CAT/EditSOI.aspx"));
        // Once the SOI is deleted, the linked lesson's page no longer lists it.
        Assert.DoesNotContain($"<td>{soiid}</td><td>{t}b</td>", s.Get($"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0"));
    }

    // An SOI's MIs come from a CTS; an objective's MIs from the SOIs of its lesson.
    [Fact]
    public void SoiMIsAndObjectiveMIs()
    {
        var s = Admin();
        string t = Site.Unique("Mi"), ctsid = NewCts(s, t), soiid = NewSoi(s, t), lessid = NewLesson(s, t);
        s.Post("CAT/addMI.aspx", ("CTSID", ctsid), ("Desc", t + " one"));
        s.Post("CAT/addMI.aspx", ("CTSID", ctsid), ("Desc", t + " two"));
        // The CTS picker on the SOI's MI page offers the CTS by its description.
        Assert.Equal(ctsid, Option(s.Get($"CAT/viewMI.aspx?id={soiid}&CTSID=0"), t));
        string view = $"CAT/viewMI.aspx?id={soiid}&CTSID={ctsid}";
        // An MI not yet on the SOI shows an empty third cell.
        string miid = Regex.Match(s.Get(view), $"<tr><td>(\\d+)</td><td>{t} one</td><td></td>").Groups[1].Value;
        // addMItoSOI works by GET and redirects back to the same view.
        Assert.Contains(view.Substring(4) + "'", s.Get($"CAT/addMItoSOI.aspx?id={miid}&SOIID={soiid}&CTSID={ctsid}"));
        // Once added, the row shows Yes and a number.
        Assert.Matches($"<tr><td>{miid}</td><td>{t} one</td><td><div id='doesapply'>Yes</div></td><td>\\d+</td>", s.Get(view));

        s.Post("CAT/addLesson.aspx", ("soiid", soiid), ("LESSID", lessid));
        s.Post("CAT/addOBJ.aspx", ("Desc", t), ("RPL", ""), ("lessid", lessid));
        string objid = Objective(s.Get($"CAT/Lesson.aspx?id={lessid}&objid=0&questionid=0"), t);
        string obj = $"CAT/viewMItoObj.aspx?lessid={lessid}&objid={objid}&SOIID={soiid}";
        // The objective's MI page offers the SOI that is linked to its lesson.
        Assert.Equal(soiid, Option(s.Get(obj), t));
        // Before the MI is added to the objective, both trailing cells are empty.
        Assert.Contains($"<tr><td>{miid}</td><td>{t} one</td><td></td><td></td>", s.Get(obj));
        Assert.Contains("MI(s) added to Objective", s.Get($"CAT/addMItoObj.aspx?id={miid}&lessid={lessid}&SOIID={soiid}&OBJID={objid}"));
        Assert.Matches($"<tr><td>{miid}</td><td>{t} one</td><td><div id='doesapply'>Yes</div></td><td>\\d+</td>", s.Get(obj));
        Assert.Contains("MI(s) removed from Objective", s.Get($"CAT/removeMIfromObj.aspx?id={miid}&lessid={lessid}&SOIID={soiid}&OBJID={objid}"));
        Assert.Contains($"<tr><td>{miid}</td><td>{t} one</td><td></td><td></td>", s.Get(obj));

        // Removing the MI from the SOI brings its row back to the empty state.
        Assert.Contains(view.Substring(4) + "'", s.Get($"CAT/removeMIfromSOI.aspx?id={miid}&SOIID={soiid}&CTSID={ctsid}"));
        Assert.Contains($"<tr><td>{miid}</td><td>{t} one</td><td></td>", s.Get(view));
    }

    [Fact]
    public void CtsMIsAddEditDeleteImport()
    {
        var s = Admin();
        string t = Site.Unique("Cts"), ctsid = NewCts(s, t), page = $"CAT/CTS.aspx?id={ctsid}";
        Assert.Contains("importdata()", s.Get(page));
        Assert.Contains(page.Substring(4) + "'", s.Post("CAT/addMI.aspx", ("CTSID", ctsid), ("Desc", t + " mi")));
        string row = Row(s.Get(page), t + " mi"), id = HiddenCell(row);
        // EditMIID changes the number shown to 777. The hidden key is what the delete below still
        // uses.
        Assert.Contains(page.Substring(4) + "'", s.Post("CAT/editMIrow.aspx", ("editid", id), ("EditMIID", "777"), ("EditDesc", t + " edited")));
        Assert.Contains($"<tr><td>777</td><td>{t} edited</td>", s.Get(page));
        Assert.Contains(page.Substring(4) + "'", s.Get($"CAT/deleteitem.aspx?selid={id}&ctsid={ctsid}"));
        Assert.DoesNotContain(t + " edited", s.Get(page));

        // Builds a workbook with an Id and MIDESC header row and two data rows.
        var book = ImportTests.Workbook(new[] { "Id", "MIDESC" }, new object[] { 1, t + " a" }, new object[] { 2, t + " b" });
        Assert.Contains("Import Successful", s.PostFile("CAT/importMIdata.aspx", new[] { ("ctsid", ctsid) }, "myfile", "mis.xlsx", book));
        // Both imported MIs are found on the CTS page, and their numbers are one apart.
        var ids = Regex.Matches(s.Get(page), $"<tr><td>(\\d+)</td><td>{t} [ab]</td>").Select(m => int.Parse(m.Groups[1].Value)).ToList();
        Assert.Equal(2, ids.Count);
        Assert.Equal(ids[0] + 1, ids[1]);
    }

    [Fact]
    public void CtsListAddEditDelete()
    {
        var s = Admin();
        string t = Site.Unique("CtsL"), ctsid = NewCts(s, t);
        string row = Row(s.Get("CAT/EditCTS.aspx"), t);
        // The CTS row shows the release date as MM/dd/yyyy.
        Assert.Contains($"<td>{ctsid}</td><td>{t}</td><td>05/06/2024</td>", row);
        // A CTS row keeps its key in the first hidden cell.
        string id = HiddenCell(row);
        // RelDate is posted as yyyy-MM-dd and listed as MM/dd/yyyy.
        Assert.Contains("EditCTS.aspx'", s.Post("CAT/editCTSrow.aspx", ("editid", id), ("EditCTSID", ctsid), ("EditDesc", t + "b"), ("EditRelDate", "2026-01-02")));
        Assert.Contains($"<td>{ctsid}</td><td>{t}b</td><td>01/02/2026</td>", s.Get("CAT/EditCTS.aspx"));
        // A plain member is refused the delete, and the administrator's delete then removes the
        // row.
        Assert.Contains("alert('Access Denied!')", Site.Member().Get($"CAT/deleteCTS.aspx?selid={id}"));
        Assert.Contains("EditCTS.aspx'", s.Get($"CAT/deleteCTS.aspx?selid={id}"));
        Assert.DoesNotContain(t + "b", s.Get("CAT/EditCTS.aspx"));
    }
}
