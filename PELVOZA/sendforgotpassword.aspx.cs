/*
 * Emails a member's username and password to the address posted from the recovery form. Page_Load
 * looks the email up in MEMBERS. For each matching row it restores the stored password with
 * decrypt, builds an HTML message, and sends it through SmtpClient using a fixed sender account
 * and the SMTPPassword app setting. A successful send writes an alert and a redirect to
 * Default.aspx. An unknown email gets an alert and a script that goes back a page.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net;

namespace PELVOZA
{
    public class sendforgotpassword : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            string email = forms["email"];

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            SqlCommand cmd = new SqlCommand("SELECT * from MEMBERS where email=@email");
            cmd.Parameters.AddWithValue("@email", email ?? "");
            cmd.Connection = connection;
            SqlDataReader reader = cmd.ExecuteReader();

            if (reader.HasRows)
            {
                // Each row with this email gets its own message, alert and redirect script.
                while (reader.Read())
                {
                    string username = reader["username"].ToString();
                    string pass = reader["password"].ToString();
                    string firstname = reader["firstname"].ToString();
                    string lastname = reader["lastname"].ToString();

                    // decrypt adds 2 to each character code, reversing the encoding applied at
                    // registration, so the plain password goes into the mail body.
                    pass = decrypt(pass);

                    //send email
                    string ToEmail;
                    string fromemail;

                    ToEmail = email;
                    fromemail = "recovery@mail.example";

                    MailMessage oMessage = new MailMessage(fromemail, ToEmail);
                    oMessage.Subject = "Username/Password Recovery";

                    oMessage.Body = "Greetings " + firstname + " " + lastname + ",<br/>" +
                                "Someone requested username/password recovery using this e-mail address.<br/><br/>" +
                                "Username: " + username + "<br/>" +
                                "Password: " + pass + "<br/><br/>" +
                                "We hope this helps you log back into the website. Have a nice day."
                                ;
                    // The body uses <br/> tags, so it must be sent as HTML for its line breaks to
                    // show.
                    oMessage.IsBodyHtml = true;

                    // The parameterless constructor takes host and port from the application's
                    // mail settings configuration; only the credentials are set in code.
                    SmtpClient smtp = new SmtpClient();
                    NetworkCredential SMTPUserInfo = new NetworkCredential("recovery@mail.example", ConfigurationManager.AppSettings["SMTPPassword"]);
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = SMTPUserInfo;
                    try
                    {
                        smtp.Send(oMessage);

                        Response.Write("<script>alert('Recovery Submitted. E-mail may be sent to your Junk folder.')</script>");
                        Response.Write("<script>window.location.href='Default.aspx'</script>");
                    }
                    catch (Exception caught) //ERROR
                    {
                        // A failed send is rethrown, so the user gets an error instead of the
                        // success alert.
                        throw caught;
                    }
                }
            }
            else
            {
                Response.Write("<script>alert('Error: Email not Registered')</script>");
                Response.Write("<script>history.back()</script>");
            }
            connection.Dispose();



        }
        /// <summary>
        /// Adds 2 to each character code, so a stored "_`a" (95, 96, 97) becomes "abc" (97, 98,
        /// 99). An empty string returns empty.
        /// </summary>
        private string decrypt(string str)
        {
            string endecrypted = string.Empty;
            char[] array = str.ToCharArray();
            foreach (var item in array)
            {
                int a = item;
                a += 2;
                endecrypted += ((char)a).ToString();
            }
            return endecrypted;
        }
    }
}
