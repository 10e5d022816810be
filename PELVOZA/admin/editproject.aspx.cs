/*
 * Renames a project: once the session's UserRole is the string "1", it reads the row id and new
 * name from the posted "editid" and "editprojectname" fields, writes the name into PROJECT_NAME of
 * the matching SMARTSHEET_PROJECTS row, then alerts and sends the browser to Projects.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Specialized;

namespace PELVOZA.admin
{
    public partial class editproject : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //CHECK THE USER ROLE
            if (Session["UserRole"] == null || Session["UserRole"].ToString() != "1")
            {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            NameValueCollection myform = Request.Form;
            string editid = myform["editid"];
            string editprojectname = myform["editprojectname"];

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            // Binding both values as parameters stores a name containing quotes as typed.
            SqlCommand command = new SqlCommand("UPDATE SMARTSHEET_PROJECTS SET PROJECT_NAME=@projectname where id=@id", cnn);
            command.Parameters.AddWithValue("@projectname", (object)editprojectname ?? DBNull.Value);
            // A missing id binds NULL and matches no row; a missing name binds NULL, clearing
            // PROJECT_NAME if the column allows it.
            command.Parameters.AddWithValue("@id", (object)editid ?? DBNull.Value);
            cnn.Open();
            command.ExecuteNonQuery();
            cnn.Dispose();

            Response.Write("<script>alert('Project Renamed')</script>");
            Response.Write("<script>window.location.href='../Admin/Projects.aspx'</script>");
        }
    }
}
