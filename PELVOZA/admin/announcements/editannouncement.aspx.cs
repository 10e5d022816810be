/*
 * Overwrites one announcement's text, start and end values with the posted fields editid,
 * editannouncement, editstartdatetime and editenddatetime, then alerts and navigates back to the
 * list. It runs on every load. A request with no form data turns every parameter into DBNull, so
 * `id=NULL` matches nothing and no row changes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin.announcements
{
    public partial class editannouncement : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var NewFormData = Request.Form;
            string id = NewFormData["editid"];
            string announcement = NewFormData["editannouncement"];
            string startdatetime = NewFormData["editstartdatetime"];
            string enddatetime = NewFormData["editenddatetime"];

            string strcon = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(strcon);
            SqlCommand cmd = new SqlCommand("UPDATE ANNOUNCEMENTS SET announcement=@announcement,startdatetime=@startdatetime,enddatetime=@enddatetime where id=@id", con);
            // AddWithValue sends each field as a string, which leaves conversion into the column
            // types to the database.
            cmd.Parameters.AddWithValue("@announcement", (object)announcement ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@startdatetime", (object)startdatetime ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@enddatetime", (object)enddatetime ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
            con.Open();
            cmd.ExecuteNonQuery();
            // Dispose closes the connection, but it is reached only when ExecuteNonQuery does not
            // throw.
            con.Dispose();

            Response.Write("<script>alert('Announcement Updated')</script>");
            Response.Write("<script>window.location.href='../Admin/announcements.aspx'</script>");
        }
    }
}
