/*
 * Removes one SMARTSHEET_PROJECT_PROGRESS row, selected by the id query value. It then returns the
 * browser to that project's progress page, identified by the separate projectid query value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin
{
    public partial class deleteprojectprogress : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string selid = Request.QueryString["id"];
            string projectid = Request.QueryString["projectid"];

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand("DELETE FROM SMARTSHEET_PROJECT_PROGRESS WHERE ID=@id", cnn);
            command.Parameters.AddWithValue("@id", (object)selid ?? DBNull.Value);
            cnn.Open();
            command.ExecuteNonQuery();
            cnn.Dispose();

            Response.Write("<script>alert('Task Deleted')</script>");
            // The project id is URL-encoded for the query string and then
            // JavaScript-string-encoded because it sits inside a single-quoted script literal. For
            // example, an id of 12 passes through both encodings unchanged.
            Response.Write("<script>window.location.href='../smartsheet/Project_Progress.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(projectid)) + "'</script>");
        }
    }
}
