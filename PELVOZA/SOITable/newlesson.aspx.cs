/*
 * Adds one lesson row either to a build's list (Builds_list) or to an SOI template
 * (Builds_templates), depending on the "type" query value. Page_Load first rejects requests with
 * no UserName in session. It then reads the posted form fields and normalises blanks and
 * checkboxes. It counts the owner's existing rows to pick the next row number, inserts the row,
 * and sends back script that alerts and moves the browser to the matching editing page. All the
 * work happens on load, so each request to this page performs at most one insert.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class newlesson : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Write only queues script for the browser; the return is what stops the
            // insert from running when the session has expired.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            // Only the exact value "build" targets Builds_list and the posted buildid; any other
            // value, or none, targets Builds_templates and the posted soiid, and the unused id
            // stays "".
            string type = Request.QueryString["type"];
            System.Collections.Specialized.NameValueCollection coll;
            coll = Request.Form;
            
            string buildid = "";
            string soiid = "";
            if (type == "build") { buildid = coll["buildid"]; }
            else
            { soiid = coll["soiid"]; }
            string day = coll["DAY"];
            string lessonid = coll["LESSID"];
            string duration = coll["DURATION"];
            string prebrief = coll["PREBRIEF"];
            string postbrief = coll["POSTBRIEF"];
            string missions = coll["MISSIONS"];
            string pilot = coll["PILOT"];
            string pilotprereqs = coll["PILOTPREREQS"];
            string cso = coll["CSO"];
            string csoprereqs = coll["CSOPREREQS"];
            string sma = coll["SMA"];
            string smaprereqs = coll["SMAPREREQS"];
            string lm = coll["LM"];
            string lmprereqs = coll["LMPREREQS"];
            string review = coll["Review"];

            // Blank or missing prerequisite fields are stored as the text "None" rather than an
            // empty string or NULL; the same rule applies to all four roles.
            if (pilotprereqs == "" || pilotprereqs == null)
            {
                pilotprereqs = "None";
            }
            if (csoprereqs == "" || csoprereqs == null)
            {
                csoprereqs = "None";
            }
            if (smaprereqs == "" || smaprereqs == null)
            {
                smaprereqs = "None";
            }

            if (lmprereqs == "" || lmprereqs == null)
            {
                lmprereqs = "None";
            }
            // A duration of "R" is stored as "0"; every other posted value, including a missing
            // one, passes through unchanged.
            if (duration == "R")
            {
                duration = "0";
            }
            // A checked HTML checkbox posts "on" by default and an unchecked one posts nothing, so
            // null becomes "False". Role flags are stored as "True"/"False", while review is
            // stored as "1"/"0".
            if (pilot == "on") { pilot = "True"; } else { pilot = "False"; }
            if (cso == "on") { cso = "True"; } else { cso = "False"; }
            if (sma == "on") { sma = "True"; } else { sma = "False"; }
            if (lm == "on") { lm = "True"; } else { lm = "False"; }
            if (review == "on") { review = "1"; } else { review = "0"; }

            string conStr = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            int returnrow = 0;
            // The new row number is the owner's current row count plus one; for example, 4
            // existing rows for the build give row_number 5. COUNT(*) always returns one row, so
            // QUERYCOUNT is set before int.Parse.
            if (type == "build")
            {
                string QUERYCOUNT = "";


                System.Data.SqlClient.SqlConnection myconnect3 = new System.Data.SqlClient.SqlConnection(conStr);
                myconnect3.Open();
                System.Data.SqlClient.SqlCommand countquery = new System.Data.SqlClient.SqlCommand("SELECT count(*) as totalrows from Builds_list where buildid=@buildid");
                countquery.Parameters.AddWithValue("@buildid", buildid);
                countquery.Connection = myconnect3;
                System.Data.SqlClient.SqlDataReader countreader = countquery.ExecuteReader();
                while (countreader.Read())
                {
                    QUERYCOUNT = countreader["totalrows"].ToString();

                }
                // Disposing the connection also closes the reader, which has already been read to
                // the end.
                myconnect3.Dispose();

                returnrow = int.Parse(QUERYCOUNT);
                returnrow = returnrow + 1;
            }
            else
            {
                string QUERYCOUNT = "";


                System.Data.SqlClient.SqlConnection myconnect3 = new System.Data.SqlClient.SqlConnection(conStr);
                myconnect3.Open();
                System.Data.SqlClient.SqlCommand countquery = new System.Data.SqlClient.SqlCommand("SELECT count(*) as totalrows from Builds_templates where soiid=@soiid");
                countquery.Parameters.AddWithValue("@soiid", soiid);
                countquery.Connection = myconnect3;
                System.Data.SqlClient.SqlDataReader countreader = countquery.ExecuteReader();
                while (countreader.Read())
                {
                    QUERYCOUNT = countreader["totalrows"].ToString();

                }
                myconnect3.Dispose();

                returnrow = int.Parse(QUERYCOUNT);
                returnrow = returnrow + 1;
            }

            // Both inserts bind the owner id through the same @owner parameter but write it to
            // different columns, buildid or soiid. Every value, including row_number, is bound as
            // a string.
            if (type == "build")
            {
                System.Data.SqlClient.SqlConnection myconnect2 = new System.Data.SqlClient.SqlConnection(conStr);
                System.Data.SqlClient.SqlCommand addrow = new System.Data.SqlClient.SqlCommand("insert into Builds_list (buildid, row_number, day, lessid, duration, prebrief, postbrief, num_missions, pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs, review) values (@owner, @row_number, @day, @lessid, @duration, @prebrief, @postbrief, @num_missions, @pilot, @pilot_prereqs, @cso, @cso_prereqs, @sma, @sma_prereqs, @lm, @lm_prereqs, @review)", myconnect2);
                addrow.Parameters.AddWithValue("@owner", buildid);
                addrow.Parameters.AddWithValue("@row_number", returnrow.ToString());
                addrow.Parameters.AddWithValue("@day", day);
                addrow.Parameters.AddWithValue("@lessid", lessonid);
                addrow.Parameters.AddWithValue("@duration", duration);
                addrow.Parameters.AddWithValue("@prebrief", prebrief);
                addrow.Parameters.AddWithValue("@postbrief", postbrief);
                addrow.Parameters.AddWithValue("@num_missions", missions);
                addrow.Parameters.AddWithValue("@pilot", pilot);
                addrow.Parameters.AddWithValue("@pilot_prereqs", pilotprereqs);
                addrow.Parameters.AddWithValue("@cso", cso);
                addrow.Parameters.AddWithValue("@cso_prereqs", csoprereqs);
                addrow.Parameters.AddWithValue("@sma", sma);
                addrow.Parameters.AddWithValue("@sma_prereqs", smaprereqs);
                addrow.Parameters.AddWithValue("@lm", lm);
                addrow.Parameters.AddWithValue("@lm_prereqs", lmprereqs);
                addrow.Parameters.AddWithValue("@review", review);
                myconnect2.Open();
                addrow.ExecuteNonQuery();
                myconnect2.Dispose();
            }
            else
            {
                System.Data.SqlClient.SqlConnection myconnect2 = new System.Data.SqlClient.SqlConnection(conStr);
                System.Data.SqlClient.SqlCommand addrow = new System.Data.SqlClient.SqlCommand("insert into Builds_templates (soiid, row_number, day, lessid, duration, prebrief, postbrief, num_missions, pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs, review) values (@owner, @row_number, @day, @lessid, @duration, @prebrief, @postbrief, @num_missions, @pilot, @pilot_prereqs, @cso, @cso_prereqs, @sma, @sma_prereqs, @lm, @lm_prereqs, @review)", myconnect2);
                addrow.Parameters.AddWithValue("@owner", soiid);
                addrow.Parameters.AddWithValue("@row_number", returnrow.ToString());
                addrow.Parameters.AddWithValue("@day", day);
                addrow.Parameters.AddWithValue("@lessid", lessonid);
                addrow.Parameters.AddWithValue("@duration", duration);
                addrow.Parameters.AddWithValue("@prebrief", prebrief);
                addrow.Parameters.AddWithValue("@postbrief", postbrief);
                addrow.Parameters.AddWithValue("@num_missions", missions);
                addrow.Parameters.AddWithValue("@pilot", pilot);
                addrow.Parameters.AddWithValue("@pilot_prereqs", pilotprereqs);
                addrow.Parameters.AddWithValue("@cso", cso);
                addrow.Parameters.AddWithValue("@cso_prereqs", csoprereqs);
                addrow.Parameters.AddWithValue("@sma", sma);
                addrow.Parameters.AddWithValue("@sma_prereqs", smaprereqs);
                addrow.Parameters.AddWithValue("@lm", lm);
                addrow.Parameters.AddWithValue("@lm_prereqs", lmprereqs);
                addrow.Parameters.AddWithValue("@review", review);
                myconnect2.Open();
                addrow.ExecuteNonQuery();
                myconnect2.Dispose();
            }
            

            if (type == "build")
            {
                Response.Write("<script>alert('New Row Added')</script>");
                // JavaScriptStringEncode escapes the id so it cannot break out of the quoted
                // string in the generated script; builds return to editsoitable and templates to
                // newsoitable.
                Response.Write("<script>window.location.href='../SOITable/editsoitable.aspx?buildid=" + HttpUtility.JavaScriptStringEncode(buildid) + "'</script>");
            }
            else
            {
                Response.Write("<script>alert('New Row Added')</script>");
                Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + HttpUtility.JavaScriptStringEncode(soiid) + "'</script>");
            }


        }
    }
}
