/*
 * Saves the edit dialog for one schedule row, either of a build or of an SOI template. The type
 * query value chooses the table: "build" updates Builds_list, anything else Builds_templates, in
 * both cases by the posted editid. Posted values are normalised before the update: blank
 * prerequisites become "None", a duration of "R" becomes "0", role checkboxes become "True" or
 * "False" and the review box "1" or "0". Afterwards a script alert and redirect return the user to
 * the editor the row came from, using the build or SOI id posted with the form.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class editlesson : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Same session check as the other pages; nothing is read or written without a user
            // name.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            string type = Request.QueryString["type"];

            // get form values
            NameValueCollection formtitle = Request.Form;
            string buildid = ""; string soiid = "";

            // Only the id for the chosen table is read; the other stays empty and is not used.
            if(type == "build")
            {
                buildid = formtitle["editbuildid"];
            } else
            {
                soiid = formtitle["editsoiid"];
            }

            string editid = formtitle["editid"];
            string editday = formtitle["EDITDAY"];
            string editlessonid = formtitle["EDITLESSID"];
            string editduration = formtitle["EDITDURATION"];
            string editpreb = formtitle["EDITPREBRIEF"];
            string editposb = formtitle["EDITPOSTBRIEF"];
            string editnummiss = formtitle["EDITMISSIONS"];
            string editpilot = formtitle["EDITPILOT"];
            string editpilotprereq = formtitle["EDITPILOTPREREQS"];
            string editcso = formtitle["EDITCSO"];
            string editcsoprereq = formtitle["EDITCSOPREREQS"];
            string editsma = formtitle["EDITSMA"];
            string editsmaprereq = formtitle["EDITSMAPREREQS"];
            string editlm = formtitle["EDITLM"];
            string editlmprereq = formtitle["EDITLMPREREQS"];
            string editreview = formtitle["EDITReview"];


            // Covers both a blank field and one left out of the post, so the prerequisite columns
            // never receive null.
            if (editpilotprereq == "" || editpilotprereq == null) { editpilotprereq = "None"; }
            if (editcsoprereq == "" || editcsoprereq == null) { editcsoprereq = "None"; }
            if (editsmaprereq == "" || editsmaprereq == null) { editsmaprereq = "None"; }
            if (editlmprereq == "" || editlmprereq == null) { editlmprereq = "None"; }

            // Only duration is mapped here; prebrief and postbrief are stored as posted.
            if(editduration == "R") { editduration = "0"; }

            // A checked HTML checkbox posts "on" and an unchecked one posts nothing, so any other
            // value, including null, counts as unchecked. Example: a missing EDITPILOT gives
            // "False".
            if (editpilot == "on") { editpilot = "True"; } else { editpilot = "False"; }
            if (editcso == "on") { editcso = "True"; } else { editcso = "False"; }
            if (editsma == "on") { editsma = "True"; } else { editsma = "False"; }
            if (editlm == "on") { editlm = "True"; } else { editlm = "False"; }
            // Review is written as "1" or "0", unlike the role flags, which are written as the
            // text "True" or "False".
            if (editreview == "on") { editreview = "1"; } else { editreview = "0"; }

            string connectionstring;
            connectionstring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            if (type == "build")
            {
                // update row
                SqlConnection updateconnection = new SqlConnection(connectionstring);
                // Every column except the row number and the group key is overwritten, so the row
                // keeps its place in the table.
                SqlCommand commanddata = new SqlCommand("UPDATE Builds_list set DAY=@day,LESSID=@lessid,DURATION=@duration,PREBRIEF=@prebrief,POSTBRIEF=@postbrief,NUM_MISSIONS=@num_missions,PILOT=@pilot,PILOT_PREREQS=@pilot_prereqs,CSO=@cso,CSO_PREREQS=@cso_prereqs,SMA=@sma,SMA_PREREQS=@sma_prereqs,LM=@lm,LM_PREREQS=@lm_prereqs,REVIEW=@review WHERE id=@id", updateconnection);
                commanddata.Parameters.AddWithValue("@day", editday);
                commanddata.Parameters.AddWithValue("@lessid", editlessonid);
                commanddata.Parameters.AddWithValue("@duration", editduration);
                commanddata.Parameters.AddWithValue("@prebrief", editpreb);
                commanddata.Parameters.AddWithValue("@postbrief", editposb);
                commanddata.Parameters.AddWithValue("@num_missions", editnummiss);
                commanddata.Parameters.AddWithValue("@pilot", editpilot);
                commanddata.Parameters.AddWithValue("@pilot_prereqs", editpilotprereq);
                commanddata.Parameters.AddWithValue("@cso", editcso);
                commanddata.Parameters.AddWithValue("@cso_prereqs", editcsoprereq);
                commanddata.Parameters.AddWithValue("@sma", editsma);
                commanddata.Parameters.AddWithValue("@sma_prereqs", editsmaprereq);
                commanddata.Parameters.AddWithValue("@lm", editlm);
                commanddata.Parameters.AddWithValue("@lm_prereqs", editlmprereq);
                commanddata.Parameters.AddWithValue("@review", editreview);
                // editid selects the single row; an id that matches nothing updates no rows and
                // the page still reports success.
                commanddata.Parameters.AddWithValue("@id", editid);
                updateconnection.Open();
                commanddata.ExecuteNonQuery();
                updateconnection.Dispose();
            }
            else
            {
                // update row
                SqlConnection updateconnection = new SqlConnection(connectionstring);
                // Same columns and normalised values as the build branch, against the template
                // table.
                SqlCommand commanddata = new SqlCommand("UPDATE Builds_templates set DAY=@day,LESSID=@lessid,DURATION=@duration,PREBRIEF=@prebrief,POSTBRIEF=@postbrief,NUM_MISSIONS=@num_missions,PILOT=@pilot,PILOT_PREREQS=@pilot_prereqs,CSO=@cso,CSO_PREREQS=@cso_prereqs,SMA=@sma,SMA_PREREQS=@sma_prereqs,LM=@lm,LM_PREREQS=@lm_prereqs,REVIEW=@review WHERE id=@id", updateconnection);
                commanddata.Parameters.AddWithValue("@day", editday);
                commanddata.Parameters.AddWithValue("@lessid", editlessonid);
                commanddata.Parameters.AddWithValue("@duration", editduration);
                commanddata.Parameters.AddWithValue("@prebrief", editpreb);
                commanddata.Parameters.AddWithValue("@postbrief", editposb);
                commanddata.Parameters.AddWithValue("@num_missions", editnummiss);
                commanddata.Parameters.AddWithValue("@pilot", editpilot);
                commanddata.Parameters.AddWithValue("@pilot_prereqs", editpilotprereq);
                commanddata.Parameters.AddWithValue("@cso", editcso);
                commanddata.Parameters.AddWithValue("@cso_prereqs", editcsoprereq);
                commanddata.Parameters.AddWithValue("@sma", editsma);
                commanddata.Parameters.AddWithValue("@sma_prereqs", editsmaprereq);
                commanddata.Parameters.AddWithValue("@lm", editlm);
                commanddata.Parameters.AddWithValue("@lm_prereqs", editlmprereq);
                commanddata.Parameters.AddWithValue("@review", editreview);
                commanddata.Parameters.AddWithValue("@id", editid);
                updateconnection.Open();
                commanddata.ExecuteNonQuery();
                updateconnection.Dispose();
            }

            if (type == "build")
            {
                Response.Write("<script>alert('Row Updated')</script>");
                // Escaped for both the URL and the single-quoted script string.
                Response.Write("<script>window.location.href='../SOITable/editsoitable.aspx?buildid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(buildid)) + "'</script>");
                return;
            }
            Response.Write("<script>alert('Row Updated')</script>");
            // Reached for every type other than "build", so it returns to the template editor with
            // the posted soiid.
            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(soiid)) + "'</script>");

            return;
        }
    }
}
