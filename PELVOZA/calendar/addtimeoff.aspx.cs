/*
 * Handles the time-off form posted from Calendar.aspx. It reads the fields prefixed with timeoff
 * and inserts one CALEVENTS row whose type is always Time Off, stamped with the session user and
 * the current server time. It then replies with an alert script that returns the browser to
 * Calendar.aspx. It uses the same table and column list as addevent, so getCalendardata returns
 * both kinds of events together.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.calendar
{
    public class addtimeoff : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection col = Request.Form;
            // timeofftitle is the read-only field Calendar.aspx fills with the member's name and
            // Time Off.
            String title = col["timeofftitle"];
            String description = col["timeoffdescription"];
            String startdate = col["timeoffstartdate"];
            String enddate = col["timeoffenddate"];
            String starttime = col["timeoffstarttime"];
            String endtime = col["timeoffendtime"];
            // This string must match the Time Off branch in getCalendardata, which draws these
            // events dark blue with white text.
            String eventtype = "Time Off";

            // ToString on a missing UserID throws before the insert, so a request without a
            // session writes no row.
            String userid = Session["UserID"].ToString();

            String strConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConnString);
            SqlCommand insertEventCmd = new SqlCommand("INSERT INTO CALEVENTS (title,description,eventtype,startdate,enddate,starttime,endtime,createdby,createdon) VALUES (@title,@description,@eventtype,@startdate,@enddate,@starttime,@endtime,@createdby,@createdon)", conn);
            insertEventCmd.Parameters.AddWithValue("@title", title);
            insertEventCmd.Parameters.AddWithValue("@description", description);
            insertEventCmd.Parameters.AddWithValue("@eventtype", eventtype);
            // Missing dates and times are stored as empty strings; title and description are
            // passed as posted.
            insertEventCmd.Parameters.AddWithValue("@startdate", startdate ?? "");
            insertEventCmd.Parameters.AddWithValue("@enddate", enddate ?? "");
            insertEventCmd.Parameters.AddWithValue("@starttime", starttime ?? "");
            insertEventCmd.Parameters.AddWithValue("@endtime", endtime ?? "");
            insertEventCmd.Parameters.AddWithValue("@createdby", userid);
            // The timestamp is stored as culture-formatted text; the connection opens only once
            // all parameters are set.
            insertEventCmd.Parameters.AddWithValue("@createdon", DateTime.Now.ToString());
            conn.Open();
            insertEventCmd.ExecuteNonQuery();
            conn.Dispose();

            Response.Write("<script>alert('Time Off Added')</script>");
            Response.Write("<script>window.location.href='../calendar/Calendar.aspx'</script>");
        }
    }
}
