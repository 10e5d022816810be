/*
 * Covers the member pages through Site sessions: profile details and their update, password
 * change, the profile photo, the members list and bug reports with a screenshot. Each test makes
 * its own members and unique names, and checks both the pages and the stored files fetched back
 * over HTTP.
 */
using System.Text.RegularExpressions;

namespace PELVOZA.Tests;

public class ProfileTests
{
    // The smallest PNG: one transparent pixel.
    static readonly byte[] Png = Convert.FromHexString("89504E470D0A1A0A0000000D49484452000000010000000108060000001F15C4890000000D49444154789C6360F8CF00000301010018DD8DB00000000049454E44AE426082");

    [Fact]
    public void ProfileShowsAndUpdatesDetailsAndRefusesTakenUsernameOrEmail()
    {
        var s = Site.Member("Paula", "Prof");
        var other = Site.Member();
        string page = s.Get("profile/Profile.aspx");
        Assert.Contains("Username: " + s.User, page);
        Assert.Contains("Name: Paula&nbsp;Prof", page);
        Assert.Contains("Email: " + s.Email, page);
        Assert.Contains("../images/blank-profile-picture.png", page);
        Assert.Contains("action=\"updateprofiledata.aspx\"", page);

        // The username is sent in upper case and is still refused, so the taken-name check ignores
        // case.
        Assert.Contains("New Username Already In Use", s.Post("profile/updateprofiledata.aspx", ("username", other.User.ToUpper()), ("firstname", "X"), ("lastname", "Y"), ("email", "free" + s.Email)));
        Assert.Contains("New E-mail Address Already In Use", s.Post("profile/updateprofiledata.aspx", ("username", s.User), ("firstname", "X"), ("lastname", "Y"), ("email", other.Email)));

        string renamed = s.User + "n";
        // A new username, name and e-mail all pass the checks, and the following reads show the
        // new values.
        Assert.Contains("Profile Updated", s.Post("profile/updateprofiledata.aspx", ("username", renamed), ("firstname", "Paola"), ("lastname", "Proff"), ("email", "n" + s.Email)));
        page = s.Get("profile/Profile.aspx");
        Assert.Contains("Username: " + renamed, page);
        Assert.Contains("Name: Paola&nbsp;Proff", page);
        Assert.Contains("Email: n" + s.Email, page);
        // The signed-in user's name in the page header also shows the new username.
        Assert.Contains("usertext\">" + renamed + "<", page);
    }

    [Fact]
    public void ChangePasswordNeedsTheCurrentOneAndReplacesIt()
    {
        var s = Site.Member();
        Assert.Contains("Current Password Incorrect!", s.Post("profile/changepassword.aspx", ("current_password", "wrong"), ("password", "new1")));
        Assert.Contains("Password Changed", s.Post("profile/changepassword.aspx", ("current_password", s.Password), ("password", "new1")));
        // After the change the old password no longer logs in, and the new one leads to
        // home/Home.aspx.
        Assert.Contains("Invalid Password!", new Site().Post("validatelogin.aspx", ("username", s.User), ("password", s.Password)));
        Assert.Contains("home/Home.aspx", new Site().Post("validatelogin.aspx", ("username", s.User), ("password", "new1")));
    }

    [Fact]
    public void SavedPhotoIsWrittenAndShown()
    {
        var s = Site.Member();
        // The photo is sent as a base64 data URL in the hidden field, along with the page's hidden
        // fields and the Save Photo button.
        var fields = Site.Hidden(s.Get("profile/Profile.aspx"))
            .Append(("ctl00$ContentPlaceHolder1$hfImageData", "data:image/png;base64," + Convert.ToBase64String(Png)))
            .Append(("ctl00$ContentPlaceHolder1$btnSave", "Save Photo")).ToArray();
        Assert.Contains("File Saved", s.Post("profile/Profile.aspx", fields));
        // The saved file's name is read from the image src on the profile page; it must end in
        // .png.
        string photo = Regex.Match(s.Get("profile/Profile.aspx"), "src='\\.\\./profileimages/([^']+\\.png)'").Groups[1].Value;
        Assert.NotEmpty(photo);
        // The served file must equal the uploaded bytes exactly.
        Assert.Equal(Png, s.Http.GetByteArrayAsync("profileimages/" + photo).Result);
        Assert.Contains("../profileimages/" + photo, s.Get("members/Members.aspx"));
    }

    [Fact]
    public void MembersListsEveryoneButSiteadminByLastThenFirstName()
    {
        // Registers a siteadmin account so that the list's exclusion of it is tested; the result
        // is not checked.
        new Site().Post("getregisterdata.aspx", ("username", "siteadmin"), ("firstname", "Site"), ("lastname", "Admin"), ("email", Site.Unique("sa") + "@example.com"), ("password", "x"));
        string last = Site.Unique("Ord");
        var bo = Site.Member("Bo", last + "b");
        var al = Site.Member("Al", last + "b");
        var first = Site.Member("Zoe", last + "a");
        string page = first.Get("members/Members.aspx");
        // Members are ordered by last name, then first name: the "a" last name comes first, then
        // Al before Bo, who share the "b" last name.
        int a = page.IndexOf(first.User + "<br/>Zoe&nbsp;" + last + "a<br/>" + first.Email);
        int b = page.IndexOf(al.User + "<br/>Al&nbsp;");
        int c = page.IndexOf(bo.User + "<br/>Bo&nbsp;");
        // The page is passed as the message, so a failure shows what was listed.
        Assert.True(a >= 0 && a < b && b < c, page);
        Assert.Contains("../images/blank-profile-picture.png", page);
        Assert.DoesNotContain(">siteadmin<br/>", page);

        // Signed out, the page asks to sign in and shows no member.
        page = new Site().Get("members/Members.aspx");
        Assert.Contains("Session Timeout", page);
        Assert.DoesNotContain(first.User, page);
    }

    [Fact]
    public void BugReportIsListedWithScreenshotAndTakenFileNameIsRefusedWithoutOverwrite()
    {
        var s = Site.Member();
        string shot = Site.Unique("shot") + ".png";
        // The second screenshot adds three bytes, so a byte comparison shows whether the first
        // file was overwritten.
        byte[] firstShot = Png, secondShot = Png.Concat(new byte[] { 1, 2, 3 }).ToArray();
        string subject = Site.Unique("Crash");
        Assert.Contains("Bug Report Sent!", s.PostFile("reportbug/addreport.aspx", new[] { ("subject", subject), ("body", "It <broke>") }, "screenshot", shot, firstShot));
        string page = s.Get("reportbug/ReportBug.aspx");
        Assert.Contains("enctype=\"multipart/form-data\" action=\"addreport.aspx\"", page);
        // The body is HTML escaped, and the screenshot links to ../screenshots/<name>.
        Assert.Matches("<td>" + subject + "</td><td>It &lt;broke&gt;</td><td><a [^>]*\\.\\./screenshots/" + shot + "[^>]*>" + shot + "</a></td><td>In Progress</td>", page);
        Assert.Equal(firstShot, s.Http.GetByteArrayAsync("screenshots/" + shot).Result);

        // The same file name is refused, the stored file keeps the first bytes and the second
        // report is not listed.
        string again = s.PostFile("reportbug/addreport.aspx", new[] { ("subject", subject + "2"), ("body", "b") }, "screenshot", shot, secondShot);
        Assert.Contains("A file with that name is already in use", again);
        Assert.Equal(firstShot, s.Http.GetByteArrayAsync("screenshots/" + shot).Result);
        Assert.DoesNotContain(subject + "2", s.Get("reportbug/ReportBug.aspx"));
        // Another member's list does not show this member's report.
        Assert.DoesNotContain(subject, Site.Member().Get("reportbug/ReportBug.aspx"));
    }
}
