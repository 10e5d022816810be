/*
 * Clears the deletion state of one Resources row, chosen by the id query value. Status goes back
 * to 0, and Deleted_By and Deleted_On are blanked. Page_Load first requires a UserName in session,
 * then runs the update. It replies with script that shows an alert and returns the browser to the
 * Smartsheet page.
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

namespace PELVOZA.smartsheet
{
    public class restoreresource : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                // Returning here keeps a request with an expired session from reaching the update
                // below.
                return;
            }

            string getid = Request.QueryString["id"];

            //restore resource
            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(CS);
            // The deletion fields are set to empty strings rather than NULL, and an id that
            // matches no row changes nothing.
            SqlCommand cmd = new SqlCommand("UPDATE Resources SET Status=0,Deleted_By='',Deleted_On='' where id=@id", conn);
            cmd.Parameters.AddWithValue("@id", getid);
            conn.Open();
            cmd.ExecuteNonQuery();
            conn.Dispose();

            Response.Write("<script>alert('Resource Restored')</script>");
            Response.Write("<script>window.location.href='../smartsheet/Smartsheet.aspx'</script>");

        }
    }
}
