/*
 * Registers a new member from a posted form. Page_Load reads the username, first and last name,
 * email and password, and encodes the password with encrypt. It then checks MEMBERS for a taken
 * username and then for a taken email, answering either with an alert and a script that goes back
 * a page. Only when both are free is a row inserted, with userroles and the second flag column at
 * 0, and the browser is sent to Default.aspx. The sign-in and recovery pages read the stored
 * password back and undo the encoding.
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
    public class getregisterdata : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            string username = forms["username"];
            string firstname = forms["firstname"];
            string lastname = forms["lastname"];
            string email = forms["email"];
            string pass = forms["password"];

            // Missing form fields become "" only at the queries below. The password is encoded
            // before that fallback, so encrypt receives the raw field value and needs it to be
            // present.
            pass = encrypt(pass);

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            SqlCommand cmd = new SqlCommand("SELECT * from MEMBERS where username=@username");
            cmd.Parameters.AddWithValue("@username", username ?? "");
            cmd.Connection = connection;
            SqlDataReader reader = cmd.ExecuteReader();

            // The username check runs first, so a taken username ends the request before the email
            // is looked at.
            if (reader.HasRows)
            {
                Response.Write("<script>alert('Error: Username Already In Use')</script>");
                Response.Write("<script>history.back()</script>");
            }
            else
            {
                // Each earlier connection is disposed only on the path that moves on to the next
                // query.
                connection.Dispose();
                SqlConnection connection2 = new SqlConnection(connectionString);
                connection2.Open();
                SqlCommand cmd2 = new SqlCommand("SELECT * from MEMBERS where email=@email");
                cmd2.Parameters.AddWithValue("@email", email ?? "");
                cmd2.Connection = connection2;
                SqlDataReader reader2 = cmd2.ExecuteReader();

                if (reader2.HasRows)
                {
                    Response.Write("<script>alert('Error: E-mail Address Already In Use')</script>");
                    Response.Write("<script>history.back()</script>");
                }
                else
                {
                    connection2.Dispose();
                    SqlConnection connection3 = new SqlConnection(connectionString);
                    // New members start with userroles 0 and the second flag column 0, so the
                    // header shows them no admin menu and no extra link.
                    SqlCommand cmd3 = new SqlCommand("INSERT INTO MEMBERS (username,firstname,lastname,email,password,userroles,smartsheet) VALUES (@username,@firstname,@lastname,@email,@password,0,0)", connection3);
                    cmd3.Parameters.AddWithValue("@username", username ?? "");
                    cmd3.Parameters.AddWithValue("@firstname", firstname ?? "");
                    cmd3.Parameters.AddWithValue("@lastname", lastname ?? "");
                    cmd3.Parameters.AddWithValue("@email", email ?? "");
                    cmd3.Parameters.AddWithValue("@password", pass ?? "");

                    connection3.Open();

                    cmd3.ExecuteNonQuery();

                    connection3.Dispose();

                    Response.Write("<script>alert('New Member Created! Welcome!')</script>");
                    Response.Write("<script>window.location.href='Default.aspx'</script>");
                }
            }
        }
        /// <summary>
        /// Shifts every character code down by 2, one character at a time. For example, "abc" (97,
        /// 98, 99) becomes "_`a" (95, 96, 97), and decrypt on the sign-in and recovery pages adds
        /// the 2 back. str must not be null; an empty string returns empty.
        /// </summary>
        private string encrypt(string str)
        {
            string endecrypted = string.Empty;
            char[] array = str.ToCharArray();
            foreach (var item in array)
            {
                int a = item;
                a -= 2;
                endecrypted += ((char)a).ToString();
            }
            return endecrypted;

        }
    }
}
