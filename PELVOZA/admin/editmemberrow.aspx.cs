/*
 * Updates a member's first name, last name, user name and e-mail from posted form fields, keyed by
 * editid. Before the update it runs two lookups: one for another member (different id) that
 * already holds the new user name, and one for another member that holds the new e-mail. A match
 * on either shows an alert and redirects to the member list without changing anything. Only when
 * both checks find nothing does the UPDATE run, followed by a success alert and the same redirect.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using SqlDataReader = System.Data.SqlClient.SqlDataReader;
using System.Collections.Specialized;

namespace PELVOZA.admin
{
    public partial class editmemberrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection myform = Request.Form;
            string editid = myform["editid"];
            string firstname = myform["firstname"];
            string lastname = myform["lastname"];
            string username = myform["username"];
            string email = myform["email"];

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn5 = new SqlConnection(connectionString);
            cnn5.Open();
            // Excluding the member's own id lets them keep their current user name. For example,
            // saving id 5 with its unchanged user name finds no other row.
            SqlCommand command5 = new SqlCommand("SELECT * from MEMBERS where username=@username and id !=@id");
            command5.Parameters.AddWithValue("@username", (object)username ?? DBNull.Value);
            command5.Parameters.AddWithValue("@id", (object)editid ?? DBNull.Value);
            command5.Connection = cnn5;
            SqlDataReader reader5 = command5.ExecuteReader();
            // HasRows reports whether any row matched without reading one. The early return means
            // the e-mail check and the update never run.
            if (reader5.HasRows == true)
            {
                //username in use
                Response.Write("<script>alert('Error: New Username Already In Use')</script>");
                Response.Write("<script>window.location.href='../Admin/EditMembers.aspx'</script>");
                return;
            }
            cnn5.Dispose();

            SqlConnection cnn6 = new SqlConnection(connectionString);
            cnn6.Open();
            // Same check as for the user name, applied to the e-mail address.
            SqlCommand command6 = new SqlCommand("SELECT * from MEMBERS where email=@email and id !=@id");
            command6.Parameters.AddWithValue("@email", (object)email ?? DBNull.Value);
            command6.Parameters.AddWithValue("@id", (object)editid ?? DBNull.Value);
            command6.Connection = cnn6;
            SqlDataReader reader6 = command6.ExecuteReader();
            if (reader6.HasRows == true)
            {
                //email in use
                Response.Write("<script>alert('Error: New E-mail Address Already In Use')</script>");
                Response.Write("<script>window.location.href='../Admin/EditMembers.aspx'</script>");
                return;
            }
            cnn6.Dispose();

            SqlConnection cnn = new SqlConnection(connectionString);
            // All four columns are overwritten together, so any field missing from the post is
            // written as NULL.
            SqlCommand command = new SqlCommand("UPDATE MEMBERS SET FIRSTNAME=@firstname,LASTNAME=@lastname,USERNAME=@username,EMAIL=@email where id=@id", cnn);
            command.Parameters.AddWithValue("@firstname", (object)firstname ?? DBNull.Value);
            command.Parameters.AddWithValue("@lastname", (object)lastname ?? DBNull.Value);
            command.Parameters.AddWithValue("@username", (object)username ?? DBNull.Value);
            command.Parameters.AddWithValue("@email", (object)email ?? DBNull.Value);
            command.Parameters.AddWithValue("@id", (object)editid ?? DBNull.Value);
            cnn.Open();
            command.ExecuteNonQuery();
            cnn.Dispose();

            Response.Write("<script>alert('Member Updated')</script>");
            Response.Write("<script>window.location.href='../Admin/EditMembers.aspx'</script>");
        }
    }
}
