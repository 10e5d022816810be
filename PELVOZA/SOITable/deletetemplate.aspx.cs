/*
 * Removes every Builds_templates row for the SOI id given in the soiid query value, after the same
 * session check as the other pages, then alerts and returns by script to the template editor for
 * that id.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class deletetemplate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            // get query string parameter values
            string countid = Request.QueryString["soiid"];

            // connect to database
            string connectionstring;
            connectionstring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;


            // delete row
            SqlConnection deleteConnection = new SqlConnection(connectionstring);
            // All rows sharing the soiid go in one statement; an id with no rows deletes nothing
            // and the page still reports success.
            SqlCommand deleteCommand = new SqlCommand("DELETE FROM Builds_templates WHERE SOIID=@soiid", deleteConnection);
            deleteCommand.Parameters.AddWithValue("@soiid", countid);
            deleteConnection.Open();
            deleteCommand.ExecuteNonQuery();
            deleteConnection.Dispose();


            Response.Write("<script>alert('Template Deleted')</script>");
            // Encoded for both the URL and the single-quoted script string.
            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(countid)) + "'</script>");
            return;
        }
    }
}
