/*
 * Deletes the announcement whose ID arrives in the selid query string, then alerts and navigates
 * the browser back to the announcement list. A missing selid becomes DBNull, so `ID=NULL` matches
 * no row and nothing is deleted, but the confirmation alert is still written.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin.announcements
{
    public partial class deleteannouncement : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var query = Request.QueryString["selid"];
            string strcon = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(strcon);
            SqlCommand cmd = new SqlCommand("DELETE FROM ANNOUNCEMENTS WHERE ID=@id", con);
            cmd.Parameters.AddWithValue("@id", (object)query ?? DBNull.Value);
            con.Open();
            cmd.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('Announcement Deleted')</script>");
            Response.Write("<script>window.location.href='../Admin/announcements.aspx'</script>");
        }
    }
}
