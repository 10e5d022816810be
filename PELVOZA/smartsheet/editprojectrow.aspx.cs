/*
 * Saves edits to one project progress row from a posted form. Phase, task, assigned members, task
 * type, rework instance and comments are written to the row named by editid. The browser is then
 * sent back to the progress page of the project given in editprojectid.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.smartsheet
{
    public class editprojectrow : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            var request = Request.Form;
            String projectid = request["editprojectid"];
            String id = request["editid"];
            String members = request["editmembers"];
            String phase = request["editphase"];
            String tasks = request["edittask"];
            String typetask = request["edittypetask"];
            String reworkinstance = request["editreworkinstance"];
            String comment = request["comments"];
            String connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand("UPDATE SMARTSHEET_PROJECT_PROGRESS SET PhaseID=@phase,TaskID=@tasks,Assigned_To=@members,Type_Task=@typetask,Rework_Instance=@reworkinstance,Comments=@comment where id=@id", connection);
            // Phase and task are passed as posted, without the DBNull fallback the other fields
            // use.
            command.Parameters.AddWithValue("@phase", phase);
            command.Parameters.AddWithValue("@tasks", tasks);
            // An omitted optional field becomes SQL NULL, so a form that leaves one out clears
            // that column.
            command.Parameters.AddWithValue("@members", (object)members ?? DBNull.Value);
            command.Parameters.AddWithValue("@typetask", (object)typetask ?? DBNull.Value);
            command.Parameters.AddWithValue("@reworkinstance", (object)reworkinstance ?? DBNull.Value);
            command.Parameters.AddWithValue("@comment", (object)comment ?? DBNull.Value);
            command.Parameters.AddWithValue("@id", id);
            connection.Open();
            command.ExecuteNonQuery();
            connection.Dispose();

            Response.Write("<script>alert('Update complete')</script>");
            // projectid is JavaScript-string encoded because it sits inside a quoted script
            // literal.
            Response.Write("<script>window.location.href='../smartsheet/Project_Progress.aspx?id=" + System.Web.HttpUtility.JavaScriptStringEncode(projectid) + "'</script>");
        }
    }
}
