/*
 * Removes the CTS row whose ID matches the selid query value once the signed-in member is found to
 * hold catroles "1", then writes script that alerts and sends the browser to EditCTS.aspx. The
 * role lookup and the delete each open and dispose their own connection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public partial class deleteCTS : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string catroles = "";
            if (Session["UserID"] != null)
            {
                SqlConnection conrole = new SqlConnection(ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString);
                SqlCommand comrole = new SqlCommand("SELECT catroles from MEMBERS where id=@id", conrole);
                comrole.Parameters.AddWithValue("@id", Session["UserID"].ToString());
                conrole.Open();
                catroles = Convert.ToString(comrole.ExecuteScalar());
                conrole.Dispose();
            }
            // Sessions without UserID leave catroles empty, so they are denied along with any role
            // other than "1".
            if (catroles != "1")
            {
                Response.Write("<script>alert('Access Denied!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }


            string szselid = Request.QueryString["selid"];

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmds = new SqlCommand("DELETE FROM CTS WHERE ID=@id", cs);
            cmds.Parameters.AddWithValue("@id", szselid);
           

            cs.Open();

            // The count of affected rows is not checked, so a missing ID still reports success.
            cmds.ExecuteNonQuery();

            cs.Dispose();

            Response.Write("<script>alert('CTS Deleted')</script>");
            Response.Write("<script>window.location.href='../CAT/EditCTS.aspx'</script>");

        }
    }
}
