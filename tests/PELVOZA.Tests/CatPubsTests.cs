/*
 * Drives the CAT pages of the running site over HTTP as an admin, as a plain member, or as a
 * member holding a CAT role, and checks the HTML or JSON each page returns. Each test makes its
 * own names with Site.Unique and its own lessons with CatLessonTests.NewLesson. It then finds its
 * rows again in the JSON lists by those names through Row and Has. Writes go through form posts or
 * query-string gets. They are read back from the list pages or services, so each later step works
 * on the stored state rather than on the reply text.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace PELVOZA.Tests;

// CAT categories, publications, reviews, feedback and roles.
public class CatPubsTests
{
    // The row of a JSON list whose field has the value.
    static JsonElement Row(string json, string field, string value) =>
        JsonDocument.Parse(json).RootElement.EnumerateArray().Single(e => e.GetProperty(field).ToString() == value);

    /// <summary>
    /// Works like Row but only answers whether some row matches, so it can also check that a row is
    /// gone after a delete. Because the field is read with ToString, a numeric Id such as 42
    /// matches the text "42".
    /// </summary>
    static bool Has(string json, string field, string value) =>
        JsonDocument.Parse(json).RootElement.EnumerateArray().Any(e => e.GetProperty(field).ToString() == value);

    // A signed-in member given a CAT role by the admin through the Role Editor.
    static Site WithRole(Site admin, string role)
    {
        var s = Site.Member();
        // The admin posts the member's id and the role number to addcatmember, and the reply must
        // confirm the addition before the member is handed back.
        Assert.Contains("CAT Member Added", admin.Post("CAT/addcatmember.aspx", ("members", s.Id), ("catroles", role)));
        return s;
    }

    [Fact]
    public void CategoriesAreAddedRenamedAndDeleted()
    {
        // The admin from CatLessonTests adds, renames and deletes here; a plain Site.Member is
        // used further down to check refusals.
        var s = CatLessonTests.Admin();
        string topic = Site.Unique("Topic"), renamed = topic + "r";
        string page = s.Get("CAT/Categories.aspx");
        Assert.Contains("onclick='addCAT()'", page);
        Assert.Contains("action=\"addCAT.aspx\"", page);

        Assert.Contains("Category Added", s.Post("CAT/addCAT.aspx", ("TOPIC", topic)));
        // The new category is found by its topic in the table: the first cell holds a visible
        // number and a hidden last cell holds the row id that edit and delete take.
        var row = Regex.Match(s.Get("CAT/Categories.aspx"), $"<tr><td>(\\d+)</td><td>{topic}</td><td style='display: none'>(\\d+)</td></tr>");
        Assert.True(row.Success);
        Assert.NotEqual("0", row.Groups[1].Value); // 0 is no category
        string id = row.Groups[2].Value;

        // The rename keeps the hidden id, so the row is checked with the new topic beside the same
        // id.
        Assert.Contains("Category Updated", s.Post("CAT/editCATrow.aspx", ("editid", id), ("EditTOPIC", renamed)));
        Assert.Contains($"<td>{renamed}</td><td style='display: none'>{id}</td>", s.Get("CAT/Categories.aspx"));
        var m = Site.Member();
        // A member without a CAT role is refused on both add and delete, and both refusals are
        // checked before the admin's delete removes the row.
        Assert.Contains("alert('Access Denied!')", m.Post("CAT/addCAT.aspx", ("TOPIC", topic + "m")));
        Assert.Contains("alert('Access Denied!')", m.Get("CAT/deleteCAT.aspx?selid=" + id));
        Assert.Contains("Category Deleted", s.Get("CAT/deleteCAT.aspx?selid=" + id));
        Assert.DoesNotContain(renamed, s.Get("CAT/Categories.aspx"));
    }

    [Fact]
    public void PublicationsAreListedEditedDeletedUnlessUsedAndDuplicateNumbersFound()
    {
        var s = CatLessonTests.Admin();
        // The number starts with an apostrophe, so the test sees that the quote comes back
        // unchanged in PUBNUMBER.
        string name = Site.Unique("Pub"), number = "O'" + name;
        string lessid = CatLessonTests.NewLesson(s, Site.Unique("PubLesson"));
        Assert.Contains("onclick='checkdups()'", s.Get("CAT/Publications.aspx"));

        // The date is posted as yyyy-MM-dd and the revision as 2; the list returns the date as
        // MM/dd/yyyy (05/06/2024) and the revision as A.
        Assert.Contains("Publication Added", s.Post("CAT/addPUB.aspx", ("PUBNUMBER", number), ("PUBNAME", name), ("PUBDATE", "2024-05-06"), ("PUBREV", "2")));
        var pub = Row(s.Get("CAT/getpublications.asmx/GetPublications"), "PUBNAME", name);
        // Id is read with ToString so it works whether the service sends a number or text; it is
        // the key posted as editid and selid below.
        string id = pub.GetProperty("Id").ToString();
        Assert.Equal(number, pub.GetProperty("PUBNUMBER").GetString());
        Assert.Equal("05/06/2024", pub.GetProperty("PUBDATE").GetString());
        Assert.Equal("A", pub.GetProperty("REV").GetString());
        Assert.NotEqual(0, pub.GetProperty("PUBID").GetInt32());

        // Posting an empty date and revision clears both: PUBDATE comes back empty and REV comes
        // back as Basic, while the same number is posted again.
        Assert.Contains("Publication Updated", s.Post("CAT/editPUBrow.aspx", ("editid", id), ("EditPUBNUMBER", number), ("EditPUBNAME", name + "e"), ("EditPUBDATE", ""), ("EditPUBREV", "")));
        pub = Row(s.Get("CAT/getpublications.asmx/GetPublications"), "Id", id);
        Assert.Equal(name + "e", pub.GetProperty("PUBNAME").GetString());
        Assert.Equal("", pub.GetProperty("PUBDATE").GetString());
        Assert.Equal("Basic", pub.GetProperty("REV").GetString());

        // A second publication with the same number makes both duplicates, shown as typed.
        s.Post("CAT/addPUB.aspx", ("PUBNUMBER", number), ("PUBNAME", name + "2"), ("PUBDATE", ""), ("PUBREV", ""));
        // This publication's number occurs only once, so the duplicates list must leave it out.
        s.Post("CAT/addPUB.aspx", ("PUBNUMBER", name + "-single"), ("PUBNAME", name + "3"), ("PUBDATE", ""), ("PUBREV", ""));
        // The duplicates page loads its rows from the getduppublications service, which is then
        // called directly.
        Assert.Contains("getduppublications.asmx/GetPublications", s.Get("CAT/pubduplicates.aspx"));
        string dups = s.Get("CAT/getduppublications.asmx/GetPublications");
        var dup = Row(dups, "Id", id);
        Assert.Equal(number, dup.GetProperty("PUBNUMBER").GetString());
        // PUBCOUNT counts the publications that share the number: the first one plus the second
        // one added above gives 2.
        Assert.Equal(2, dup.GetProperty("PUBCOUNT").GetInt32());
        Assert.True(Has(dups, "PUBNAME", name + "2"));
        Assert.False(Has(dups, "PUBNAME", name + "3"));

        // Linked to a lesson, it lists the lesson and cannot be deleted until unlinked.
        s.Post("CAT/addPublication.aspx", ("PUBID", id), ("objid3", "0"), ("lessid3", lessid));
        // Posting objid3 as 0 with the lesson id links the publication to that lesson, and the
        // LESSONS field then holds a link to the lesson's page.
        Assert.Contains($"Lesson.aspx?id={lessid}&", Row(s.Get("CAT/getpublications.asmx/GetPublications"), "Id", id).GetProperty("LESSONS").GetString());
        // The delete is refused while the link exists, and the next check shows the row is still
        // listed.
        Assert.Contains("Publication is associated to at least one lesson", s.Get("CAT/deletePUB.aspx?selid=" + id));
        Assert.True(Has(s.Get("CAT/getpublications.asmx/GetPublications"), "Id", id));
        // removepub with the same objid and lessid undoes the link, after which the delete goes
        // through.
        s.Get($"CAT/removepub.aspx?selid={id}&objid=0&lessid={lessid}");
        Assert.Contains("Publication Deleted", s.Get("CAT/deletePUB.aspx?selid=" + id));
        Assert.False(Has(s.Get("CAT/getpublications.asmx/GetPublications"), "Id", id));
    }

    [Fact]
    public void ReviewsAreAddedEditedAndDeleted()
    {
        var s = CatLessonTests.Admin();
        // The member gets role 4 and is expected among the instructor options on the Reviews page.
        var instructor = WithRole(s, "4");
        // The note contains markup, so the test sees comments stored and returned as typed.
        string title = Site.Unique("RevLesson"), note = Site.Unique("Review <b>");
        string lessid = CatLessonTests.NewLesson(s, title);
        string page = s.Get("CAT/Reviews.aspx");
        // Lessons are offered under the label N-title | title, the same text the review list later
        // returns as lessname.
        Assert.Contains($"<option value='{lessid}'>N-{title} | {title}</option>", page);
        Assert.Contains($"<option value='{instructor.Id}'>", page);
        Assert.Contains("onclick='editData()'", page);

        Assert.Contains("Review added", s.Post("CAT/addReview.aspx", ("lessid", lessid), ("review_date", "2024-07-08"), ("instructorid", instructor.Id), ("comments", note)));
        var review = Row(s.Get("CAT/getreviews.asmx/GetReviews"), "comments", note);
        string id = review.GetProperty("Id").ToString();
        Assert.Equal($"N-{title} | {title}", review.GetProperty("lessname").GetString());
        Assert.Equal("07/08/2024", review.GetProperty("review_date").GetString());
        // Names read as last name, first name (user name). The test puts the member's user name in
        // the last-name place and expects Pat as a member's first name and Cat as the admin's.
        Assert.Equal($"{instructor.User}, Pat ({instructor.User})", review.GetProperty("instructorname").GetString());
        // The add itself sets last_change_date and last_author_name: today's date as MM/dd/yyyy
        // and the admin who posted it.
        Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy"), review.GetProperty("last_change_date").GetString());
        Assert.Equal($"{s.User}, Cat ({s.User})", review.GetProperty("last_author_name").GetString());

        // The edit form posts no instructor when none is chosen.
        Assert.Contains("Review Updated", s.Post("CAT/editReview.aspx", ("rvwid", id), ("lessid", lessid), ("review_date", ""), ("instructorid", ""), ("comments", note + "e")));
        review = Row(s.Get("CAT/getreviews.asmx/GetReviews"), "Id", id);
        Assert.Equal(note + "e", review.GetProperty("comments").GetString());
        // An empty date and an empty instructor clear both fields to empty strings instead of
        // keeping the old values.
        Assert.Equal("", review.GetProperty("review_date").GetString());
        Assert.Equal("", review.GetProperty("instructorname").GetString());

        Assert.Contains("Review Deleted", s.Get("CAT/deletereview.aspx?selid=" + id));
        Assert.False(Has(s.Get("CAT/getreviews.asmx/GetReviews"), "Id", id));
    }

    [Fact]
    public void FeedbackWithReactionsIsAddedEditedAndDeleted()
    {
        var s = CatLessonTests.Admin();
        string title = Site.Unique("FbLesson"), note = Site.Unique("Feedback");
        string lessid = CatLessonTests.NewLesson(s, title);
        string page = s.Get("CAT/Feedback.aspx");
        Assert.Contains($"value='{lessid}'>N-{title} | {title}</option>", page);
        // Feedback type 2 is offered as Instructor, and the list returns that label for the row
        // added with it.
        Assert.Contains("<option value='2'>Instructor</option>", page);
        // Each reaction select opens with a hidden, disabled empty choice, so no reaction is
        // picked until one is chosen; value 5 is Strongly Agree.
        Assert.Contains("<select name=\"need_aids_rxn\"><span id=\"ctl00_ContentPlaceHolder1_needAidsRxnOpts\"><option value='' disabled selected hidden>Select one</option><option value='5'>Strongly Agree</option>", page);

        // content_rxn is the only reaction posted, so flow_rxn comes back empty. No field for
        // tcpname is posted, and it reads No.
        Assert.Contains("Feedback Added", s.Post("CAT/AddFeedback.aspx", ("lessid", lessid), ("feedback_date", "2024-08-09"), ("feedback_type", "2"),
            ("comments", note), ("content_rxn", "4"), ("duration_sugg", "3 hours")));
        var fb = Row(s.Get("CAT/getfeedback.asmx/GetFeedback"), "comments", note);
        string id = fb.GetProperty("Id").ToString();
        Assert.Equal($"N-{title} | {title}", fb.GetProperty("lessname").GetString());
        Assert.Equal("08/09/2024", fb.GetProperty("feedback_date").GetString());
        Assert.Equal("Instructor", fb.GetProperty("feedbacktype").GetString());
        Assert.Equal("4", fb.GetProperty("content_rxn").GetString());
        Assert.Equal("", fb.GetProperty("flow_rxn").GetString());
        Assert.Equal("3 hours", fb.GetProperty("duration_sugg").GetString());
        Assert.Equal("No", fb.GetProperty("tcpname").GetString());

        // The edit posts flow_rxn but not content_rxn, and content_rxn keeps its 4; type 3 reads
        // back as Observer.
        Assert.Contains("Feedback Updated", s.Post("CAT/editFeedback.aspx", ("fbid", id), ("lessid", lessid), ("feedback_date", "2024-08-10"), ("feedback_type", "3"),
            ("comments", note + "e"), ("flow_rxn", "2")));
        fb = Row(s.Get("CAT/getfeedback.asmx/GetFeedback"), "Id", id);
        Assert.Equal("Observer", fb.GetProperty("feedbacktype").GetString());
        Assert.Equal("08/10/2024", fb.GetProperty("feedback_date").GetString());
        Assert.Equal("4", fb.GetProperty("content_rxn").GetString());
        Assert.Equal("2", fb.GetProperty("flow_rxn").GetString());

        Assert.Contains("Feedback Deleted", s.Get("CAT/deletefeedback.aspx?selid=" + id));
        Assert.False(Has(s.Get("CAT/getfeedback.asmx/GetFeedback"), "Id", id));
    }

    [Fact]
    public void RoleEditorGivesChangesSwitchesAndRemovesACatRoleAndTheMenuFollows()
    {
        var admin = CatLessonTests.Admin();
        var m = Site.Member();
        string id = m.Id, name = $"{m.User}, Pat ({m.User})";
        // Before getting a role, the member is offered in the Role Editor's select, written
        // without a space after the comma, unlike the table rows.
        Assert.Contains($"<option value='{id}'>{m.User},Pat ({m.User})</option>", admin.Get("CAT/Roles.aspx"));
        // Without a CAT role the member's home menu has no Feedback link.
        Assert.DoesNotContain("CAT/Feedback.aspx", m.Get("home/Home.aspx"));

        Assert.Contains("CAT Member Added", admin.Post("CAT/addcatmember.aspx", ("members", id), ("catroles", "5")));
        // Role 5 shows as Evaluator and ACTIVE. The hidden cells hold the role number and the
        // member id, and the member id is what edit, status and remove take.
        Assert.Contains($"<tr><td>{name}</td><td>Evaluator</td><td>ACTIVE</td><td style='display: none'>5</td><td style='display: none'>{id}</td></tr>", admin.Get("CAT/Roles.aspx"));
        // The menu follows the role at once: an Evaluator gets Feedback but not Publications.
        string menu = m.Get("home/Home.aspx");
        Assert.Contains("CAT/Feedback.aspx", menu);
        Assert.DoesNotContain("CAT/Publications.aspx", menu);
        // Only a CAT administrator gives roles or switches them.
        Assert.Contains("alert('Access Denied!')", m.Post("CAT/addcatmember.aspx", ("members", id), ("catroles", "1")));
        Assert.Contains("alert('Access Denied!')", m.Get("CAT/changecatrolestatus.aspx?selid=" + id));

        // Changing to role 2 and then toggling the status gives Editor, INACTIVE; the same get
        // toggles it back to ACTIVE below.
        Assert.Contains("CAT Role Updated", admin.Post("CAT/editcatmember.aspx", ("editid", id), ("editcatroles", "2")));
        Assert.Contains("CAT Role Status Updated", admin.Get("CAT/changecatrolestatus.aspx?selid=" + id));
        Assert.Contains($"<tr><td>{name}</td><td>Editor</td><td>INACTIVE</td>", admin.Get("CAT/Roles.aspx"));
        // Even while INACTIVE, the Editor's menu shows Publications.
        Assert.Contains("CAT/Publications.aspx", m.Get("home/Home.aspx"));
        admin.Get("CAT/changecatrolestatus.aspx?selid=" + id);
        Assert.Contains($"<tr><td>{name}</td><td>Editor</td><td>ACTIVE</td>", admin.Get("CAT/Roles.aspx"));

        // Removing the role drops the member's table row and takes the Lesson link off the
        // member's menu.
        Assert.Contains("CAT Role Removed", admin.Get("CAT/removecatrole.aspx?selid=" + id));
        Assert.DoesNotContain($"<tr><td>{name}</td>", admin.Get("CAT/Roles.aspx"));
        Assert.DoesNotContain("CAT/Lesson.aspx", m.Get("home/Home.aspx"));
    }

    [Fact]
    public void ButtonsAndRefusalsFollowTheCatRole()
    {
        var admin = CatLessonTests.Admin();
        string lessid = CatLessonTests.NewLesson(admin, Site.Unique("RoleLesson"));
        // Role 3 is the reviser checked for refusals and role 5 the evaluator; the admin gives
        // both through WithRole.
        var reviser = WithRole(admin, "3");
        var evaluator = WithRole(admin, "5");

        // Only the CAT administrator edits lists and opens the Role Editor.
        Assert.DoesNotContain("onclick='addCAT()'", reviser.Get("CAT/Categories.aspx"));
        Assert.DoesNotContain("onclick='addPUB()'", reviser.Get("CAT/Publications.aspx"));
        Assert.Contains("Access Denied!", reviser.Get("CAT/Roles.aspx"));

        // Role 3 may see reviews but not add one; role 5 may.
        Assert.DoesNotContain("onclick='newReview()'", reviser.Get("CAT/Reviews.aspx"));
        string note = Site.Unique("Refused");
        // The refused post answers with a redirect script to Default.aspx, and the admin's list
        // confirms nothing was stored; the evaluator then adds the same note.
        Assert.Contains("window.location.href='../Default.aspx'", reviser.Post("CAT/addReview.aspx", ("lessid", lessid), ("review_date", ""), ("instructorid", ""), ("comments", note)));
        Assert.False(Has(admin.Get("CAT/getreviews.asmx/GetReviews"), "comments", note));
        string reviews = evaluator.Get("CAT/Reviews.aspx");
        Assert.Contains("onclick='newReview()'", reviews);
        Assert.DoesNotContain("onclick='editData()'", reviews);
        Assert.Contains("Review added", evaluator.Post("CAT/addReview.aspx", ("lessid", lessid), ("review_date", ""), ("instructorid", ""), ("comments", note)));
        Assert.True(Has(admin.Get("CAT/getreviews.asmx/GetReviews"), "comments", note));

        // Feedback: role 5 adds but does not edit; role 3 neither.
        string feedback = evaluator.Get("CAT/Feedback.aspx");
        Assert.Contains("onclick='newfeedback()'", feedback);
        Assert.DoesNotContain("onclick='editdata()'", feedback);
        Assert.DoesNotContain("onclick='newfeedback()'", reviser.Get("CAT/Feedback.aspx"));
    }
}
