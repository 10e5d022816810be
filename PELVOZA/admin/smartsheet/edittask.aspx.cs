/*
 * Updates one Smartsheet_Tasks row's number, name and group with the posted fields editid,
 * edittasknumber, edittaskname and edittaskgroup, then alerts and navigates the browser to the
 * task list. Without posted data every parameter becomes DBNull, so `id=NULL` matches nothing and
 * no row changes, though the "Task Updated" alert is still written.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin.smartsheet
{
    public partial class edittask : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var NewFormData = Request.Form;
            string taskid = NewFormData["editid"];
            string tasknumber = NewFormData["edittasknumber"];
            string taskname = NewFormData["edittaskname"];
            string taskgroup = NewFormData["edittaskgroup"];
            string strcon = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(strcon);
            SqlCommand cmd = new SqlCommand("UPDATE SMARTSHEET_TASKS SET tasknumber=@tasknumber,taskname=@taskname,taskgroup=@taskgroup where id=@id", con);
            cmd.Parameters.AddWithValue("@tasknumber", (object)tasknumber ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@taskname", (object)taskname ?? DBNull.Value);
            // The taskgroup stored here is what the Tasks page later matches against
            // Smartsheet_Phases ids, so a value with no matching phase shows an empty group name
            // there.
            cmd.Parameters.AddWithValue("@taskgroup", (object)taskgroup ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@id", (object)taskid ?? DBNull.Value);
            con.Open();
            cmd.ExecuteNonQuery();
            // Dispose is reached only when the update does not throw.
            con.Dispose();
            Response.Write("<script>alert('Task Updated')</script>");
            Response.Write("<script>window.location.href='../Admin/Tasks.aspx'</script>");
        }
    }
}
