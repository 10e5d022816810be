/*
 * Writes the list of active lessons as plain text: every lesson with status 1, ordered by
 * LESSNUMBER, as lessid~number | title followed by ^.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Web.Services;
using System.Data.SqlClient;
using System.Web.Script.Services;
using System.Web.Script.Serialization;
using static PELVOZA.SOITable.gettemplate;

namespace PELVOZA.SOITable
{
    public partial class getlessons : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var cnstr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection lessons = new SqlConnection(cnstr);
            lessons.Open();
            // The query has no parameters, so each request returns the whole active list; with no
            // active lessons the response is empty.
            SqlCommand getlessons = new SqlCommand("SELECT * from lesson where status=1 order by LESSNUMBER");
            getlessons.Connection = lessons;
            SqlDataReader lesson_reader = getlessons.ExecuteReader();
            while (lesson_reader.Read())
            {
                var LESSID = lesson_reader["lessid"].ToString();
                var LESSNUMBER = lesson_reader["lessnumber"].ToString();
                var LESSTITLE = lesson_reader["lesstitle"].ToString();
                var combine = LESSNUMBER + " | " + LESSTITLE;
                // Number and title are joined with " | ", the same display form the build and
                // template services use for lesson names.
                Response.Write(LESSID + "~" + combine + "^");

            }
            lessons.Dispose();
        }
    }
}
