/*
 * Creates a new build from an SOI's template. It inserts a Builds row with status 1 for the soiid
 * in the query string and the session's UserID, and reads back the new id. It then copies every
 * Builds_template row for that SOI into Builds_list under the new build, keeping each row_number.
 * Finally it alerts and sends the browser to the active builds page. If the SOI has no template
 * rows, the build is still created, with an empty list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class savebuild : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string soiid = Request.QueryString["soiid"];
            string conStr = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // If the session has no UserID, ToString throws here, before any row is written.
            string user = Session["UserID"].ToString();

            System.Data.SqlClient.SqlConnection myconnect = new System.Data.SqlClient.SqlConnection(conStr);
            // SCOPE_IDENTITY in the same batch returns the identity created by this insert.
            // ExecuteScalar takes that first column, for example 42, which becomes the string
            // "42".
            System.Data.SqlClient.SqlCommand addrow = new System.Data.SqlClient.SqlCommand("insert into Builds (statusid, soiid, created_by, creation_date) values (1, @soiid, @created_by, @creation_date); SELECT SCOPE_IDENTITY()", myconnect);
            addrow.Parameters.AddWithValue("@soiid", soiid);
            addrow.Parameters.AddWithValue("@created_by", user);
            // The creation date is bound as text formatted by the server's current culture, not as
            // a DateTime value.
            addrow.Parameters.AddWithValue("@creation_date", DateTime.Now.ToString());
            myconnect.Open();
            string newbuildid = addrow.ExecuteScalar().ToString();
            myconnect.Dispose();

            
            
            string buildid = "";
            System.Data.SqlClient.SqlConnection myconnect1 = new System.Data.SqlClient.SqlConnection(conStr);
            myconnect1.Open();
            // Reads the new row back by its id; if no row matches, buildid stays "" and the copied
            // list rows get an empty buildid.
            System.Data.SqlClient.SqlCommand countqueryids = new System.Data.SqlClient.SqlCommand("SELECT top 1 * from Builds where id=@id order by id desc");
            countqueryids.Parameters.AddWithValue("@id", newbuildid);
            countqueryids.Connection = myconnect1;
            System.Data.SqlClient.SqlDataReader countreaderid = countqueryids.ExecuteReader();
            while (countreaderid.Read())
            {
                buildid = countreaderid["id"].ToString();

            }
            myconnect1.Dispose();



            System.Data.SqlClient.SqlConnection myconnect2 = new System.Data.SqlClient.SqlConnection(conStr);
            myconnect2.Open();
            // Template rows are read in id order and inserted in that order, with their row_number
            // values copied as they are rather than recounted.
            System.Data.SqlClient.SqlCommand countquery = new System.Data.SqlClient.SqlCommand("SELECT * from Builds_templates where SOIID=@soiid order by id");
            countquery.Parameters.AddWithValue("@soiid", soiid);
            countquery.Connection = myconnect2;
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

                // Each insert opens its own connection because myconnect2 is still busy with the
                // open reader while the loop runs.
                System.Data.SqlClient.SqlConnection myconnect3 = new System.Data.SqlClient.SqlConnection(conStr);
                System.Data.SqlClient.SqlCommand addrow2 = new System.Data.SqlClient.SqlCommand("insert into Builds_list (buildid, row_number, day, lessid, duration, prebrief, postbrief, num_missions, pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs, review) values (@buildid, @row_number, @day, @lessid, @duration, @prebrief, @postbrief, @num_missions, @pilot, @pilot_prereqs, @cso, @cso_prereqs, @sma, @sma_prereqs, @lm, @lm_prereqs, @review)", myconnect3);
                addrow2.Parameters.AddWithValue("@buildid", buildid);
                addrow2.Parameters.AddWithValue("@row_number", row_number);
                addrow2.Parameters.AddWithValue("@day", day);
                addrow2.Parameters.AddWithValue("@lessid", lessid);
                addrow2.Parameters.AddWithValue("@duration", duration);
                addrow2.Parameters.AddWithValue("@prebrief", prebrief);
                addrow2.Parameters.AddWithValue("@postbrief", postbrief);
                addrow2.Parameters.AddWithValue("@num_missions", num_missions);
                addrow2.Parameters.AddWithValue("@pilot", pilot);
                addrow2.Parameters.AddWithValue("@pilot_prereqs", pilot_prereqs);
                addrow2.Parameters.AddWithValue("@cso", cso);
                addrow2.Parameters.AddWithValue("@cso_prereqs", cso_prereqs);
                addrow2.Parameters.AddWithValue("@sma", sma);
                addrow2.Parameters.AddWithValue("@sma_prereqs", sma_prereqs);
                addrow2.Parameters.AddWithValue("@lm", lm);
                addrow2.Parameters.AddWithValue("@lm_prereqs", lm_prereqs);
                addrow2.Parameters.AddWithValue("@review", review);
                myconnect3.Open();
                addrow2.ExecuteNonQuery();
                myconnect3.Dispose();
            }

            // The reader connection is disposed only after the loop, since every insert depends on
            // rows still being read from it.
            myconnect2.Dispose();

            Response.Write("<script>alert('New Build Added')</script>");
            Response.Write("<script>window.location.href='../SOITable/activesoibuilds.aspx'</script>");

        }
    }
}
