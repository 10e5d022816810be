/*
 * Soft-deletes one Resources row: the row id comes from the query string and the acting user from
 * the session. The row is flagged with Status=1 plus who deleted it and when, and scripts then
 * show an alert and send the browser back to the Smartsheet page.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace PELVOZA.smartsheet
{
    public class deleteresource : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string rowid = Request.QueryString["id"];
            string id = Session["UserID"].ToString();

            string SYNOLOR_WEB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING);
            // The row is kept and only flagged, and no attachment files are touched here.
            SqlCommand command = new SqlCommand("UPDATE Resources SET Status=1,Deleted_By=@deletedby,Deleted_On=@deletedon where id=@id", connection);
            command.Parameters.AddWithValue("@deletedby", id);
            command.Parameters.AddWithValue("@deletedon", DateTime.Now.ToString());
            command.Parameters.AddWithValue("@id", rowid);
            connection.Open();
            command.ExecuteNonQuery();
            connection.Dispose();

            Response.Write("<script>alert('Resource Deleted')</script>");
            Response.Write("<script>window.location.href='../smartsheet/Smartsheet.aspx'</script>");
        }
    }
}
