/*
 * Toggles the CAT role status of the member named by the selid query value, for a signed-in member
 * whose catroles value is "1". Page_Load checks that role, reads the target member's current
 * catrole_status, writes the opposite value back over a separate connection, then emits script
 * that alerts and returns the browser to Roles.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using OfficeOpenXml;

namespace PELVOZA.CAT
{
    public partial class changecatrolestatus : System.Web.UI.Page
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
            // Anyone without a session, or without catroles "1", gets the alert and redirect
            // script, and nothing is changed.
            if (catroles != "1")
            {
                Response.Write("<script>alert('Access Denied!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }


            string szselid = Request.QueryString["selid"];

            string szStat = "";

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            con.Open();

            SqlCommand cmd;

            SqlDataReader rdr;

            cmd = new SqlCommand("SELECT * from MEMBERS where id=@id");
            cmd.Parameters.AddWithValue("@id", szselid);
            cmd.Connection = con;
            rdr = cmd.ExecuteReader();

            // If several rows match, the last one read wins; if none match, szStat stays empty.
            while (rdr.Read())
            {
                szStat = rdr["catrole_status"].ToString();
                
            }

            con.Dispose();



            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmds = new SqlCommand("");

            // Empty or "1" becomes 2 and any other value becomes 1, so "2" toggles back to 1 and a
            // member with no status yet starts at 2.
            if (szStat == "" || szStat == "1")
            { 
                cmds = new SqlCommand("UPDATE MEMBERS SET CATROLE_STATUS=2 where id=@id", cs);
            }
            else
            { 
                cmds = new SqlCommand("UPDATE MEMBERS SET CATROLE_STATUS=1 where id=@id", cs);
            }
            cmds.Parameters.AddWithValue("@id", szselid);



            cs.Open();
            // The update runs even when no member matched; it then changes zero rows and the
            // success alert still appears.
            cmds.ExecuteNonQuery();
            cs.Dispose();
        

            Response.Write("<script>alert('CAT Role Status Updated')</script>");
            Response.Write("<script>window.location.href='../CAT/Roles.aspx'</script>");
        }
    }
}
