/*
 * Sets one BUILDS row back to STATUSID 1 and then sends the browser to the active builds page. The
 * row is chosen by the buildid query value. It works only while the session holds a user name;
 * otherwise it alerts and returns to the start page without touching the database.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace PELVOZA.SOITable
{
    public partial class unarchivesoi : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the session user name is checked. The early return means no connection is
            // opened for a timed-out session.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            string id = Request.QueryString["buildid"];
            string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(s);

            // Only rows whose id equals the query value are changed, so an unknown id updates
            // nothing but still shows the success alert below.
            SqlCommand cmdup = new SqlCommand("UPDATE BUILDS SET STATUSID=1 where id=@id", con);
            cmdup.Parameters.AddWithValue("@id", id);
            con.Open();
            cmdup.ExecuteNonQuery();
            con.Dispose();

            // The alert script is written before the redirect script, so the message is shown
            // before the browser moves to the active builds list.
            Response.Write("<script>alert('Build Un-Archived')</script>");
            Response.Write("<script>window.location.href='../SOITable/activesoibuilds.aspx'</script>");
        }
    }
}
