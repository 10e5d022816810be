/*
 * Inserts a new SMARTSHEET_PROJECT_PROGRESS row from the posted form with StatusID 1 and the
 * current time as Date_Assigned. It then redirects to the progress page of the posted project.
 * Every post adds a row; existing assignments are neither looked up nor changed.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace PELVOZA.smartsheet
{
    public partial class assignto : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //Form Variables
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            string assignprojectid = forms["projectid"];
            // The members value is stored unchanged in Assigned_To. The archive page splits that
            // column on commas and matches ids with a comma-wrapped LIKE, so it is read as a
            // comma-joined id list.
            string assignto = forms["members"];
            string assignphase = forms["phase"];
            string assigntask = forms["task"];            
            string assigntasktype = forms["typetask"];
            string assignreworkinstance = forms["reworkinstance"];

            //Change to new project
            string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(s);

            SqlCommand cmdw = new SqlCommand("INSERT INTO SMARTSHEET_PROJECT_PROGRESS (ProjectID,PhaseID,TaskID,StatusID,Assigned_To,Type_Task,Rework_Instance,Date_Assigned) VALUES (@projectid,@phaseid,@taskid,1,@assignedto,@typetask,@reworkinstance,@dateassigned)", con);
            // The project, phase and task ids are passed without a fallback, while the three
            // optional text fields below fall back to empty strings when absent.
            cmdw.Parameters.AddWithValue("@projectid", assignprojectid);
            cmdw.Parameters.AddWithValue("@phaseid", assignphase);
            cmdw.Parameters.AddWithValue("@taskid", assigntask);
            cmdw.Parameters.AddWithValue("@assignedto", assignto ?? "");
            cmdw.Parameters.AddWithValue("@typetask", assigntasktype ?? "");
            cmdw.Parameters.AddWithValue("@reworkinstance", assignreworkinstance ?? "");
            // Stored as text in the server's current culture format; the archive page later parses
            // it back with DateTime.Parse.
            cmdw.Parameters.AddWithValue("@dateassigned", System.DateTime.Now.ToString());
            con.Open();
            cmdw.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('Assign To Added')</script>");
            // The project id is URL-encoded for the query string, then JavaScript-encoded so it
            // stays inside the single-quoted script literal.
            Response.Write("<script>window.location.href='../smartsheet/Project_Progress.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(assignprojectid)) + "'</script>");
        }
    }
}
