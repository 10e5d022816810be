/*
 * Archives one build by setting its STATUSID to 2, taking the build id from the query string. It
 * runs only when a session user exists and the posted token field equals the session's form token;
 * otherwise it redirects to the start page or back to the active builds list. After the update it
 * alerts and redirects to the archived builds page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;


namespace PELVOZA.SOITable
{
    public class archivesoi : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            // Only the Archive button's POST carries the session's token (activesoibuilds.aspx).
            if (Session["FormToken"] == null || Request.Form["token"] != Session["FormToken"].ToString())
            {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../SOITable/activesoibuilds.aspx'</script>");
                return;
            }

            // The id comes from the query string rather than the form, and it is null when the
            // buildid parameter is absent.
            string buildver = Request.QueryString["buildid"];
            //MAKES CONNECTION
            string conn1 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(conn1);
            //STATUS 1 DEFAULT ACTIVE , 2 ARCHIVE
            SqlCommand command = new SqlCommand("UPDATE BUILDS SET STATUSID=2 where id=@buildid", conn);
            // When buildid is missing, DBNull makes the WHERE clause match no row, so nothing
            // changes.
            command.Parameters.AddWithValue("@buildid", (object)buildver ?? DBNull.Value);

            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
            // This alert is written after ExecuteNonQuery whatever the affected row count was,
            // including zero.
            Response.Write("<script>alert('Build Archived')</script>");
            Response.Write("<script>window.location.href='../SOITable/archivedsoibuilds.aspx'</script>");

        }
    }
}
