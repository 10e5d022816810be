/*
 * Saves edits to one project progress row from a posted form. Assigned members, days assigned,
 * hours to complete and comments are written to the row named by editid, and the browser is then
 * sent to the current user's workspace profile page.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.smartsheet
{
    public class editprogressrow : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string Userid = Session["UserID"].ToString();
            var request = Request.Form;
            String id = request["editid"];
            String members = request["editmembers"];
            String days = request["editdaysassigned"];
            // Only an empty string is mapped to 0. int.Parse throws for null or for non-integer
            // text such as '2.5'.
            if (days == "")
            {
                days = "0";
            }
            int days1 = int.Parse(days);
            String hours = request["edithourstocomplete"];
            if (hours == "")
            {
                hours = "0";
            }
            double hours1 = Convert.ToDouble(hours);
            String comment = request["comments"];
            String connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand("UPDATE SMARTSHEET_PROJECT_PROGRESS SET Assigned_To=@members,Days_Assigned=@days,Hours_to_Complete_Task=@hours,Comments=@comment where id=@id", connection);
            // Missing members or comment fields are sent as DBNull, because a parameter whose
            // value is null is not sent to SQL Server.
            command.Parameters.AddWithValue("@members", (object)members ?? DBNull.Value);
            command.Parameters.AddWithValue("@days", days1);
            command.Parameters.AddWithValue("@hours", hours1);
            command.Parameters.AddWithValue("@comment", (object)comment ?? DBNull.Value);
            command.Parameters.AddWithValue("@id", id);
            connection.Open();
            command.ExecuteNonQuery();
            connection.Dispose();

            Response.Write("<script>alert('Update complete')</script>");
            Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + Userid + "'</script>");
        }
    }
}
