/*
 * Checks the password-recovery form against the mail files found in a "mail" folder beside the
 * database. A registered address gets exactly one message with the username and password. An
 * unknown address is refused and gets no message.
 */
namespace PELVOZA.Tests;

public class RecoveryTests
{
    static string MailFolder => Path.Combine(Path.GetDirectoryName(Site.Db), "mail");

    /// <summary>
    /// Reads every file in the folder and keeps those addressed to the email. A missing folder
    /// gives an empty array, so the no-mail check also holds before any mail exists.
    /// </summary>
    static string[] MailTo(string email) =>
        Directory.Exists(MailFolder) ? Directory.GetFiles(MailFolder).Select(File.ReadAllText).Where(m => m.Contains("To: " + email)).ToArray() : new string[0];

    [Fact]
    public void RecoveryMailsUsernameAndPasswordToTheMember()
    {
        var s = Site.Member();
        string answer = new Site().Post("sendforgotpassword.aspx", ("email", s.Email));
        Assert.Contains("Recovery Submitted", answer);
        string mail = Assert.Single(MailTo(s.Email));
        Assert.Contains("Subject: Username/Password Recovery", mail);
        Assert.Contains("Username: " + s.User, mail);
        Assert.Contains("Password: " + s.Password, mail);
    }

    [Fact]
    public void UnknownEmailIsRefusedAndSendsNothing()
    {
        string email = Site.Unique("nobody") + "@example.com";
        Assert.Contains("Email not Registered", new Site().Post("sendforgotpassword.aspx", ("email", email)));
        Assert.Empty(MailTo(email));
    }
}
