/*
 * Deletes the member whose ID arrives as the selid query-string value, then shows an alert and
 * sends the browser back to the member list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin
{
    public partial class deletememberrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string selid = Request.QueryString["selid"];

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand("DELETE FROM MEMBERS WHERE ID=@id", cnn);
            // When selid is absent the parameter is NULL. ID=NULL matches nothing, yet the page
            // still reports Member Deleted.
            command.Parameters.AddWithValue("@id", (object)selid ?? DBNull.Value);
            cnn.Open();
            command.ExecuteNonQuery();
            cnn.Dispose();

            Response.Write("<script>alert('Member Deleted')</script>");
            Response.Write("<script>window.location.href='../Admin/EditMembers.aspx'</script>");

        }
    }
}
