/*
 * Marks one SMARTSHEET_PROJECT_PROGRESS row complete by setting StatusID to 3 and Date_Completed
 * to now, which is the status the archive page lists. First it checks that the row has a start
 * date and non-zero days assigned and hours to complete. Any failed check alerts, redirects to the
 * user's workspace profile and returns before the update.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace PELVOZA.smartsheet
{
    public partial class completetask : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string idx = Request.QueryString["id"];
            // A missing session user id makes ToString throw here, before the row is read.
            string UserID = Session["UserID"].ToString();

            string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection myConnection = new SqlConnection(s);
            myConnection.Open();
            SqlCommand CountCMD = new SqlCommand("SELECT * from Smartsheet_Project_Progress where id=@id");
            CountCMD.Parameters.AddWithValue("@id", idx);
            CountCMD.Connection = myConnection;
            SqlDataReader CountCMDr = CountCMD.ExecuteReader();

            // The checks run in order: start date, then days, then hours, and only the first
            // failure is reported. If no row has this id the loop body never runs and the code
            // goes on to the update.
            while (CountCMDr.Read())
            {
                string ds = CountCMDr["Date_Started"].ToString();
                if (ds == "")
                {
                    Response.Write("<script>alert('ERROR: Unable to complete task. You must start the task before completing it.')</script>");
                    Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + UserID + "'</script>");
                    // Each early return disposes the connection itself, because the Dispose after
                    // the loop is skipped.
                    myConnection.Dispose();
                    return;
                }
                string dayass = CountCMDr["Days_Assigned"].ToString();
                // The test is on the text form, so only an empty value or exactly "0" is refused.
                if (dayass == "" || dayass == "0")
                {
                    Response.Write("<script>alert('ERROR: Unable to complete task. Days Assigned cannot be 0.')</script>");
                    Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + UserID + "'</script>");
                    myConnection.Dispose();
                    return;
                }
                string hoursass = CountCMDr["Hours_to_Complete_Task"].ToString();
                if (hoursass == "" || hoursass == "0")
                {
                    Response.Write("<script>alert('ERROR: Unable to complete task. Hours to Complete Task cannot be 0.')</script>");
                    Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + UserID + "'</script>");
                    myConnection.Dispose();
                    return;
                }
            }
            myConnection.Dispose();

            SqlConnection myConnection2 = new SqlConnection(s);
            // The completion time is stored as text in the server's current culture format; the
            // archive page parses it back with DateTime.Parse.
            SqlCommand cmdup = new SqlCommand("UPDATE SMARTSHEET_PROJECT_PROGRESS SET Date_Completed=@datecompleted,StatusID=3 where id=@id", myConnection2);
            cmdup.Parameters.AddWithValue("@datecompleted", System.DateTime.Now.ToString());
            cmdup.Parameters.AddWithValue("@id", idx);
            myConnection2.Open();
            cmdup.ExecuteNonQuery();
            myConnection2.Dispose();

            // This message is written whenever the checks did not stop the request, whether or not
            // the update changed a row.
            Response.Write("<script>alert('Task complete')</script>");
            Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + UserID + "'</script>");
        }
    }
}
