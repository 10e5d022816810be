/*
 * Returns every builds_list row of one build as plain text for a client script to split. Page_Load
 * runs one parameterized query on the buildid from the query string and writes fourteen fields per
 * row, joined by '~', with each row ending in '^'. When the build has no rows, it writes the
 * single character 0.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
namespace PELVOZA.SOITable
{
    public partial class getbuilddata : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string SOIID = Request.QueryString["buildid"];

            var cnstr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection SOI = new SqlConnection(cnstr);
            SOI.Open();
            // There is no ORDER BY, so rows follow the server's order, not row_number.
            SqlCommand SOI_Admin = new SqlCommand("SELECT * from Builds_list where buildid=@buildid");
            SOI_Admin.Parameters.AddWithValue("@buildid", SOIID);
            SOI_Admin.Connection = SOI;
            SqlDataReader SOI_reader = SOI_Admin.ExecuteReader();
            // HasRows separates an empty build, answered by 0, from a build with rows; the caller
            // has to tell the two apart before splitting.
            if (SOI_reader.HasRows == true)
            {
                while (SOI_reader.Read())
                {
                    string day = SOI_reader["day"].ToString();
                    string lessid = SOI_reader["lessid"].ToString();
                    string duration = SOI_reader["duration"].ToString();
                    string prebrief = SOI_reader["prebrief"].ToString();
                    string postbrief = SOI_reader["postbrief"].ToString();
                    string num_missions = SOI_reader["num_missions"].ToString();
                    string pilot = SOI_reader["pilot"].ToString();
                    string pilot_prereqs = SOI_reader["pilot_prereqs"].ToString();
                    string cso = SOI_reader["cso"].ToString();
                    string cso_prereqs = SOI_reader["cso_prereqs"].ToString();
                    string sma = SOI_reader["sma"].ToString();
                    string sma_prereqs = SOI_reader["sma_prereqs"].ToString();
                    string lm = SOI_reader["lm"].ToString();
                    string lm_prereqs = SOI_reader["lm_prereqs"].ToString();

                    // Empty prerequisite columns go out as None, the same word getbuilds.asmx
                    // compares stored lists against before it looks up any lessons.
                    if (pilot_prereqs == "")
                    {
                        pilot_prereqs = "None";
                    }
                    if (cso_prereqs == "")
                    {
                        cso_prereqs = "None";
                    }
                    if (sma_prereqs == "")
                    {
                        sma_prereqs = "None";
                    }
                    if (lm_prereqs == "")
                    {
                        lm_prereqs = "None";
                    }

                    // The field order is fixed: day, lessid, duration, prebrief, postbrief and
                    // num_missions, then each role flag followed by its prerequisites for pilot,
                    // cso, sma and lm. Values are written unescaped, so none may contain '~' or
                    // '^'. The trailing '^' leaves an empty last piece when the text is split.
                    Response.Write(day + "~" + lessid + "~" + duration + "~" + prebrief + "~" + postbrief + "~" + num_missions + "~" + pilot + "~" +
                        pilot_prereqs + "~" + cso + "~" + cso_prereqs + "~" + sma + "~" + sma_prereqs + "~" + lm + "~" + lm_prereqs + "^");
                }
            }
            else
            {
                Response.Write(0);
            }

            SOI.Dispose();
        }
    }
}
