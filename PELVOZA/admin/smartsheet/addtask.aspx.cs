/*
 * Inserts one row into SMARTSHEET_TASKS from three posted fields (task number, name and group),
 * then shows an alert and sends the browser to the task list by script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//INCLUDE REFERENCES BELOW
using System.Configuration;
using System.Data.SqlClient;


namespace PELVOZA.admin.smartsheet
{
    public partial class addtask : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //GRAB VALUES
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            // All three values arrive as strings or null; a null one makes its parameter count as
            // not supplied, so the insert throws.
            string tasknumber = forms["tasknumber"];
            string taskname = forms["taskname"];
            string taskgroup = forms["taskgroup"];

            //SAVE DATA
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conners);

            // AddWithValue sends every value as a string, so any conversion to the column types is
            // left to SQL Server and a failed conversion throws here.
            SqlCommand com1 = new SqlCommand("INSERT INTO SMARTSHEET_TASKS (tasknumber, taskname, taskgroup) VALUES (@tasknumber, @taskname, @taskgroup)", con);
            com1.Parameters.AddWithValue("@tasknumber", tasknumber);
            com1.Parameters.AddWithValue("@taskname", taskname);
            com1.Parameters.AddWithValue("@taskgroup", taskgroup);
            con.Open();
            com1.ExecuteNonQuery();
            con.Dispose();

            // Reached only when the insert did not throw.
            Response.Write("<script>alert('Task Added')</script>");
            Response.Write("<script>window.location.href='../Admin/Tasks.aspx'</script>");
        }
    }
}
