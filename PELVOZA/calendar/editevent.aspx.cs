/*
 * Updates one calendar event from posted form fields, records who changed it and when, then alerts
 * and sends the browser back to the calendar page. The event ID arrives in the editid field, and
 * the modifier comes from the UserID session value. If no user name is in session, the request
 * ends with a timeout alert and a redirect to the start page before any field is read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.calendar
{
    public class editevent : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The return stops the update from running, so Session["UserID"] is never read once
            // the session has lapsed.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            System.Collections.Specialized.NameValueCollection col = Request.Form;
            String id = col["editid"];
            String title = col["title"];
            String description = col["description"];
            String eventtype = col["eventtype"];
            String startdate = col["startdate"];
            String enddate = col["enddate"];
            String starttime = col["starttime"];
            String endtime = col["endtime"];

            // This assumes UserID is set whenever UserName is; if UserID is missing, ToString
            // throws a NullReferenceException.
            String userid = Session["UserID"].ToString();

            String strConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConnString);
            SqlCommand insertEventCmd = new SqlCommand("UPDATE CALEVENTS SET title=@title,description=@description,eventtype=@eventtype,startdate=@startdate,enddate=@enddate,starttime=@starttime,endtime=@endtime,modifiedby=@modifiedby,modifiedon=@modifiedon where id=@id", conn);
            insertEventCmd.Parameters.AddWithValue("@title", title);
            insertEventCmd.Parameters.AddWithValue("@description", description);
            // Optional fields that were not posted are stored as empty strings; title and
            // description get no such default.
            insertEventCmd.Parameters.AddWithValue("@eventtype", eventtype ?? "");
            insertEventCmd.Parameters.AddWithValue("@startdate", startdate ?? "");
            insertEventCmd.Parameters.AddWithValue("@enddate", enddate ?? "");
            insertEventCmd.Parameters.AddWithValue("@starttime", starttime ?? "");
            insertEventCmd.Parameters.AddWithValue("@endtime", endtime ?? "");
            insertEventCmd.Parameters.AddWithValue("@modifiedby", userid);
            // The modified time is stored as text, using the server's local time in its current
            // culture format.
            insertEventCmd.Parameters.AddWithValue("@modifiedon", DateTime.Now.ToString());
            // Only the row matching the posted editid changes; if no row matches, nothing is
            // updated and the success alert still appears.
            insertEventCmd.Parameters.AddWithValue("@id", id);
            conn.Open();
            insertEventCmd.ExecuteNonQuery();
            conn.Dispose();

            Response.Write("<script>alert('Event Updated')</script>");
            Response.Write("<script>window.location.href='../calendar/Calendar.aspx'</script>");
        }
    }
}
