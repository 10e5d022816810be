/*
 * Signs a visitor in from a client-certificate subject passed in a request header, and creates a
 * member row on the first visit. Page_Load finds the header and splits its first field into last
 * name, first name and CACID. It then looks the CACID up in MEMBERS. A match copies that row's id,
 * username and userroles into the UserName, UserID and UserRole session keys. With no match, a new
 * member is inserted and its row is read back to get the id. Either way a script redirect sends
 * the browser to home/Home.aspx, and the header master page relies on those three session keys.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELVOZA
{
    public class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strCertificateId = "";
            // Every header is checked, and a later name containing "SubjectDN" (any case)
            // overwrites an earlier one, so the last matching header supplies the value. With no
            // such header the string stays empty and nothing below runs.
            for (int i = 0; i < Request.Headers.Count; i++)
            {
                string key = Request.Headers.GetKey(i);
                string value = Request.Headers.Get(i);
                bool subjectdncheck = key.IndexOf("SubjectDN", StringComparison.OrdinalIgnoreCase) >= 0;
                if (subjectdncheck == true)
                {
                    strCertificateId = Request.Headers.Get(i);
                }
            }

            if (strCertificateId != "")
            {
                // Only the first comma-separated field is used, and its text after the first '='
                // must be dot-separated. For example, "CN=LAST.FIRST.MID.123,OU=X" gives CN[1] =
                // "LAST.FIRST.MID.123" and an nsplit of four parts.
                string[] subject = strCertificateId.Split(',');
                
                string[] CN = subject[0].Split('=');
                string[] nsplit = CN[1].Split('.');
                string Lastname = "";
                string Firstname = "";
                string CACID = "";
                
                // The part count chooses where the CACID sits. Three parts take the third and four
                // parts take the fourth, skipping the middle name. Any other count takes the
                // fifth, which needs at least five parts.
                if (nsplit.Length == 3)
                {
                    Lastname = nsplit[0];
                    Firstname = nsplit[1];
                    CACID = nsplit[2];
                }
                else if (nsplit.Length == 4) //MIDDLENAME IS INCLUDED
                {
                    Lastname = nsplit[0];
                    Firstname = nsplit[1];
                    CACID = nsplit[3];
                }
                else
                {
                    Lastname = nsplit[0];
                    Firstname = nsplit[1];
                    CACID = nsplit[4];
                }
                

                // The generated username is the first character of the first name plus the trimmed
                // last name, so "LAST.FIRST.123" yields "FLAST". Firstname must be non-empty for
                // Substring to succeed.
                string FirstInital = Firstname.Substring(0, 1);
                Lastname = Lastname.Trim();

                string username = FirstInital + Lastname;

                string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                SqlConnection connection = new SqlConnection(connectionString);
                connection.Open();
                SqlCommand cmd = new SqlCommand("SELECT * from MEMBERS where CACID=@cacid");
                cmd.Parameters.AddWithValue("@cacid", CACID);
                cmd.Connection = connection;
                SqlDataReader reader = cmd.ExecuteReader();

                // For an existing member the stored username replaces the generated one. If
                // several rows share the CACID, each pass overwrites the session values, so the
                // last row wins.
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        string id = reader["id"].ToString();
                        string userroles = reader["userroles"].ToString();
                        username = reader["username"].ToString();
                        Session["UserName"] = username;
                        Session["UserID"] = id;
                        Session["UserRole"] = userroles;

                        Response.Write("<script>window.location.href='home/Home.aspx'</script>");
                    }
                }
                else //CAC ID DOESN'T EXIST, NEED TO CREATE THEIR USERNAME AS FIRST INITIAL LAST NAME INPUT THEM INTO DATABASE
                {
                    // New members get userroles 0 and the second flag column 0. A separate
                    // connection is used because the first connection still has its reader open.
                    SqlConnection connection2 = new SqlConnection(connectionString);
                    SqlCommand cmd2 = new SqlCommand("INSERT INTO MEMBERS (username,firstname,lastname,cacid,userroles,smartsheet) VALUES (@username,@firstname,@lastname,@cacid,0,0)", connection2);
                    cmd2.Parameters.AddWithValue("@username", username);
                    cmd2.Parameters.AddWithValue("@firstname", Firstname);
                    cmd2.Parameters.AddWithValue("@lastname", Lastname);
                    cmd2.Parameters.AddWithValue("@cacid", CACID);
                    connection2.Open();
                    cmd2.ExecuteNonQuery();
                    connection2.Dispose();

                    // The new row is read back by CACID only to learn the id the database
                    // assigned. The session keeps the generated username rather than a stored one.
                    SqlConnection connection3 = new SqlConnection(connectionString);
                    connection3.Open();
                    SqlCommand cmd3 = new SqlCommand("SELECT * from MEMBERS where CACID=@cacid");
                    cmd3.Parameters.AddWithValue("@cacid", CACID);
                    cmd3.Connection = connection3;
                    SqlDataReader reader3 = cmd3.ExecuteReader();

                    while (reader3.Read())
                    {
                        string id = reader3["id"].ToString();
                        string userroles = reader3["userroles"].ToString();
                        
                        Session["UserName"] = username;
                        Session["UserID"] = id;
                        Session["UserRole"] = userroles;
                    }
                    connection3.Dispose();
                    Response.Write("<script>window.location.href='home/Home.aspx'</script>");

                }
                // The first connection is disposed only here, after whichever branch ran.
                connection.Dispose();
            }
        }
    }
}
