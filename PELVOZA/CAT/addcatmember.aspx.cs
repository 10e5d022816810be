/*
 * Handles a posted form that gives a member a category role. It uses the same catroles check as
 * the add-topic page. It then updates the MEMBERS row named by the posted "members" field, writing
 * the posted "catroles" value and setting CATROLE_STATUS to 1. It reports by script alert and
 * redirect.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class addcatmember : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Stays empty without a signed-in session, which leads to the denial below.
            string catroles = "";
            if (Session["UserID"] != null)
            {
                System.Data.SqlClient.SqlConnection conrole = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString);
                System.Data.SqlClient.SqlCommand comrole = new System.Data.SqlClient.SqlCommand("SELECT catroles from MEMBERS where id=@id", conrole);
                comrole.Parameters.AddWithValue("@id", Session["UserID"].ToString());
                conrole.Open();
                catroles = Convert.ToString(comrole.ExecuteScalar());
                conrole.Dispose();
            }
            // Only a value of exactly "1" passes. A member given "1" through this page therefore
            // passes this check and the one on the add-topic page.
            if (catroles != "1")
            {
                Response.Write("<script>alert('Access Denied!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            // Both values come straight from the posted form, and a missing field gives null.
            String ptsid = coll["members"];
            String catrole = coll["catroles"];

            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            // If no row has the posted id, the update changes nothing, and the success message
            // below is still written.
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("UPDATE MEMBERS SET CATROLES=@catroles, CATROLE_STATUS=1 where id=@id", myConnection2);
            myCommand2.Parameters.AddWithValue("@catroles", catrole);
            myCommand2.Parameters.AddWithValue("@id", ptsid);
            myConnection2.Open();
            myCommand2.ExecuteNonQuery();
            myConnection2.Dispose();

            Response.Write("<script>alert('CAT Member Added')</script>");
            Response.Write("<script>window.location.href='../CAT/Roles.aspx'</script>");
        }
    }
}
