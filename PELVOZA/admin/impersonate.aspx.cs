/*
 * Switches the current session to another member. After confirming the caller's session holds role
 * "1", it clears UserName, UserID and UserRole and reloads them from the MEMBERS row whose id is
 * the selid query value. It then sends the browser to the home page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin
{
    public partial class impersonate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            string userrole = Session["UserRole"].ToString();
            if (userrole != "1") {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string selid = Request.QueryString["selid"];

            // The session values are cleared before the lookup. If no member has the given id, the
            // session ends up with no user, and the next page that checks UserName treats it as
            // timed out.
            Session["UserName"] = null;
            Session["UserID"] = null;
            Session["UserRole"] = null;

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            cnn.Open();
            SqlCommand command = new SqlCommand("SELECT * from MEMBERS where id=@id");
            command.Parameters.AddWithValue("@id", (object)selid ?? DBNull.Value);
            command.Connection = cnn;
            SqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                string username = reader["username"].ToString();
                // The member's userroles column becomes the session role, so later role "1" checks
                // follow the impersonated member's role.
                string userroles = reader["userroles"].ToString();
                Session["UserName"] = username;
                // Set from the query value rather than a column, so it keeps the exact text that
                // was passed in.
                Session["UserID"] = selid;
                Session["UserRole"] = userroles;
            }
            cnn.Dispose();

            Response.Write("<script>window.location.href='../home/Home.aspx'</script>");
        }
    }
}
