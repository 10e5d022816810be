/*
 * Drives the site's admin pages over HTTP as xUnit facts and checks the HTML they return. It
 * covers member editing, impersonation, role grants, bug reports, projects, phases, statuses,
 * tasks, announcements and the SQL command center, and it confirms that plain members are turned
 * away from all of these. Most facts start from Admin(), which promotes a new member by direct SQL
 * and then signs in again. After that, the facts act through that session's Post and Get calls.
 * Row keys are scraped from hidden table cells with Id, and Count tallies exact fragments, so
 * every fact depends on the pages' literal markup. Names from Site.Unique mark the rows that each
 * fact searches for.
 */
using System.Text.RegularExpressions;

namespace PELVOZA.Tests;

public class AdminTests
{
    // A new member made site admin by the DBA, then signed in again (README: the first admin).
    static Site Admin()
    {
        var a = Site.Member("Ada");
        // The role is written straight into MEMBERS, because no page can grant it before an admin
        // exists.
        Site.Sql($"update MEMBERS set USERROLES=1 where username='{a.User}'");
        // Posting the login again lets the session reflect the USERROLES change made after the
        // member was created. The permissions fact later shows that some menus only follow a role
        // change after a fresh sign-in.
        a.Post("validatelogin.aspx", ("username", a.User), ("password", a.Password));
        return a;
    }

    /// <summary>
    /// Gives the first capture group of the first match. When nothing matches, the result is an
    /// empty string, which is why callers check it with Assert.NotEqual("", ...).
    /// </summary>
    static string Id(string html, string pattern) => Regex.Match(html, pattern).Groups[1].Value;

    /// <summary>
    /// Regex.Escape makes quotes, slashes and angle brackets match literally. The result is the
    /// number of non-overlapping occurrences, so a member offered once in each of three pickers
    /// counts 3.
    /// </summary>
    static int Count(string html, string s) => Regex.Matches(html, Regex.Escape(s)).Count;

    [Fact]
    public void MembersAreEditedWithUniqueNamesDeletedAndTheirPasswordsReset()
    {
        var admin = Admin();
        var m = Site.Member("Mo");
        var other = Site.Member("Otto");
        // Both keys are read before any edit, because the member's user name and e-mail change
        // below and the keys are what later requests and checks rely on.
        string id = m.Id, otherId = other.Id;
        (string, string)[] Edit(string user, string email) => new[] { ("editid", id), ("firstname", "Maurice"), ("lastname", "Moss"), ("username", user), ("email", email) };

        // The uniqueness checks ignore case: the other member's user name in upper case is still
        // refused. The edited member's own e-mail is sent alongside, so only the user name can be
        // the clash.
        Assert.Contains("New Username Already In Use", admin.Post("admin/editmemberrow.aspx", Edit(other.User.ToUpper(), m.Email)));
        // This is the mirror case: the member keeps its own user name, and the other member's
        // e-mail in upper case is refused.
        Assert.Contains("New E-mail Address Already In Use", admin.Post("admin/editmemberrow.aspx", Edit(m.User, other.Email.ToUpper())));
        string user = Site.Unique("mm");
        // A fresh name with a matching address passes both checks.
        string saved = admin.Post("admin/editmemberrow.aspx", Edit(user, user + "@example.com"));
        Assert.Contains("Member Updated", saved);
        Assert.Contains("'../Admin/EditMembers.aspx'", saved);
        // The list row runs last name, first name, user name, e-mail, then the key in a hidden
        // cell.
        Assert.Contains($"<tr><td>Moss</td><td>Maurice</td><td>{user}</td><td>{user}@example.com</td><td style='display: none'>{id}</td></tr>", admin.Get("Admin/EditMembers.aspx"));

        // Resetting by GET with selid sets the password that the next line signs in with.
        Assert.Contains("Password Reset", admin.Get("admin/resetpassword.aspx?selid=" + id));
        // A new, signed-out Site proves that the renamed user can log in with the reset password.
        // A successful login answers with a path to home/Home.aspx.
        Assert.Contains("home/Home.aspx", new Site().Post("validatelogin.aspx", ("username", user), ("password", "courseware")));

        // Deleting the other member must remove its hidden key cell from the list, which the next
        // check confirms.
        Assert.Contains("Member Deleted", admin.Get("admin/deletememberrow.aspx?selid=" + otherId));
        Assert.DoesNotContain($"<td style='display: none'>{otherId}</td>", admin.Get("admin/EditMembers.aspx"));
    }

    [Fact]
    public void ImpersonateTurnsTheAdminsSessionIntoTheMembers()
    {
        var admin = Admin();
        var m = Site.Member("Imogen");
        // Impersonation answers with a redirect to home. From then on, the admin's own Site acts
        // as the member, with no second session involved.
        Assert.Contains("'../home/Home.aspx'", admin.Get("admin/impersonate.aspx?selid=" + m.Id));
        string home = admin.Get("home/Home.aspx");
        Assert.Contains("Welcome <span id=\"ctl00_ContentPlaceHolder1_Label2\">Imogen</span>", home);
        Assert.Contains(m.User, home);
        // The impersonated member holds no admin role, so the SQL Command Center link goes and
        // admin pages deny access to this session.
        Assert.DoesNotContain("SQL Command Center", home);
        Assert.Contains("Access Denied", admin.Get("admin/EditMembers.aspx"));
    }

    [Fact]
    public void PermissionsGrantAndRevokeRolesAndTheMenusFollow()
    {
        var admin = Admin();
        var m = Site.Member("Perry");
        // choice is the member's entry in a picker, and holder is its hidden key cell in a role
        // table.
        string id = m.Id, choice = $"<option value='{id}'>", holder = $"<td style='display: none'>{id}</td>";
        // The Permissions page has three pickers (admin, CAT admin, SOI build), and before any
        // grant the member is offered once in each.
        Assert.Equal(3, Count(admin.Get("admin/Permissions.aspx"), choice));

        // Each add page reads the member key from its own field name: members, members2 and
        // members3.
        Assert.Contains("'../Admin/Permissions.aspx'", admin.Post("admin/addadminrow.aspx", ("members", id)));
        admin.Post("admin/addcatadminrow.aspx", ("members2", id));
        admin.Post("admin/addsoibuildrow.aspx", ("members3", id));
        // After the three grants, the member leaves every picker and appears once in each role
        // table.
        string page = admin.Get("admin/Permissions.aspx");
        Assert.Equal(0, Count(page, choice));
        Assert.Equal(3, Count(page, holder));
        // A signed-out Site is refused by each remove page, and the count of role rows afterwards
        // shows that nothing was removed.
        foreach (var page2 in new[] { "removeadminrow", "removecatadminrow", "removesoibuildrow" })
            Assert.Contains("alert('Access Denied')", new Site().Get($"admin/{page2}.aspx?selid={id}"));
        Assert.Equal(3, Count(admin.Get("admin/Permissions.aspx"), holder));
        // The member's existing session already shows the Role Editor and New SOI Build links.
        string home = m.Get("home/Home.aspx");
        Assert.Contains("Role Editor", home);
        Assert.Contains("New SOI Build", home);
        // The SQL Command Center link only appears after the member signs in again.
        m.Post("validatelogin.aspx", ("username", m.User), ("password", m.Password));
        Assert.Contains("SQL Command Center", m.Get("home/Home.aspx"));

        // Each remove page is called by GET with selid and confirms the removal.
        foreach (var page2 in new[] { "removeadminrow", "removecatadminrow", "removesoibuildrow" })
            Assert.Contains("Member Role Removed", admin.Get($"admin/{page2}.aspx?selid={id}"));
        page = admin.Get("admin/Permissions.aspx");
        // Once the roles are removed, the member is back in all three pickers and gone from every
        // role table.
        Assert.Equal(3, Count(page, choice));
        Assert.Equal(0, Count(page, holder));
        // The member signs in again so that the session drops the revoked roles before the menus
        // are checked.
        m.Post("validatelogin.aspx", ("username", m.User), ("password", m.Password));
        home = m.Get("home/Home.aspx");
        Assert.DoesNotContain("Role Editor", home);
        Assert.DoesNotContain("New SOI Build", home);
        Assert.DoesNotContain("SQL Command Center", home);
    }

    [Fact]
    public void BugReportIsCompletedWithAResponseTheSenderSees()
    {
        var admin = Admin();
        var m = Site.Member("Bugsy");
        string subject = Site.Unique("Crash");
        // The report is posted through PostFile with null for its three file arguments.
        Assert.Contains("Bug Report Sent!", m.PostFile("reportbug/addreport.aspx", new[] { ("subject", subject), ("body", "It broke") }, null, null, null));
        // The report row runs id, one column skipped by [^<]*, sender, subject and body. The id is
        // captured, and an empty capture means the row was not found.
        string id = Id(admin.Get("admin/BugReports.aspx"), $@"<tr><td>(\d+)</td><td>[^<]*</td><td>{m.User}</td><td>{subject}</td><td>It broke</td>");
        Assert.NotEqual("", id);

        string response = Site.Unique("Fixed in build ");
        // Completion is posted with the report's id and the response text.
        Assert.Contains("Report Completed", admin.Post("admin/completebugreport.aspx", ("editid", id), ("response", response)));
        // The completed row shows the status, the response and a date in month/day/four-digit-year
        // form.
        Assert.Matches($@"<td>Completed</td><td>{response}</td><td>\d+/\d+/\d{{4}}", admin.Get("admin/BugReports.aspx"));
        // The sender's own bug report page shows the same completed status and response.
        Assert.Contains($"<td>Completed</td><td>{response}</td>", m.Get("reportbug/ReportBug.aspx"));
    }

    [Fact]
    public void ProjectsAreListedWithStatusAndSumsRenamedAndDeleted()
    {
        var admin = Admin();
        string name = Site.Unique("Proj");
        Assert.Contains("New Project Created", admin.Post("admin/addproject.aspx", ("projectname", name)));
        // The lazy .*? stops at the first </tr>, so row.Value holds only this project's row. Its
        // first group is the project key taken from the progress link.
        var row = Regex.Match(admin.Get("admin/Projects.aspx"), $@"<tr><td><a href='../smartsheet/Project_Progress.aspx\?id=(\d+)' style='color: blue'>{name}</a></td>.*?</tr>");
        Assert.True(row.Success);
        // This format spells the month out, drops any leading zero from the day and gives a
        // four-digit year.
        string id = row.Groups[1].Value, today = DateTime.Now.ToString("MMMM d, yyyy");
        // The row names the creator by first name, then user name, then user name again in
        // parentheses.
        Assert.Contains($"&nbsp;Ada&nbsp;{admin.User}&nbsp;({admin.User})", row.Value);
        // A project with no tasks shows the green Complete dot, with today in both date columns
        // around it.
        Assert.Contains($"<td>{today}</td><td style='display: none'>{name}</td><td style='text-align: center;'><img width='25' height='25' src='../images/green-dot.png' title='Complete' /></td><td>{today}</td>", row.Value);
        // This checks that the dot image is actually served, not only referenced.
        Assert.Equal(200, (int)admin.Http.GetAsync("images/green-dot.png").Result.StatusCode);

        // Each progress row ends with its key in a hidden cell. Last() takes the newest, which is
        // the row that assignto just added.
        string LastProgressRow() => Regex.Matches(admin.Get("smartsheet/Project_Progress.aspx?id=" + id), @"<td style='display: none'>(\d+)</td></tr>").Last().Groups[1].Value;
        // Two tasks assigned on the progress page (status Not Started), with days and hours: the list sums them.
        foreach (var (days, hours) in new[] { ("2", "1.5"), ("3", "2.25") })
        {
            // assignto adds a task row for the admin, and editprogressrow then sets that row's
            // days and hours.
            admin.Post("smartsheet/assignto.aspx", ("projectid", id), ("members", admin.Id), ("phase", "1"), ("task", "1"));
            admin.Post("smartsheet/editprogressrow.aspx", ("editid", LastProgressRow()), ("editmembers", admin.Id), ("editdaysassigned", days), ("edithourstocomplete", hours));
        }
        string list = admin.Get("admin/Projects.aspx");
        // The sums trace as days 2 + 3 = 5 and hours 1.5 + 2.25 = 3.75. Not Started tasks turn the
        // dot red and leave the following date cell empty.
        Assert.Contains($"<td style='display: none'>{name}</td><td style='text-align: center;'><img width='25' height='25' src='../images/red-dot.png' title='Not Started' /></td><td></td><td style='text-align: center;'>5</td><td style='text-align: center;'>3.75</td><td style='display: none'>{id}</td>", list);
        // Deleting the newest progress row (3 days, 2.25 hours) redirects back to the project's
        // progress page.
        Assert.Contains($"'../smartsheet/Project_Progress.aspx?id={id}'", admin.Get($"admin/deleteprojectprogress.aspx?id={LastProgressRow()}&projectid={id}"));
        // With the newer row gone, the sums drop to 2 days and 1.5 hours.
        Assert.Contains($"<td style='text-align: center;'>2</td><td style='text-align: center;'>1.5</td><td style='display: none'>{id}</td>", admin.Get("admin/Projects.aspx"));

        // A plain member trying to rename the project is refused.
        Assert.Contains("alert('Access Denied')", Site.Member().Post("admin/editproject.aspx", ("editid", id), ("editprojectname", name + "m")));
        Assert.Contains("'../Admin/Projects.aspx'", admin.Post("admin/editproject.aspx", ("editid", id), ("editprojectname", name + "b")));
        Assert.Contains($"'>{name}b</a>", admin.Get("admin/Projects.aspx"));
        Assert.Contains("Project Deleted", admin.Get("admin/deleteproject.aspx?selid=" + id));
        Assert.DoesNotContain(name, admin.Get("admin/Projects.aspx"));
    }

    [Fact]
    public void PhasesAndStatusesAreAddedRenamedAndDeleted()
    {
        var admin = Admin();
        // One loop covers both lists because they share a pattern. Pages are named Phases and
        // Status, endpoints are add{item}, edit{item} and delete{item}, and the edit field is
        // "edit" plus the field name.
        foreach (var (page, item, field) in new[] { ("Phases", "phase", "phasename"), ("Status", "status", "statusname") })
        {
            string name = Site.Unique(item);
            Assert.Contains($"'../Admin/{page}.aspx'", admin.Post($"admin/add{item}.aspx", (field, name)));
            // The new row's key is its hidden cell.
            string id = Id(admin.Get($"admin/{page}.aspx"), $@"<tr><td>{name}</td><td style='display: none'>(\d+)</td></tr>");
            Assert.NotEqual("", id);
            admin.Post($"admin/edit{item}.aspx", ("editid", id), ("edit" + field, name + "b"));
            Assert.Contains($"<tr><td>{name}b</td><td style='display: none'>{id}</td></tr>", admin.Get($"admin/{page}.aspx"));
            // The delete response itself is not checked; only its effect on the list is.
            admin.Get($"admin/delete{item}.aspx?selid={id}");
            Assert.DoesNotContain(name, admin.Get($"admin/{page}.aspx"));
        }
    }

    [Fact]
    public void TasksAreListedByNumberWithTheirPhase()
    {
        var admin = Admin();
        string phase = Site.Unique("Phase"), t3 = Site.Unique("Three"), t20 = Site.Unique("Twenty");
        admin.Post("admin/addphase.aspx", ("phasename", phase));
        // The new phase's key is scraped from the task group picker on the Tasks page.
        string phaseId = Id(admin.Get("admin/Tasks.aspx"), $@"<option value='(\d+)'>{phase}</option>");
        Assert.Contains("'../Admin/Tasks.aspx'", admin.Post("admin/addtask.aspx", ("tasknumber", "20"), ("taskname", t20), ("taskgroup", phaseId)));
        // Task 3 goes under group 1, which the list is expected to show as Project Start.
        admin.Post("admin/addtask.aspx", ("tasknumber", "3"), ("taskname", t3), ("taskgroup", "1"));
        string id3 = Id(admin.Get("admin/Tasks.aspx"), $@"<tr><td>3</td><td>{t3}</td><td>Project Start</td><td style='display: none'>1</td><td style='display: none'>(\d+)</td></tr>");
        Assert.NotEqual("", id3);

        // The edit keeps number and name and only moves task 3 into the new phase.
        admin.Post("admin/edittask.aspx", ("editid", id3), ("edittasknumber", "3"), ("edittaskname", t3), ("edittaskgroup", phaseId));
        string list = admin.Get("admin/Tasks.aspx");
        Assert.Contains($"<tr><td>3</td><td>{t3}</td><td>{phase}</td>", list);
        // Tasks list in numeric order, so 3 comes before 20 even though 20 was added first. A text
        // sort would put "20" before "3".
        Assert.True(list.IndexOf(t3) < list.IndexOf(t20));
        Assert.Contains($"<tr><td>20</td><td>{t20}</td><td>{phase}</td>", list);
        admin.Get("admin/deletetask.aspx?selid=" + id3);
        Assert.DoesNotContain(t3, admin.Get("admin/Tasks.aspx"));
    }

    [Fact]
    public void AnnouncementsShowOnHomeOnlyWhileTheirDatesIncludeNow()
    {
        var admin = Admin();
        var m = Site.Member();
        string now = Site.Unique("Now"), old = Site.Unique("Old");
        // A window from yesterday to tomorrow contains the present moment. The second
        // announcement's window lies wholly in the past.
        string from = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), to = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
        // Dates are posted as yyyy-MM-dd, and the list shows them as MM/dd/yyyy.
        Assert.Contains("'../admin/announcements.aspx'", admin.Post("admin/newannouncement.aspx", ("announcement", now), ("startdatetime", from), ("enddatetime", to)));
        admin.Post("admin/newannouncement.aspx", ("announcement", old), ("startdatetime", "2020-01-01"), ("enddatetime", "2020-01-31"));
        string list = admin.Get("admin/announcements.aspx");
        Assert.Contains($"<tr><td>{old}</td><td>01/01/2020</td><td>01/31/2020</td>", list);
        string home = m.Get("home/Home.aspx");
        Assert.Contains(now, home);
        Assert.DoesNotContain(old, home);

        // Both keys are read from the list fetched before any edit. The edit moves the old
        // announcement into the current window.
        string oldId = Id(list, $@"<tr><td>{old}</td><td>[^<]*</td><td>[^<]*</td><td style='display: none'>(\d+)</td>");
        Assert.Contains("Announcement Updated", admin.Post("admin/editannouncement.aspx", ("editid", oldId), ("editannouncement", old + "b"), ("editstartdatetime", from), ("editenddatetime", to)));
        string nowId = Id(list, $@"<tr><td>{now}</td><td>[^<]*</td><td>[^<]*</td><td style='display: none'>(\d+)</td>");
        // Deleting the current announcement means that only the edited one should now show on
        // home.
        Assert.Contains("Announcement Deleted", admin.Get("admin/deleteannouncement.aspx?selid=" + nowId));
        home = m.Get("home/Home.aspx");
        Assert.Contains(old + "b", home);
        Assert.DoesNotContain(now, home);
    }

    /// <summary>
    /// Runs SQL as a postback. The hidden inputs from a fresh GET of the page are sent back
    /// together with the query text area and the Run Query button, under their full control names.
    /// </summary>
    static string Query(Site admin, string sql)
    {
        var fields = Site.Hidden(admin.Get("admin/sqlcommandcenter.aspx"))
            .Append(("ctl00$ContentPlaceHolder1$QueryTextArea", sql)).Append(("ctl00$ContentPlaceHolder1$querybutton", "Run Query")).ToArray();
        return admin.Post("admin/sqlcommandcenter.aspx", fields);
    }

    [Fact]
    public void SqlCommandCenterRunsSelectAndUpdateAndKeepsHistory()
    {
        var admin = Admin();
        string name = Site.Unique("sqlphase");
        admin.Post("admin/addphase.aspx", ("phasename", name));
        // Renames the phase by SQL and expects the success alert rather than a result grid.
        string update = $"UPDATE Smartsheet_Phases SET phasename='{name}X' WHERE phasename='{name}'";
        Assert.Contains("alert('Query Successful')", Query(admin, update));
        string select = $"select id, phasename from Smartsheet_Phases where phasename='{name}X'";
        // Column names come back upper-cased in the header row, with one hoverrow per result row.
        Assert.Matches($@"<tr class='headerrow'><th>ID</th><th>PHASENAME</th></tr><tr class='hoverrow'><td>\d+</td><td>{name}X</td></tr></table>", Query(admin, select));
        // Selecting from a table that does not exist gives a dedicated alert.
        Assert.Contains("alert('Table does not exist!')", Query(admin, "select * from " + Site.Unique("NoSuchTable")));
        // The history lists past queries, each followed by "|".
        string history = admin.Get("admin/gethistory.aspx");
        Assert.Contains(select + "|", history);
        Assert.Contains(update + "|", history);
    }

    [Fact]
    public void SqlCommandCenterTakesQueriesOverSeveralLinesAndShowsErrors()
    {
        var admin = Admin();
        string name = Site.Unique("lines");
        admin.Post("admin/addphase.aspx", ("phasename", name));
        // CR LF line breaks inside the query are accepted, for select as well as update.
        Assert.Contains($"<td>{name}</td>", Query(admin, $"select *\r\nfrom Smartsheet_Phases\r\nwhere phasename='{name}'"));
        Assert.Contains("alert('Query Successful')", Query(admin, $"update Smartsheet_Phases\r\nset phasename='{name}Y'\r\nwhere phasename='{name}'"));
        // A value holding "select" is no select, and markup in a value shows as text.
        Assert.Contains("alert('Query Successful')", Query(admin, $"update Smartsheet_Phases set phasename='<b>selected {name}</b>' where phasename='{name}Y'"));
        // The like pattern finds the row by its unique part, and the stored markup comes back
        // HTML-encoded.
        Assert.Contains($"<td>&lt;b&gt;selected {name}&lt;/b&gt;</td>", Query(admin, $"select phasename from Smartsheet_Phases where phasename like '%{name}%'"));
        // The database error is put into a script alert. The pattern only asks that the bad
        // column's name appears in it, with no quote or line break inside the message.
        Assert.Matches(@"<script>alert\('Error: [^'\r\n]*nocolumn[^'\r\n]*'\)</script>", Query(admin, "update Smartsheet_Phases set nocolumn=1"));
    }

    [Fact]
    public void AdminPagesDenyMembersWhoAreNoAdmins()
    {
        var m = Site.Member();
        // Each list page is fetched as a plain member, and admin pages are named in the case the
        // tests use elsewhere.
        foreach (var page in new[] { "EditMembers", "Permissions", "BugReports", "Projects", "announcements", "Phases", "Status", "Tasks", "sqlcommandcenter" })
        {
            string html = m.Get($"Admin/{page}.aspx");
            Assert.Contains("alert('Access Denied')", html);
            // Finding no hidden key cells shows that no data rows are sent along with the alert.
            Assert.DoesNotContain("<td style='display: none'>", html);
        }
        // Each grant page is tried with the member's own key.
        foreach (var (page, field) in new[] { ("addadminrow", "members"), ("addcatadminrow", "members2"), ("addsoibuildrow", "members3") })
            Assert.Contains("alert('Access Denied')", m.Post($"admin/{page}.aspx", (field, m.Id)));
        // Direct SQL confirms that no grant was stored. ifnull turns absent CAT and SOI roles into
        // 0, and the columns come back joined by "|".
        Assert.Equal("0|0|0", Site.Sql($"select userroles, ifnull(catroles, 0), ifnull(soibuilds, 0) from MEMBERS where id={m.Id}"));
    }
}
