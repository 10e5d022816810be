/*
 * Marks a task as started. It takes the task id and the start date from the posted form fields
 * editstartdateid and editdatestarted, sets Date_Started and StatusID 2 on that
 * SMARTSHEET_PROJECT_PROGRESS row, then writes an alert and a redirect back to the current user's
 * profile page.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Configuration;

namespace PELVOZA.smartsheet
{
    public partial class starttask : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            

            // The user id is read before any update. If UserID is missing from the session,
            // ToString throws and no row is changed.
            String userid = Session["UserID"].ToString();


                NameValueCollection parameters = Request.Form;

                string taskid = parameters["editstartdateid"];

                string datestarted = parameters["editdatestarted"];

                string MyConn = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection conn;
                conn = new SqlConnection(MyConn);


                SqlCommand sqlCommand = new SqlCommand("UPDATE SMARTSHEET_PROJECT_PROGRESS SET Date_Started=@datestarted,StatusID=2 where id=@taskid", conn);
                // A missing form field is sent as a database NULL instead of failing when the
                // parameter is added.
                sqlCommand.Parameters.AddWithValue("@datestarted", (object)datestarted ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@taskid", (object)taskid ?? DBNull.Value);
                conn.Open();
                sqlCommand.ExecuteNonQuery();
                conn.Dispose();

                Response.Write("<script>alert('Task Started')</script>");

                // The redirect opens WorkSpacesProfiles.aspx with the session user's id.
                Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + userid + "'</script>");

            }
    }
}
