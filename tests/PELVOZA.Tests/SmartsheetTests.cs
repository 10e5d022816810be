/*
 * Drives the Smartsheet workspace pages of the running site: shared resources with uploaded files,
 * the deleted-items bin, workspace membership, and project rows that members start, edit, attach
 * files to and complete. The helpers build state in a set order. Admin gives a site admin and
 * Joined adds a member to the workspace. Project creates a project, a phase and tasks and reads
 * their ids from the pages; Assign puts the first task on a new progress row, and AddResource
 * uploads a resource. Ids are pulled out of the returned HTML with regular expressions through Id,
 * so the tests depend on the markup those patterns match. Fresh Site instances with no session
 * check that session-bound actions answer Session Timeout.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace PELVOZA.Tests;

public class SmartsheetTests
{
    /// <summary>
    /// The membership test expects this link on a member's home page only while the member is in
    /// the workspace.
    /// </summary>
    const string SmartsheetLink = "<a href='../smartsheet/Smartsheet.aspx'>Smartsheet</a>";

    // A new member made site admin by the DBA, then signed in again (README: the first admin).
    static Site Admin()
    {
        // The role is set directly in the database, so the login is posted again afterwards for
        // the new USERROLES value to count in later requests.
        var a = Site.Member("Ada");
        Site.Sql($"update MEMBERS set USERROLES=1 where username='{a.User}'");
        a.Post("validatelogin.aspx", ("username", a.User), ("password", a.Password));
        return a;
    }

    // A new member added to the Smartsheet workspace through its page.
    static Site Joined(Site by, string first)
    {
        // The adder can be any signed-in Site; the tests use both an admin and a plain member.
        var m = Site.Member(first);
        Assert.Contains("Member added to Workspace", by.Post("smartsheet/addmember.aspx", ("members", m.Id)));
        return m;
    }

    /// <summary>
    /// Returns group 1 of the first match; Singleline lets .* cross line breaks, and when nothing
    /// matches the result is an empty string rather than an error.
    /// </summary>
    static string Id(string html, string pattern) => Regex.Match(html, pattern, RegexOptions.Singleline).Groups[1].Value;

    static byte[] Bytes(string s) => Encoding.UTF8.GetBytes(s);

    /// <summary>
    /// Blocks on the underlying HttpClient call and returns only the status code, which is how the
    /// tests see a deleted file answer 404.
    /// </summary>
    static HttpStatusCode Status(Site s, string path) => s.Http.GetAsync(path).Result.StatusCode;

    // A project (admin/addproject) with a new phase holding the named tasks (admin/addphase, addtask).
    static (string Project, string Phase, string[] Tasks) Project(Site admin, params string[] tasks)
    {
        // Unique names keep the scrapes below from matching any other test's project, phase or
        // tasks.
        string name = Site.Unique("Proj"), phase = Site.Unique("Phase");
        admin.Post("admin/addproject.aspx", ("projectname", name));
        string project = Id(admin.Get("admin/Projects.aspx"), $@"Project_Progress.aspx\?id=(\d+)' style='color: blue'>{name}<");
        // The phase post carries only its name; its id is then read from the phase select on the
        // new project's progress page.
        admin.Post("admin/addphase.aspx", ("phasename", phase));
        string phaseId = Id(admin.Get("smartsheet/Project_Progress.aspx?id=" + project), $@"<option value='(\d+)'>{phase}</option>");
        // Tasks are numbered from 1 in the order given and all go into the new phase.
        for (int i = 0; i < tasks.Length; i++)
            admin.Post("admin/addtask.aspx", ("tasknumber", (i + 1).ToString()), ("taskname", tasks[i]), ("taskgroup", phaseId));
        // gettasks answers with id~name| pairs, so each task's id is the number before its name;
        // for example, 17~Draft| gives 17. Ids come back in the order of the given names.
        string list = admin.Get("smartsheet/gettasks.aspx?phaseid=" + phaseId);
        return (project, phaseId, tasks.Select(t => Id(list, $@"(\d+)~{t}\|")).ToArray());
    }

    // Assigns the project's first task to the members (assignto.aspx); gives the new row's id.
    static string Assign(Site admin, (string Project, string Phase, string[] Tasks) p, params Site[] members)
    {
        // Only Tasks[0] is assigned, as a New task with no rework instance; each member becomes a
        // separate members field.
        var fields = new List<(string, string)> { ("projectid", p.Project), ("phase", p.Phase), ("task", p.Tasks[0]), ("typetask", "New"), ("reworkinstance", "") };
        fields.AddRange(members.Select(m => ("members", m.Id)));
        Assert.Contains($"'../smartsheet/Project_Progress.aspx?id={p.Project}'", admin.Post("smartsheet/assignto.aspx", fields.ToArray()));
        // The new row's id is taken from the last hidden id cell on the progress page, so this
        // relies on the newest row being listed last.
        return Regex.Matches(admin.Get("smartsheet/Project_Progress.aspx?id=" + p.Project), @"<td style='display: none'>(\d+)</td></tr>").Last().Groups[1].Value;
    }

    // Adds a resource by the given authors with one file; gives its id.
    static string AddResource(Site s, string title, string file, params Site[] authors)
    {
        // Each author becomes a repeated members field, followed by the title, the date 2026-03-04
        // and the comment "first".
        var fields = authors.Select(a => ("members", a.Id)).Concat(new[] { ("resourcetitle", title), ("CAODate", "2026-03-04"), ("comments", "first") }).ToArray();
        // The file body is "content of " plus the file name, so a later download can be compared
        // with it.
        Assert.Contains("Resource Added", s.PostFile("smartsheet/addresource.aspx", fields, "files", file, Bytes("content of " + file)));
        // The lazy .*? crosses lines to the first hidden id cell after the title's cell, which
        // holds that resource's id.
        return Id(s.Get("smartsheet/Smartsheet.aspx"), $@"<td>{title}</td>.*?<td style='display: none'>(\d+)</td></tr>");
    }

    [Fact]
    public void ResourcesAreAddedEditedWithMoreFilesDownloadedAndAnAdminDeletesAnAttachment()
    {
        var admin = Admin();
        var a = Joined(admin, "Rita");
        var b = Joined(admin, "Ravi");
        string page = a.Get("smartsheet/Smartsheet.aspx");
        // The add form must post as multipart so that files can travel with it.
        Assert.Contains("action=\"addresource.aspx\" enctype=\"multipart/form-data\"", page);
        // Other members are offered as first name, user name, then user name in brackets.
        Assert.Contains($"<option value='{b.Id}'>Ravi {b.User} ({b.User})</option>", page);

        string title = Site.Unique("Guide"), f1 = Site.Unique("f") + ".pdf", f2 = Site.Unique("g") + ".docx";
        string id = AddResource(a, title, f1, a, b);
        page = a.Get("smartsheet/Smartsheet.aspx");
        // The new row shows the file link, the title, the date as 03/04/2026, both authors, the
        // comment, and Rita again after the comment.
        Assert.Matches($@"<a href='../resources/{f1}'>{f1}</a></div></td><td>{title}</td><td>03/04/2026</td><td>.*Rita.*Ravi.*</td><td>first</td><td>.*Rita", page);
        Assert.Equal("content of " + f1, a.Get("resources/" + f1));

        // The edit keeps only b as author, changes the title, date and comment, and uploads a
        // second file without removing the first.
        Assert.Contains("Resource Updated", a.PostFile("smartsheet/editresource.aspx",
            new[] { ("editid", id), ("editmembers", b.Id), ("editresourcetitle", title + "b"), ("editCAODate", "05/06/2026"), ("editcomments", "second") },
            "editfiles", f2, Bytes("two")));
        page = a.Get("smartsheet/Smartsheet.aspx");
        // Both files are listed with f2 first, and the authors cell now holds only Ravi.
        Assert.Matches($@"<a href='../resources/{f2}'>.*<a href='../resources/{f1}'>{f1}</a></div></td><td>{title}b</td><td>05/06/2026</td><td><div class='profilediv'><img [^>]*/><span id='profilespan'>&nbsp;Ravi&nbsp;{b.User}&nbsp;\({b.User}\)</span></div></td><td>second</td>", page);

        // The per-file delete link appears for the site admin but not for the author a.
        string del = $"../smartsheet/delimage2.aspx?id={id}&filename={f1}";
        Assert.DoesNotContain(del, page);
        Assert.Contains(del, admin.Get("smartsheet/Smartsheet.aspx"));
        Assert.Contains("File Deleted", admin.Get(del.Replace("../", "")));
        // Deleting the attachment removes the file itself, so its URL answers 404, while f2 stays
        // listed.
        Assert.Equal(HttpStatusCode.NotFound, Status(a, "resources/" + f1));
        page = a.Get("smartsheet/Smartsheet.aspx");
        Assert.DoesNotContain(f1, page);
        Assert.Contains($"<a href='../resources/{f2}'>", page);
    }

    [Fact]
    public void DeletedResourcesMoveToDeletedItemsAndAreRestored()
    {
        // A plain member, not an admin, adds Dora to the workspace.
        var a = Joined(Site.Member(), "Dora");
        Assert.Contains("href=\"DeletedItems.aspx\"", a.Get("smartsheet/Smartsheet.aspx"));
        string title = Site.Unique("Old");
        string id = AddResource(a, title, Site.Unique("o") + ".txt", a);

        Assert.Contains("Resource Deleted", a.Get("smartsheet/deleteresource.aspx?id=" + id));
        Assert.DoesNotContain(title, a.Get("smartsheet/Smartsheet.aspx"));
        // The bin row shows the title, the author and a date with a time, with the resource id in
        // a hidden cell.
        Assert.Matches($@"<tr><td>{title}</td><td><div class='profilediv'>.*Dora.*</div></td><td>\d+/\d+/\d{{4}} [^<]*</td><td style='display: none'>{id}</td></tr>", a.Get("smartsheet/DeletedItems.aspx"));

        // Without a session, both the restore and the bin page answer Session Timeout, and the
        // next check shows the item still in the bin.
        Assert.Contains("Session Timeout", new Site().Get("smartsheet/restoreresource.aspx?id=" + id));
        Assert.Contains("Session Timeout", new Site().Get("smartsheet/DeletedItems.aspx"));
        Assert.Contains($"<td>{title}</td>", a.Get("smartsheet/DeletedItems.aspx"));
        Assert.Contains("Resource Restored", a.Get("smartsheet/restoreresource.aspx?id=" + id));
        Assert.DoesNotContain(title, a.Get("smartsheet/DeletedItems.aspx"));
        Assert.Contains($"<td>{title}</td>", a.Get("smartsheet/Smartsheet.aspx"));
    }

    [Fact]
    public void WorkspaceMembersAreAddedAndRemovedAndTheSmartsheetLinkFollows()
    {
        var a = Joined(Site.Member(), "Wanda");
        var m = Site.Member("Walt");
        Assert.Contains("href=\"WorkSpacesProfiles.aspx?id=menu\"", a.Get("smartsheet/Smartsheet.aspx"));
        string menu = a.Get("smartsheet/WorkSpacesProfiles.aspx?id=menu");
        // Before joining, Walt is offered in the member select, written without a space after the
        // comma.
        Assert.Contains($"<option value='{m.Id}'>{m.User},Walt ({m.User})</option>", menu);
        Assert.DoesNotContain(SmartsheetLink, m.Get("home/Home.aspx"));

        Assert.Contains("Member added to Workspace", a.Post("smartsheet/addmember.aspx", ("members", m.Id)));
        menu = a.Get("smartsheet/WorkSpacesProfiles.aspx?id=menu");
        // Once he joins, he moves from the select to the member table, gets a profile link, and
        // his home page gains the Smartsheet link.
        Assert.Contains($"<tr><td>Walt&nbsp;{m.User} ({m.User})</td><td style='display: none'>{m.Id}</td></tr>", menu);
        Assert.DoesNotContain($"<option value='{m.Id}'>", menu);
        Assert.Contains($"WorkSpacesProfiles.aspx?id={m.Id}", menu);
        Assert.Contains(SmartsheetLink, m.Get("home/Home.aspx"));

        // A removal without a session is refused and the link stays; the member's own removal puts
        // him back in the select and takes the link away.
        Assert.Contains("Session Timeout", new Site().Get("smartsheet/removemember.aspx?selid=" + m.Id));
        Assert.Contains(SmartsheetLink, m.Get("home/Home.aspx"));
        Assert.Contains("Member removed from Workspace", a.Get("smartsheet/removemember.aspx?selid=" + m.Id));
        Assert.Contains($"<option value='{m.Id}'>", a.Get("smartsheet/WorkSpacesProfiles.aspx?id=menu"));
        Assert.DoesNotContain(SmartsheetLink, m.Get("home/Home.aspx"));
    }

    [Fact]
    public void MembersStartEditAttachToAndCompleteTheirOwnTasks()
    {
        var admin = Admin();
        var m = Joined(admin, "Tess");
        var other = Joined(admin, "Theo");
        string task = Site.Unique("Draft");
        // One task is assigned to Tess alone; row is the progress row id that start, edit, attach
        // and complete all take.
        string row = Assign(admin, Project(admin, task), m);
        string self = "smartsheet/WorkSpacesProfiles.aspx?id=" + m.Id, complete = "smartsheet/completetask.aspx?id=" + row;

        string home = m.Get("home/Home.aspx");
        // The unstarted task shows on home as a notification with a badge count of 1, linking to
        // the member's own workspace page.
        Assert.Contains($"<a href='../smartsheet/WorkSpacesProfiles.aspx?id={m.Id}' class='notification'", home);
        Assert.Contains("<span class='badge'>1</span>", home);
        string ws = m.Get(self);
        // On her page the row is Not Started, with an assigned date and no start date; another
        // member sees the task but has no start button.
        Assert.Matches($@"<td>{task}</td><td>.*Tess.*</td><td>\d+/\d+/\d{{4}}</td><td></td><td>Not Started</td>", ws);
        Assert.Contains("onclick='start()'", ws);
        Assert.Contains(task, other.Get(self));
        Assert.DoesNotContain("onclick='start()'", other.Get(self));

        // completetask checks in order that the task was started, then the days assigned, then the
        // hours; each step below clears one check, and the next refusal appears.
        Assert.Contains("You must start the task before completing it", m.Get(complete));
        // The start date is posted as yyyy-MM-dd, and once the task is started the home
        // notification disappears.
        Assert.Contains($"'../smartsheet/WorkSpacesProfiles.aspx?id={m.Id}'", m.Post("smartsheet/starttask.aspx", ("editstartdateid", row), ("editdatestarted", "2026-05-01")));
        Assert.DoesNotContain("class='notification'", m.Get("home/Home.aspx"));
        Assert.Contains("Days Assigned cannot be 0", m.Get(complete));
        (string, string)[] Edit(string hours) => new[] { ("editid", row), ("editmembers", m.Id), ("editdaysassigned", "2"), ("edithourstocomplete", hours), ("comments", "half done") };
        // Saving with empty hours is accepted, yet completion is still refused because the hours
        // count as 0.
        Assert.Contains("Update complete", m.Post("smartsheet/editprogressrow.aspx", Edit("")));
        Assert.Contains("Hours to Complete Task cannot be 0", m.Get(complete));
        m.Post("smartsheet/editprogressrow.aspx", Edit("1.5"));
        // The row now shows the start date 05/01/2026, In Progress, 2 days and 1.5 hours.
        Assert.Contains("<td>05/01/2026</td><td>In Progress</td><td style='text-align: center; background-color: #CCCCCC;'>2</td><td style='text-align: right;'>1.5</td><td>half done</td>", m.Get(self));

        string file = Site.Unique("w") + ".pdf";
        // id=user makes the upload redirect back to the member's own workspace page.
        Assert.Contains($"'../smartsheet/WorkSpacesProfiles.aspx?id={m.Id}'", m.PostFile("smartsheet/attachfiles.aspx?id=user", new[] { ("attacheditid", row) }, "files", file, Bytes("w")));
        // The delete link carries the member id as link, the row id and the file name.
        string del = $"../smartsheet/delimage.aspx?link={m.Id}&id={row}&filename={file}";
        Assert.Contains(del, m.Get(self));
        Assert.Contains($"'../smartsheet/WorkSpacesProfiles.aspx?id={m.Id}'", m.Get(del.Replace("../", "")));
        Assert.DoesNotContain(file, m.Get(self));
        // The attachment file is gone, so its URL answers 404.
        Assert.Equal(HttpStatusCode.NotFound, Status(m, "attachments/" + file));

        // All checks pass now, and the completed task leaves the member's page.
        Assert.Contains("Task complete", m.Get(complete));
        Assert.DoesNotContain(task, m.Get(self));
    }

    [Fact]
    public void CompletedTasksAreListedInTheArchiveOfEveryAssigneeButNotTheProjectCreatedRow()
    {
        var admin = Admin();
        // The loop makes members until one gets an id of 10 or more, so that b's id is expected to
        // have at least two digits and b.Id[..1] to be another member's id.
        while (int.Parse(Site.Member().Id) < 10) { }
        var a = Joined(admin, "Cora");
        var b = Joined(admin, "Cole");
        string task = Site.Unique("Review");
        string row = Assign(admin, Project(admin, task), a, b);
        // The start date is posted as MM/dd/yyyy here, unlike the yyyy-MM-dd used in the other
        // task test.
        a.Post("smartsheet/starttask.aspx", ("editstartdateid", row), ("editdatestarted", "06/02/2026"));
        // editmembers joins both ids with a comma, which keeps both members as assignees.
        a.Post("smartsheet/editprogressrow.aspx", ("editid", row), ("editmembers", a.Id + "," + b.Id), ("editdaysassigned", "3"), ("edithourstocomplete", "4"), ("comments", "done"));
        Assert.Contains("Task complete", a.Get("smartsheet/completetask.aspx?id=" + row));

        // b's own workspace page links to b's archive.
        Assert.Contains($"\"../smartsheet/archive.aspx?id={b.Id}\"", b.Get("smartsheet/WorkSpacesProfiles.aspx?id=" + b.Id));
        string archive = b.Get("smartsheet/archive.aspx?id=" + b.Id);
        Assert.Contains($"<h1>Completed Tasks for Cole {b.User} ({b.User})</h1>", archive);
        // The archive row shows both assignees, the assigned date, the start date, today's
        // completion date, 3 days, 4 hours, the comment and the hidden row id.
        Assert.Matches($@"<td>{task}</td><td>.*Cora.*Cole.*</td><td>\d+/\d+/\d{{4}}</td><td>06/02/2026</td><td>{DateTime.Now:MM/dd/yyyy}</td><td style='text-align: center; background-color: #CCCCCC;'>3</td><td style='text-align: right;'>4</td><td>done</td><td style='display: none'>{row}</td>", archive);
        Assert.Contains(task, a.Get("smartsheet/archive.aspx?id=" + a.Id));
        // The member whose id is the first digit of b's (1 for 12, say) is no assignee.
        Assert.DoesNotContain(task, a.Get("smartsheet/archive.aspx?id=" + b.Id[..1]));
        Assert.DoesNotContain("Project Created", admin.Get("smartsheet/archive.aspx?id=" + admin.Id));
    }

    [Fact]
    public void AnAdminAssignsEditsAttachesToAndDeletesProjectRows()
    {
        var admin = Admin();
        var m1 = Joined(admin, "Pia");
        var m2 = Joined(admin, "Per");
        string t1 = Site.Unique("Plan"), t2 = Site.Unique("Build");
        var p = Project(admin, t1, t2);
        string progress = "smartsheet/Project_Progress.aspx?id=" + p.Project;
        // gettasks returns exactly the new phase's two tasks as id~name| pairs, in task-number
        // order.
        Assert.Equal($"{p.Tasks[0]}~{t1}|{p.Tasks[1]}~{t2}|", admin.Get("smartsheet/gettasks.aspx?phaseid=" + p.Phase));
        // Phase 1's task list contains no Project Created entry.
        Assert.DoesNotContain("Project Created", admin.Get("smartsheet/gettasks.aspx?phaseid=1"));
        // Only the admin sees the assign button on the progress page.
        Assert.Contains("onclick='assignto()'", admin.Get(progress));
        Assert.DoesNotContain("onclick='assignto()'", m1.Get(progress));

        string row = Assign(admin, p, m1, m2);
        // The new row shows task t1, both members, type New, an empty rework instance, an assigned
        // date, two blank cells and Not Started.
        Assert.Matches($@"<td>{t1}</td><td>.*Pia.*Per.*</td><td>New</td><td></td><td>\d+/\d+/\d{{4}}</td><td></td><td></td><td>Not Started</td>", admin.Get(progress));

        // The edit switches the task to Tasks[1], keeps only m2, marks it as Rework instance 2 and
        // adds a comment; the hidden cells then hold the phase, task and row ids.
        Assert.Contains($"'../smartsheet/Project_Progress.aspx?id={p.Project}'", admin.Post("smartsheet/editprojectrow.aspx", ("editprojectid", p.Project), ("editid", row),
            ("editmembers", m2.Id), ("editphase", p.Phase), ("edittask", p.Tasks[1]), ("edittypetask", "Rework"), ("editreworkinstance", "2"), ("comments", "again")));
        Assert.Matches($@"<td>{t2}</td><td><div class='profilediv'><img [^>]*/><span id='profilespan'>&nbsp;Per&nbsp;{m2.User}&nbsp;\({m2.User}\)</span></div></td><td>Rework</td><td>2</td>.*<td>again</td><td style='display: none'>{p.Phase}</td><td style='display: none'>{p.Tasks[1]}</td><td style='display: none'>{row}</td>", admin.Get(progress));

        string file = Site.Unique("p") + ".xlsx";
        // Uploads with id=project also need the project id, and they redirect back to the progress
        // page.
        Assert.Contains($"'../smartsheet/Project_Progress.aspx?id={p.Project}'", admin.PostFile("smartsheet/attachfiles.aspx?id=project",
            new[] { ("attachprojectid", p.Project), ("attacheditid", row) }, "files", file, Bytes("x")));
        // For project rows the delete link's link parameter is project rather than a member id.
        string del = $"../smartsheet/delimage.aspx?link=project&id={row}&filename={file}";
        Assert.Contains(del, admin.Get(progress));
        Assert.Contains($"'../smartsheet/Project_Progress.aspx?id={p.Project}'", admin.Get(del.Replace("../", "")));
        Assert.DoesNotContain(file, admin.Get(progress));

        // Deleting the row redirects back to the progress page and removes its task from it.
        Assert.Contains($"'../smartsheet/Project_Progress.aspx?id={p.Project}'", admin.Get($"admin/deleteprojectprogress.aspx?id={row}&projectid={p.Project}"));
        Assert.DoesNotContain(t2, admin.Get(progress));
    }

    [Fact]
    public void AFileNameAlreadyUploadedIsRefusedByEveryUpload()
    {
        var a = Joined(Site.Member(), "Uma");
        string file = Site.Unique("same") + ".pdf", title = Site.Unique("Twice");
        string id = AddResource(a, title, file, a);
        // The same refusal text is expected from the add, the edit and the attachment upload.
        string refused = $"Error: A file with the name {file} is already in use.";
        Assert.Contains(refused, a.PostFile("smartsheet/addresource.aspx", new[] { ("members", a.Id), ("resourcetitle", title + "b"), ("CAODate", "2026-03-04"), ("comments", "") }, "files", file, Bytes("b")));
        Assert.Contains(refused, a.PostFile("smartsheet/editresource.aspx",
            new[] { ("editid", id), ("editmembers", a.Id), ("editresourcetitle", title), ("editCAODate", "2026-03-04"), ("editcomments", "") }, "editfiles", file, Bytes("c")));
        // The refused uploads leave the first file's content unchanged and only one link to it.
        Assert.Equal("content of " + file, a.Get("resources/" + file));
        Assert.Single(Regex.Matches(a.Get("smartsheet/Smartsheet.aspx"), $"<a href='../resources/{file}'>{file}</a>"));

        var admin = Admin();
        string row = Assign(admin, Project(admin, Site.Unique("T")), a);
        string attached = Site.Unique("att") + ".pdf";
        // The first attachment is accepted; a second upload with the same name is refused, and the
        // stored content stays "1".
        a.PostFile("smartsheet/attachfiles.aspx?id=user", new[] { ("attacheditid", row) }, "files", attached, Bytes("1"));
        Assert.Contains($"Error: A file with the name {attached} is already in use.", a.PostFile("smartsheet/attachfiles.aspx?id=user", new[] { ("attacheditid", row) }, "files", attached, Bytes("2")));
        Assert.Equal("1", a.Get("attachments/" + attached));
    }

    [Fact]
    public void EditListsOfferEveryWorkspaceMemberMarkingTheChosen()
    {
        var admin = Admin();
        var ws = new[] { Joined(admin, "Ann"), Joined(admin, "Ben"), Joined(admin, "Cid"), Joined(admin, "Dot") };
        string Entry(Site m, string first, int chosen) => $"{m.Id}~{first} {m.User} ({m.User})~{chosen}|";
        // Ann and Ben are the chosen members of both a resource and a project row.
        string id = AddResource(ws[0], Site.Unique("Two"), Site.Unique("t") + ".txt", ws[0], ws[1]);
        string row = Assign(admin, Project(admin, Site.Unique("T")), ws[0], ws[1]);
        // loadmembers2 takes a resource id and loadmembers takes a progress row id. Both list
        // workspace members as id~name~flag|, with flag 1 for chosen members and 0 for the others.
        foreach (var list in new[] { admin.Get("smartsheet/loadmembers2.aspx?selid=" + id), admin.Get("smartsheet/loadmembers.aspx?selid=" + row) })
        {
            Assert.Contains(Entry(ws[0], "Ann", 1), list);
            Assert.Contains(Entry(ws[1], "Ben", 1), list);
            Assert.Contains(Entry(ws[2], "Cid", 0), list);
            Assert.Contains(Entry(ws[3], "Dot", 0), list);
        }
    }
}
