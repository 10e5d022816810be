/*
 * For a session with role "1", overwrites one member's password with the DefaultPassword app
 * setting after passing it through encrypt, then sends the browser back to the member editor. The
 * member is the one whose id equals the selid query-string value; if no row matches, the update
 * changes nothing and the same success alert still shows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//INCLUDE REFERENCES BELOW
using System.Configuration;
using System.Data.SqlClient;


namespace PELVOZA.admin
{
    public partial class resetpassword : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //CHECK FOR LOGGED IN USER
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                //this will redirect to login page when session time out
                return;
            }

            //CHECK THE USER ROLE
            string userrole = Session["UserRole"].ToString();
            if (userrole != "1")
            {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string selid = Request.QueryString["selid"];

            //DEFAULT PASSWORD (Web.config appSettings)

            string newpass = ConfigurationManager.AppSettings["DefaultPassword"];
            // The stored value is the shifted string returned by encrypt, not the setting as
            // written.
            newpass = encrypt(newpass);

            //SAVE DATA INTO TABLE
            string conner = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conner);
            SqlCommand com = new SqlCommand("UPDATE MEMBERS SET PASSWORD=@password where id=@id", con);
            com.Parameters.AddWithValue("@password", newpass);
            com.Parameters.AddWithValue("@id", selid);

            con.Open();
            com.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('Password Reset')</script>");
            Response.Write("<script>window.location.href='../admin/EditMembers.aspx'</script>");
        }

        /// <summary>
        /// Subtracts 2 from every UTF-16 code unit, for example "c" (99) becomes "a" (97). An empty
        /// input returns an empty string. A null input throws on ToCharArray, and a character with
        /// a code below 2 gives a negative value that Convert.ToChar rejects with an
        /// OverflowException.
        /// </summary>
        private string encrypt(string str)
        {
            string encryptedstr = string.Empty;
            char[] cha = str.ToCharArray();
            foreach (char ch in cha)
            {
                int yChar = ch;
                yChar = yChar - 2;
                encryptedstr += Convert.ToChar(yChar);
            }
            return encryptedstr;
        }
    }
}
