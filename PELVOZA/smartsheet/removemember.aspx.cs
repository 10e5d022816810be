/*
 * Clears the SMARTSHEET flag for one member, identified by the selid query value. Page_Load first
 * checks that a UserName is in session, then sets SMARTSHEET to 0 on the matching MEMBERS row. It
 * replies with script that shows an alert and sends the browser back to the workspace profiles
 * page.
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

namespace PELVOZA.smartsheet
{
    public class removemember : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no UserName in session, the script sends the browser to the default page, and
            // return stops the update from running.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string getid = Request.QueryString["selid"];

            //remove from member
            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(CS);
            SqlCommand cmd = new SqlCommand("UPDATE MEMBERS SET SMARTSHEET=0 where ID=@id", conn);
            // The selid value is bound as a parameter instead of being joined into the SQL text.
            cmd.Parameters.AddWithValue("@id", getid);
            conn.Open();
            cmd.ExecuteNonQuery();
            conn.Dispose();

            Response.Write("<script>alert('Member removed from Workspace')</script>");
            Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=menu'</script>");

        }
    }
}
