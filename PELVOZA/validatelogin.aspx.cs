/*
 * Checks a posted username and password against MEMBERS. The stored password is decoded with
 * decrypt and compared to the submitted one. A match fills the UserName, UserID and UserRole
 * session keys and script-redirects to home/Home.aspx. A wrong password or an unknown username
 * produces an alert and a script that goes back a page.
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
    public class validatelogin : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            string username = forms["username"];
            string pass = forms["password"];
            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            SqlCommand cmd = new SqlCommand("SELECT * from MEMBERS where username=@username");
            cmd.Parameters.AddWithValue("@username", username ?? "");
            cmd.Connection = connection;
            SqlDataReader reader = cmd.ExecuteReader();

            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    string id = reader["id"].ToString();
                    string userroles = reader["userroles"].ToString();
                    string rightpass = reader["password"].ToString();

                    rightpass = decrypt(rightpass);
                    // The comparison is exact and case-sensitive. A missing password field is null
                    // and never matches, so it reports Invalid Password.
                    if (rightpass == pass)
                    {
                        // The session keeps the username as it was typed, not the value read from
                        // the row.
                        Session["UserName"] = username;
                        Session["UserID"] = id;
                        Session["UserRole"] = userroles;

                        Response.Write("<script>window.location.href='home/Home.aspx'</script>");
                    }
                    else
                    {
                        Response.Write("<script>alert('Invalid Password!')</script>");
                        Response.Write("<script>history.back()</script>");
                    }
                }
            }
            else
            {
                Response.Write("<script>alert('Invalid Username!')</script>");
                Response.Write("<script>history.back()</script>");
            }
            connection.Dispose();
        }

        /// <summary>
        /// Reverses getregisterdata's encrypt by adding 2 to each character code: a stored "_`a"
        /// (95, 96, 97) becomes "abc".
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
