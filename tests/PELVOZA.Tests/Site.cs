/*
 * Test client for the running web program: each Site owns one HttpClient and cookie container, so
 * one instance stands for one browser session. The server address comes from PELVOZA_URL and the
 * database file from PELVOZA_DB. Requests block on .Result and return the response body as text.
 * Sql runs the sqlite3 tool for setup and checks.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace PELVOZA.Tests;

// A browser's view of the running program: one cookie jar per member, plain form posts.
public class Site
{
    /// <summary>
    /// Trailing slashes are trimmed and one is added back. Relative paths such as "home/Home.aspx"
    /// then resolve under the base instead of replacing its last segment.
    /// </summary>
    public static readonly string Url = (Environment.GetEnvironmentVariable("PELVOZA_URL") ?? "http://127.0.0.1:8080").TrimEnd('/') + "/";
    public static readonly string Db = Environment.GetEnvironmentVariable("PELVOZA_DB");
    static int counter;

    public readonly HttpClient Http;
    public string User, Password = "secret1", Email;

    public Site()
    {
        Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromMinutes(3) };
    }

    /// <summary>
    /// The last eight digits of the clock ticks are followed by a counter shared by all instances.
    /// For example, prefix "u", ticks ending 12345678 and counter 3 give "u123456783".
    /// </summary>
    public static string Unique(string prefix) => prefix + DateTime.Now.Ticks % 100000000 + Interlocked.Increment(ref counter);

    public string Get(string path) => Http.GetStringAsync(path).Result;

    public string Post(string path, params (string, string)[] fields) =>
        Http.PostAsync(path, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))).Result.Content.ReadAsStringAsync().Result;

    public string PostFile(string path, (string, string)[] fields, string fileField, string fileName, byte[] data)
    {
        var form = new MultipartFormDataContent();
        foreach (var (k, v) in fields) form.Add(new StringContent(v), k);
        // With a null fileField only the text fields are posted.
        if (fileField != null) form.Add(new ByteArrayContent(data), fileField, fileName);
        return Http.PostAsync(path, form).Result.Content.ReadAsStringAsync().Result;
    }

    // The hidden fields that a server form posts back.
    public static (string, string)[] Hidden(string html) =>
        Regex.Matches(html, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .Select(m => (m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value))).ToArray();

    // Registers a new member and signs in with the password.
    public static Site Member(string first = "Pat", string last = null)
    {
        var s = new Site { User = Unique("u") };
        s.Email = s.User + "@example.com";
        s.Post("getregisterdata.aspx", ("username", s.User), ("firstname", first), ("lastname", last ?? s.User), ("email", s.Email), ("password", s.Password));
        Assert.Contains("home/Home.aspx", s.Post("validatelogin.aspx", ("username", s.User), ("password", s.Password)));
        return s;
    }

    public string Id => Sql($"select id from MEMBERS where username='{User}'");

    // Acting as the DBA on the SQLite file, as the README's first-admin step does.
    public static string Sql(string sql)
    {
        // ".timeout 5000" lets sqlite3 wait up to five seconds while the database is locked. Rows
        // print with "|" between columns, and the trailing newline is trimmed.
        var p = Process.Start(new ProcessStartInfo("sqlite3", new[] { "-cmd", ".timeout 5000", Db, sql }) { RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output.Trim();
    }
}
