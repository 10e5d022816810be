/*
 * Changes the signed-in member's password from a posted form. The new password is shifted with
 * encrypt, and the stored one is read by UserID and reversed with decrypt. The typed current
 * password must equal that reversed value before the shifted new value is written back. A mismatch
 * alerts and steps the browser back; success alerts and opens Profile.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.profile
{
    public partial class changepassword : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            String cpass = coll["current_password"];
            String pass = coll["password"];
            // The new value is shifted before any check, so a missing password field throws here
            // before the database is read.
            pass = encrypt(pass);
            String uid = Session["UserID"].ToString();

            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT * from MEMBERS where id=@id");
            myCommand.Parameters.AddWithValue("@id", uid);
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            // If no row matches the session id, the loop body never runs and the response carries
            // no script.
            while (myReader.Read())
            {
                String dbpass = myReader["password"].ToString();
                dbpass = decrypt(dbpass);

                // Ordinal, case-sensitive comparison of the typed current password against the
                // unshifted stored one.
                if (dbpass != cpass)
                {
                    Response.Write("<script>alert('Error: Current Password Incorrect!')</script>");
                    Response.Write("<script>history.back()</script>");
                    return;
                }

                System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
                // Writes the shifted new password computed before the loop, not the plain posted
                // value.
                System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("UPDATE MEMBERS SET PASSWORD=@password where id=@id", myConnection2);
                myCommand2.Parameters.AddWithValue("@password", pass);
                myCommand2.Parameters.AddWithValue("@id", uid);
                myConnection2.Open();
                myCommand2.ExecuteNonQuery();
                myConnection2.Dispose();

                Response.Write("<script>alert('Password Changed')</script>");
                Response.Write("<script>window.location.href='../profile/Profile.aspx'</script>");
            }
            myConnection.Dispose();
        }

        /// <summary>
        /// Reverses encrypt by adding 2 to each character code. Example: a stored "_`a" becomes
        /// "abc".
        /// </summary>
        private String decrypt(String str)
        {
            String decrypted;
            char[] arr = str.ToCharArray();
            decrypted = String.Empty;
            foreach (Char c in arr)
            {
                int num = c;
                num = num + 2;
                decrypted = decrypted + (Char)num;
            }
            return decrypted;
        }

        /// <summary>
        /// Subtracts 2 from each character code, the inverse of decrypt, so "abc" becomes "_`a". An
        /// empty string returns an empty string, and a null argument throws at ToCharArray.
        /// </summary>
        private String encrypt(String str)
        {
            String encrypted;
            char[] arr = str.ToCharArray();
            encrypted = String.Empty;
            foreach (Char c in arr)
            {
                int num = c;
                num = num - 2;
                encrypted = encrypted + (Char)num;
            }
            return encrypted;
        }
    }
}
