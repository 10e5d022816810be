/*
 * Flags one MEMBERS row as part of the workspace by setting SMARTSHEET to 1. It then alerts and
 * redirects to the workspace profiles menu. Posting the same id again only sets the flag to 1
 * again, so repeats have no further effect.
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
    public partial class addmember : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection forms = Request.Form;

            // The whole posted value is used as a single id in the WHERE clause, so only a row
            // whose id equals it exactly is updated.
            string m1 = forms["members"];

            string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(s);

            SqlCommand cmdup = new SqlCommand("UPDATE MEMBERS SET SMARTSHEET=1 where id=@id", con);
            cmdup.Parameters.AddWithValue("@id", m1);
            con.Open();
            cmdup.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('Member added to Workspace')</script>");
            Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=menu'</script>");
        }
    }
}
