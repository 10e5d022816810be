/*
 * Saves edits to the signed-in member's username, names and email. Two lookups, each on its own
 * connection, reject the change if a different member id already uses the new username or the new
 * email. Only when both find nothing does the UPDATE run. The session's UserName is then refreshed
 * and the browser returns to Profile.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.profile
{
    public partial class updateprofiledata : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            String username = coll["username"];
            String firstname = coll["firstname"];
            String lastname = coll["lastname"];
            String email = coll["email"];
            // Every query below is limited to this UserID from the session.
            String uid = Session["UserID"].ToString();

            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            // The id != condition excludes the member's own row, so keeping the current username
            // does not count as a clash; a missing username is compared as an empty string.
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT * from MEMBERS where username=@username and id !=@id");
            myCommand.Parameters.AddWithValue("@username", username ?? String.Empty);
            myCommand.Parameters.AddWithValue("@id", uid);
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            // Any match stops the page with an alert and a redirect, so the email check and the
            // update are not reached.
            if (myReader.HasRows)
            {
                Response.Write("<script>alert('Error: New Username Already In Use')</script>");
                Response.Write("<script>window.location.href='../profile/Profile.aspx'</script>");
                return;
            }
            myConnection.Dispose();

            System.Data.SqlClient.SqlConnection myConnection1 = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection1.Open();
            // Same check for email, again ignoring the member's own row; a missing email is
            // compared as an empty string.
            System.Data.SqlClient.SqlCommand myCommand1 = new System.Data.SqlClient.SqlCommand("SELECT * from MEMBERS where email=@email and id !=@id");
            myCommand1.Parameters.AddWithValue("@email", email ?? String.Empty);
            myCommand1.Parameters.AddWithValue("@id", uid);
            myCommand1.Connection = myConnection1;

            System.Data.SqlClient.SqlDataReader myReader1 = myCommand1.ExecuteReader();

            if (myReader1.HasRows)
            {
                Response.Write("<script>alert('Error: New E-mail Address Already In Use')</script>");
                Response.Write("<script>window.location.href='../profile/Profile.aspx'</script>");
                return;
            }
            myConnection1.Dispose();

            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            // All four columns are overwritten together, and any field missing from the post is
            // stored as an empty string.
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("UPDATE MEMBERS SET USERNAME=@username,FIRSTNAME=@firstname,LASTNAME=@lastname,EMAIL=@email where id=@id", myConnection2);
            myCommand2.Parameters.AddWithValue("@username", username ?? String.Empty);
            myCommand2.Parameters.AddWithValue("@firstname", firstname ?? String.Empty);
            myCommand2.Parameters.AddWithValue("@lastname", lastname ?? String.Empty);
            myCommand2.Parameters.AddWithValue("@email", email ?? String.Empty);
            myCommand2.Parameters.AddWithValue("@id", uid);
            myConnection2.Open();
            myCommand2.ExecuteNonQuery();
            myConnection2.Dispose();

            // Updates the session so that Profile and Home show the new username. The raw posted
            // value is stored, so a missing field leaves UserName null, which those pages treat as
            // a session timeout.
            Session["UserName"] = username;

            Response.Write("<script>alert('Profile Updated')</script>");
            Response.Write("<script>window.location.href='../profile/Profile.aspx'</script>");
        }
    }
}
