/*
 * Returns every CALEVENTS row as a JSON array for the calendar view, with no filter by user.
 * ProcessRequest reads each row, reformats its dates, and appends the time range to the title when
 * a start time is set. It picks colors from the event type and collects one CalendarDTO per row.
 * The list is serialized once, after the connection is disposed, and written as the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

//for webservice
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.calendar
{
    public class getCalendardata : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // An Expires value of -1 marks the response as already expired, so browsers fetch
            // fresh event data each time.
            context.Response.Expires = -1;

            IList<CalendarDTO> details = new List<CalendarDTO>();

            String strConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConnString);

            conn.Open();

            // With no WHERE or ORDER BY clause, every event is returned in whatever order the
            // database produces.
            SqlCommand cmd = new SqlCommand("SELECT * from CalEvents");

            cmd.Connection = conn;
            SqlDataReader reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                String id = reader["id"].ToString();
                String title = reader["title"].ToString();
                String sDate = reader["startdate"].ToString();
                // DateTime.Parse uses the server culture. An empty startdate, which addevent
                // stores when the field is missing, makes Parse throw and fails the whole
                // response.
                DateTime parsedDate = DateTime.Parse(sDate);
                sDate = parsedDate.ToString("yyyy-MM-dd");
                String eDate = reader["enddate"].ToString();
                DateTime parsedEDate = DateTime.Parse(eDate);
                // The end moves forward one day, so an event whose start and end dates are the
                // same day ends one day after it starts, which covers that day when the end is
                // exclusive.
                parsedEDate = parsedEDate.AddDays(1);
                eDate = parsedEDate.ToString("yyyy-MM-dd");
                String startTime = reader["starttime"].ToString();
                String endTime = reader["endtime"].ToString();
                String timeVal = " (" + startTime + " - " + endTime + ")";
                // A title such as Review with times 09:00 and 10:00 becomes Review (09:00 -
                // 10:00); without a start time the title stays as it is, even if an end time
                // exists.
                if (startTime != "")
                {
                    title = title + timeVal;
                }

                String eventType = reader["eventtype"].ToString();
                String backgroundColor = "";
                String textColor = "";
                // Only the exact, case-sensitive strings Meeting, Conference and Time Off get
                // their own colors; any other type, including an empty one, gets purple with white
                // text.
                if (eventType == "Meeting")
                {
                    backgroundColor = "maroon";
                    textColor = "white";
                }
                else if (eventType == "Conference")
                {
                    backgroundColor = "darkorange";
                    textColor = "black";
                }
                else if (eventType == "Time Off")
                {
                    backgroundColor = "darkblue";
                    textColor = "white";
                }
                else 
                {
                    backgroundColor = "purple";
                    textColor = "white";
                }

                // Each url opens showeventdata.aspx for that event's id.
                details.Add(new CalendarDTO() { id = id, title = title, start = sDate, end = eDate, url = "../calendar/showeventdata.aspx?id=" + id, color=backgroundColor, textColor=textColor });
            }

            conn.Dispose();

            JavaScriptSerializer js = new JavaScriptSerializer();
            // JavaScriptSerializer uses the property names as keys, so each JSON object carries
            // id, title, start, end, url, color and textColor exactly as spelled in CalendarDTO.
            string output = js.Serialize(details);

            context.Response.Write(output);
        }

        /// <summary>
        /// Returning false means ASP.NET does not reuse a handler instance across requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Every property is a string, and start and end hold yyyy-MM-dd text; renaming a property
        /// changes its JSON key.
        /// </summary>
        public class CalendarDTO
        {
            public string id { get; set; }
            public string title { get; set; }
            public string start { get; set; }
            public string end { get; set; }
            public string url { get; set; }
            public string color { get; set; }
            public string textColor { get; set; }
        }
    }
}
