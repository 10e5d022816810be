/*
 * Creates a project from the posted projectname field, recording the session's UserID as creator
 * and the server's current time as the creation date. It then reads back the row with the highest
 * project ID and inserts a first SMARTSHEET_PROJECT_PROGRESS row for that ID, with phase 1, task 1
 * and status 3, assigned to the same user. The order matters because the progress row needs an ID
 * that exists only after the first insert. Finally the browser is shown an alert and sent to the
 * projects list.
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
    public partial class addproject : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            // Reached only when UserName is set. A session with a user name but no UserID would
            // make this ToString call throw.
            string userid = Session["UserID"].ToString();

            NameValueCollection myform = Request.Form;
            // Null when the form lacks the field. It is turned into DBNull below, so the column is
            // written as NULL.
            string projectname = myform["projectname"];

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            // The date is embedded as DateTime.Now.ToString() text, so its format follows the
            // server's current culture.
            SqlCommand command = new SqlCommand("INSERT INTO SMARTSHEET_PROJECTS (Project_Name, Created_By, Creation_Date) VALUES (@projectname,@userid,'" + DateTime.Now.ToString() + "')", cnn);
            command.Parameters.AddWithValue("@projectname", (object)projectname ?? DBNull.Value);
            command.Parameters.AddWithValue("@userid", userid);
            cnn.Open();
            command.ExecuteNonQuery();
            cnn.Dispose();
            
            //Insert row into SMARTSHEET_PROJECT_PROGRESS

            string projectid = "";

            SqlConnection cnn4 = new SqlConnection(connectionString);
            cnn4.Open();
            // Ordering by ID descending and taking the top row gives the row with the largest ID.
            SqlCommand command4 = new SqlCommand("SELECT TOP 1 * FROM SMARTSHEET_PROJECTS ORDER BY ID DESC");
            command4.Connection = cnn4;
            SqlDataReader reader4 = command4.ExecuteReader();
            while (reader4.Read())
            {
                // Stays empty if SMARTSHEET_PROJECTS has no rows.
                projectid = reader4["id"].ToString();
            }
            cnn4.Dispose();
            
            SqlConnection cnn2 = new SqlConnection(connectionString);
            // Phase, task and status are fixed at 1, 1 and 3 for every new project, and the
            // completion date is set to the current server time.
            SqlCommand command2 = new SqlCommand("INSERT INTO SMARTSHEET_PROJECT_PROGRESS (ProjectID, PhaseID, TaskID, Assigned_To, StatusID, Date_Completed) VALUES (@projectid,1,1,@userid,3,'"+DateTime.Now.ToString()+"')",cnn2);
            command2.Parameters.AddWithValue("@projectid", projectid);
            command2.Parameters.AddWithValue("@userid", userid);
            cnn2.Open();
            command2.ExecuteNonQuery();
            cnn2.Dispose();

            Response.Write("<script>alert('New Project Created')</script>");
            Response.Write("<script>window.location.href='../admin/Projects.aspx'</script>");
        }
    }
}
