/*
 * Deletes a project together with its progress rows. The selid query value is used first as the
 * SMARTSHEET_PROJECTS ID and then as the ProjectID of the SMARTSHEET_PROJECT_PROGRESS rows, each
 * on its own connection. The browser is then sent to the projects list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin
{
    public partial class deleteproject : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string selid = Request.QueryString["selid"];
            
            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand("DELETE FROM SMARTSHEET_PROJECTS WHERE ID=@id", cnn);
            command.Parameters.AddWithValue("@id", (object)selid ?? DBNull.Value);
            cnn.Open();
            command.ExecuteNonQuery();
            cnn.Dispose();

            // Removes every progress row tied to the same project id. When selid is missing, both
            // deletes compare against NULL and match nothing.
            SqlConnection cnn2 = new SqlConnection(connectionString);
            SqlCommand command2 = new SqlCommand("DELETE FROM SMARTSHEET_PROJECT_PROGRESS WHERE PROJECTID=@id", cnn2);
            command2.Parameters.AddWithValue("@id", (object)selid ?? DBNull.Value);
            cnn2.Open();
            command2.ExecuteNonQuery();
            cnn2.Dispose();

            Response.Write("<script>alert('Project Deleted')</script>");
            Response.Write("<script>window.location.href='../Admin/Projects.aspx'</script>");
        }
    }
}
