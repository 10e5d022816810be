/*
 * Returns every Builds_templates row of one SOI as plain text, in the same fourteen-field,
 * '~'-separated, '^'-terminated layout as getbuilddata.aspx, or the single character 0 when the
 * SOI has no rows. The connection is opened inside try, so the finally disposes it whether the
 * query succeeds or throws.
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
    public partial class gettemplatedata : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string SOIID = Request.QueryString["soiid"];

            var cnstr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection SOI = new SqlConnection(cnstr);
            try
            {
                SOI.Open();
                // With no ORDER BY, rows follow the server's order rather than row_number.
                SqlCommand SOI_Admin = new SqlCommand("SELECT * from Builds_templates where soiid=@soiid");
                SOI_Admin.Parameters.AddWithValue("@soiid", SOIID);
                SOI_Admin.Connection = SOI;
                SqlDataReader SOI_reader = SOI_Admin.ExecuteReader();
                // HasRows lets an empty template be answered with 0 instead of an empty body, so
                // the caller can tell the two apart before splitting.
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
                        // Unlike getbuilddata.aspx, empty prerequisite columns are sent as empty
                        // strings and are not replaced by None.
                        string pilot_prereqs = SOI_reader["pilot_prereqs"].ToString();
                        string cso = SOI_reader["cso"].ToString();
                        string cso_prereqs = SOI_reader["cso_prereqs"].ToString();
                        string sma = SOI_reader["sma"].ToString();
                        string sma_prereqs = SOI_reader["sma_prereqs"].ToString();
                        string lm = SOI_reader["lm"].ToString();
                        string lm_prereqs = SOI_reader["lm_prereqs"].ToString();
                        // The field order is day, lessid, duration, prebrief, postbrief and
                        // num_missions, then flag and prerequisites for pilot, cso, sma and lm.
                        // Values are not escaped, so none may contain '~' or '^'.
                        Response.Write(day + "~" + lessid + "~" + duration + "~" + prebrief + "~" + postbrief + "~" + num_missions + "~" + pilot + "~" +
                            pilot_prereqs + "~" + cso + "~" + cso_prereqs + "~" + sma + "~" + sma_prereqs + "~" + lm + "~" + lm_prereqs + "^");
                    }
                }
                else
                {
                    Response.Write(0);
                }

            }
            finally
            {
                SOI.Dispose();
            }
        }
    }
}
