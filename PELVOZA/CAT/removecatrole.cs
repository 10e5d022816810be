/*
 * Clears the CAT role of the member whose id is the selid query value by setting CATROLES to 0,
 * then shows a message and redirects to Roles.aspx.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public class removecatrole : Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string selid = Request.QueryString["selid"];

            string sql = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection myC = new SqlConnection(sql);
            SqlCommand iCmd = new SqlCommand("UPDATE MEMBERS SET CATROLES=0 where id=@id", myC);
            // A missing selid becomes NULL, which matches no row, yet the success message still
            // appears.
            iCmd.Parameters.AddWithValue("@id", (object)selid ?? DBNull.Value);
            myC.Open();
            iCmd.ExecuteNonQuery();
            myC.Dispose();

            Response.Write("<script>alert('CAT Role Removed')</script>");
            Response.Write("<script>window.location.href='../CAT/Roles.aspx'</script>");
        }
    }
}
