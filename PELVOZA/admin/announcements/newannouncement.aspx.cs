/*
 * Inserts a new announcement built from the posted fields announcement, startdatetime and
 * enddatetime, then alerts and navigates the browser to the list. The id column is not supplied,
 * so the table itself must generate it. Unlike the edit page, a load without form data still
 * attempts an insert with all three values NULL. Whether that succeeds depends on the table's
 * column rules.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin.announcements
{
    public partial class newannouncement : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var NewFormData = Request.Form;
            string announcement = NewFormData["announcement"];
            string startdatetime = NewFormData["startdatetime"];
            string enddatetime = NewFormData["enddatetime"];

            string strcon = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(strcon);
            SqlCommand cmd = new SqlCommand("INSERT INTO ANNOUNCEMENTS (announcement, startdatetime, enddatetime) VALUES (@announcement,@startdatetime,@enddatetime)", con);
            cmd.Parameters.AddWithValue("@announcement", (object)announcement ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@startdatetime", (object)startdatetime ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@enddatetime", (object)enddatetime ?? DBNull.Value);
            con.Open();
            // If the insert throws, the lines below are skipped and the connection is not disposed
            // here.
            cmd.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('New Announcement Added')</script>");
            Response.Write("<script>window.location.href='../admin/announcements.aspx'</script>");
        }
    }
}
