/*
 * Sets USERROLES to 1 for one MEMBERS row: once the session's UserRole is the string "1", it takes
 * the id posted in the "members" field, runs a parameterized update, then writes script that
 * alerts and moves the browser to Permissions.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Collections.Specialized;

namespace PELVOZA.admin
{
    public partial class addadminrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //CHECK THE USER ROLE
            if (Session["UserRole"] == null || Session["UserRole"].ToString() != "1")
            {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                // Returning stops an unauthorized request before the update; the redirect itself
                // happens in the client script above.
                return;
            }

            NameValueCollection myform = Request.Form;
            string addid = myform["members"];

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand("UPDATE MEMBERS SET USERROLES=1 where id=@id", cnn);
            // A missing field binds NULL, which matches no row.
            command.Parameters.AddWithValue("@id", (object)addid ?? DBNull.Value);
            cnn.Open();
            command.ExecuteNonQuery();
            cnn.Dispose();

            Response.Write("<script>alert('Member Role Updated')</script>");
            Response.Write("<script>window.location.href='../Admin/Permissions.aspx'</script>");
        }
    }
}
