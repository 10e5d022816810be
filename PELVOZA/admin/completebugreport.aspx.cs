/*
 * Marks a bug report as completed. The posted editid selects the bugreport row, whose response is
 * set to the posted text, status to 1 and completion date to the server's current time. A script
 * alert then sends the browser back to the bug report list, where status 1 is shown as Completed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Specialized;

namespace PELVOZA.admin
{
    public partial class completebugreport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection myform = Request.Form;
            string editid = myform["editid"];
            string response = myform["response"];

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand("UPDATE bugreport SET RESPONSE=@response,STATUS=1,COMPLETIONDATE='" + DateTime.Now.ToString() + "' where id=@id", cnn);
            command.Parameters.AddWithValue("@response", (object)response ?? DBNull.Value);
            // A missing editid is bound as NULL. Because id=NULL matches no row, nothing is
            // updated, but the success alert still appears.
            command.Parameters.AddWithValue("@id", (object)editid ?? DBNull.Value);
            cnn.Open();
            command.ExecuteNonQuery();
            cnn.Dispose();

            Response.Write("<script>alert('Report Completed')</script>");
            Response.Write("<script>window.location.href='../Admin/BugReports.aspx'</script>");
        }
    }
}
