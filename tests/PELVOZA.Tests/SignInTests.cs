/*
 * Drives sign-in over HTTP through Site clients, each with its own cookies. The tests cover
 * registration and its duplicate checks, password sign-in, sign-in from a client-certificate
 * header, logout and the admin-only menu. Every test makes fresh names with Site.Unique, so
 * repeated runs against the same database do not collide with earlier members.
 */
namespace PELVOZA.Tests;

public class SignInTests
{
    [Fact]
    public void RegisterCreatesMemberThatSignsInAndRefusesDuplicates()
    {
        var s = new Site { User = Site.Unique("r") };
        string email = s.User + "@example.com";
        Assert.Contains("New Member Created", s.Post("getregisterdata.aspx", ("username", s.User), ("firstname", "Robin"), ("lastname", "Reg"), ("email", email), ("password", "pw1")));
        Assert.Contains("home/Home.aspx", s.Post("validatelogin.aspx", ("username", s.User), ("password", "pw1")));
        // The upper-cased name is refused, so the username check ignores case. The email differs
        // here, so only the username clashes; the next post reverses this to hit the email check
        // alone.
        Assert.Contains("Username Already In Use", s.Post("getregisterdata.aspx", ("username", s.User.ToUpper()), ("firstname", "A"), ("lastname", "B"), ("email", "other" + email), ("password", "x")));
        Assert.Contains("E-mail Address Already In Use", s.Post("getregisterdata.aspx", ("username", s.User + "x"), ("firstname", "A"), ("lastname", "B"), ("email", email), ("password", "x")));
    }

    [Fact]
    public void PasswordSignInGreetsByFirstNameAndRefusesWrongPasswordOrUser()
    {
        var s = Site.Member("Greta");
        Assert.Contains("Greta", s.Get("home/Home.aspx"));
        // A second client has no session cookie, so the refusals are tested without touching s's
        // signed-in session. That same client then lands on the timeout page.
        var other = new Site();
        Assert.Contains("Invalid Password!", other.Post("validatelogin.aspx", ("username", s.User), ("password", "wrong")));
        Assert.Contains("Invalid Username!", other.Post("validatelogin.aspx", ("username", s.User + "nobody"), ("password", "x")));
        Assert.Contains("Session Timeout", other.Get("home/Home.aspx"));
    }

    [Fact]
    public void CacSignInCreatesMemberOnceAndSignsIn()
    {
        // Unique("") gives an all-digit id. It goes into the subject DN after the last and given
        // names. Two visits with the same DN must both reach the home page.
        string cacid = Site.Unique("");
        string last = "DOE" + cacid;
        for (int visit = 0; visit < 2; visit++)
        {
            var s = new Site();
            s.Http.DefaultRequestHeaders.Add("X-SSL-Client-SubjectDN", "CN=" + last + ".JOHN.A." + cacid + ",OU=X");
            Assert.Contains("home/Home.aspx", s.Get("Default.aspx"));
            Assert.Contains("JOHN", s.Get("home/Home.aspx"));
        }
        // sqlite3 prints columns joined by "|". A count of 1 shows the second visit reused the
        // first member rather than adding one. The username is "J" followed by the last name.
        Assert.Equal("1|J" + last, Site.Sql($"select count(*), username from MEMBERS where cacid='{cacid}'"));
    }

    [Fact]
    public void LogoutEndsTheSession()
    {
        var s = Site.Member();
        Assert.Contains("Default.aspx", s.Get("logout.aspx"));
        Assert.Contains("Session Timeout", s.Get("home/Home.aspx"));
    }

    [Fact]
    public void AdminMenuShowsOnlyForSiteAdmins()
    {
        var plain = Site.Member();
        var admin = Site.Member();
        // The role is changed in the database after registration, so the admin signs in again
        // before the home page is checked.
        Site.Sql($"update MEMBERS set USERROLES=1 where username='{admin.User}'");
        admin.Post("validatelogin.aspx", ("username", admin.User), ("password", admin.Password));
        string home = admin.Get("home/Home.aspx");
        Assert.Contains("SQL Command Center", home);
        Assert.Contains(admin.User, home);
        Assert.DoesNotContain("SQL Command Center", plain.Get("home/Home.aspx"));
    }
}
