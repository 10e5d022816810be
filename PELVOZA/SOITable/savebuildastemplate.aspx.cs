/*
 * Replaces an SOI's template with the lesson rows of one build. After a session check, it looks up
 * the soiid that owns the build given in the query string. It then deletes every existing
 * Builds_templates row for that soiid and copies each Builds_list row of the build into
 * Builds_templates, keeping its row_number. The delete must run before the copy, so the template
 * ends up holding exactly the build's rows instead of a mix of old and new ones. It finishes by
 * redirecting to the template page for that SOI.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class savebuildastemplate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Write does not end the request, so the return is what keeps an expired
            // session from deleting or copying anything.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            string buildid = Request.QueryString["buildid"];
            string conStr = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            string soiid = "";

            System.Data.SqlClient.SqlConnection myconnect = new System.Data.SqlClient.SqlConnection(conStr);
            myconnect.Open();
            // If no build has this id, soiid stays "", and the delete and inserts below use that
            // empty value.
            System.Data.SqlClient.SqlCommand countqueryids = new System.Data.SqlClient.SqlCommand("SELECT * from Builds where id=@buildid");
            countqueryids.Parameters.AddWithValue("@buildid", buildid);
            countqueryids.Connection = myconnect;
            System.Data.SqlClient.SqlDataReader countreaderid = countqueryids.ExecuteReader();
            while (countreaderid.Read())
            {
                soiid = countreaderid["soiid"].ToString();

            }
            myconnect.Dispose();


            // The delete and the inserts run on separate connections with no transaction. An
            // insert that fails partway leaves the template holding only the rows copied so far.
            System.Data.SqlClient.SqlConnection myconnectd = new System.Data.SqlClient.SqlConnection(conStr);
            System.Data.SqlClient.SqlCommand delrow = new System.Data.SqlClient.SqlCommand("delete from Builds_templates where soiid=@soiid", myconnectd);
            delrow.Parameters.AddWithValue("@soiid", soiid);
            myconnectd.Open();
            delrow.ExecuteNonQuery();
            myconnectd.Dispose();


            System.Data.SqlClient.SqlConnection myconnect1 = new System.Data.SqlClient.SqlConnection(conStr);
            myconnect1.Open();
            // Build rows are read in id order and re-inserted in that order; an empty build leaves
            // the template empty after the delete.
            System.Data.SqlClient.SqlCommand countquery = new System.Data.SqlClient.SqlCommand("SELECT * from Builds_list where BUILDID=@buildid order by id");
            countquery.Parameters.AddWithValue("@buildid", buildid);
            countquery.Connection = myconnect1;
            System.Data.SqlClient.SqlDataReader countreader = countquery.ExecuteReader();

            while (countreader.Read())
            {
                string row_number = countreader["row_number"].ToString();

                string day = countreader["day"].ToString();
                string lessid = countreader["lessid"].ToString();

                string duration = countreader["duration"].ToString();
                string prebrief = countreader["prebrief"].ToString();
                string postbrief = countreader["postbrief"].ToString();
                string num_missions = countreader["num_missions"].ToString();
                string pilot = countreader["pilot"].ToString();
                string pilot_prereqs = countreader["pilot_prereqs"].ToString();
                string cso = countreader["cso"].ToString();
                string cso_prereqs = countreader["cso_prereqs"].ToString();
                string sma = countreader["sma"].ToString();
                string sma_prereqs = countreader["sma_prereqs"].ToString();
                string lm = countreader["lm"].ToString();
                string lm_prereqs = countreader["lm_prereqs"].ToString();
                string review = countreader["review"].ToString();


                // A fresh connection per insert is needed because myconnect1 is held by the open
                // reader until the loop ends.
                System.Data.SqlClient.SqlConnection myconnect2 = new System.Data.SqlClient.SqlConnection(conStr);
                System.Data.SqlClient.SqlCommand addrow = new System.Data.SqlClient.SqlCommand("insert into Builds_templates (soiid, row_number, day, lessid, duration, prebrief, postbrief, num_missions, pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs, review) values (@soiid, @row_number, @day, @lessid, @duration, @prebrief, @postbrief, @num_missions, @pilot, @pilot_prereqs, @cso, @cso_prereqs, @sma, @sma_prereqs, @lm, @lm_prereqs, @review)", myconnect2);
                addrow.Parameters.AddWithValue("@soiid", soiid);
                addrow.Parameters.AddWithValue("@row_number", row_number);
                addrow.Parameters.AddWithValue("@day", day);
                addrow.Parameters.AddWithValue("@lessid", lessid);
                addrow.Parameters.AddWithValue("@duration", duration);
                addrow.Parameters.AddWithValue("@prebrief", prebrief);
                addrow.Parameters.AddWithValue("@postbrief", postbrief);
                addrow.Parameters.AddWithValue("@num_missions", num_missions);
                addrow.Parameters.AddWithValue("@pilot", pilot);
                addrow.Parameters.AddWithValue("@pilot_prereqs", pilot_prereqs);
                addrow.Parameters.AddWithValue("@cso", cso);
                addrow.Parameters.AddWithValue("@cso_prereqs", cso_prereqs);
                addrow.Parameters.AddWithValue("@sma", sma);
                addrow.Parameters.AddWithValue("@sma_prereqs", sma_prereqs);
                addrow.Parameters.AddWithValue("@lm", lm);
                addrow.Parameters.AddWithValue("@lm_prereqs", lm_prereqs);
                addrow.Parameters.AddWithValue("@review", review);
                myconnect2.Open();
                addrow.ExecuteNonQuery();
                myconnect2.Dispose();
            }

            myconnect1.Dispose();

            // Passing true ends the page's processing after the redirect is issued; soiid is
            // placed in the URL as it is, without encoding.
            Response.Redirect("../SOITable/newsoitable.aspx?soiid=" + soiid, true);

        }
    }
}
