/*
 * Removes one MI item by its row id, selid, and returns to CTS.aspx for the parent CTS given in
 * ctsid, where the item list is built again from MI.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public partial class deleteitem : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string szselid = Request.QueryString["selid"];
            // ctsid only steers the redirect; the delete itself is keyed on selid alone.
            string szselid2 = Request.QueryString["ctsid"];

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmds = new SqlCommand("DELETE FROM MI WHERE ID=@id", cs);
            cmds.Parameters.AddWithValue("@id", szselid);

            cs.Open();

            cmds.ExecuteNonQuery();

            cs.Dispose();

            Response.Write("<script>alert('Item Deleted')</script>");
            Response.Write("<script>window.location.href='../CAT/CTS.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(szselid2)) + "'</script>");

        }
    }
}
