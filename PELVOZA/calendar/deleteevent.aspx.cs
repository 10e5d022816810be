/*
 * Deletes the calendar event whose ID comes from the query string, then alerts the user and sends
 * the browser back to the calendar page. If no user name is in session, it alerts and redirects to
 * the start page instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.calendar
{
    public class deleteevent : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no UserName in session nothing is deleted, and the return skips all database
            // work.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string id = Request.QueryString["id"];

            String strConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConnString);
            SqlCommand insertEventCmd = new SqlCommand("DELETE FROM CALEVENTS WHERE ID=@id", conn);
            // The id is sent as a query parameter, not joined into the SQL text.
            insertEventCmd.Parameters.AddWithValue("@id", id);
            conn.Open();
            insertEventCmd.ExecuteNonQuery();
            conn.Dispose();

            Response.Write("<script>alert('Event Deleted')</script>");
            Response.Write("<script>window.location.href='../calendar/Calendar.aspx'</script>");
        }
    }
}
