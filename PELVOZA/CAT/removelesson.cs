/*
 * Deletes the SOILESS row whose id is the selid query value, then shows a message and returns the
 * browser to the SOI page named by soiid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public class removelesson : Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string selid = Request.QueryString["selid"];
            string soiid = Request.QueryString["soiid"];

            string sql = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection myC = new SqlConnection(sql);
            SqlCommand sCmd = new SqlCommand("DELETE FROM SOILESS WHERE id=@id", myC);
            // A missing selid becomes NULL and matches no row. The message is shown either way,
            // since the affected row count is not checked.
            sCmd.Parameters.AddWithValue("@id", (object)selid ?? DBNull.Value);
            myC.Open();
            sCmd.ExecuteNonQuery();
            myC.Dispose();

            Response.Write("<script>alert('Lesson Dissociated')</script>");
            // soiid is JavaScript-encoded so it can sit inside the quoted script string. It is not
            // URL-encoded.
            Response.Write("<script>window.location.href='../CAT/SOI.aspx?id=" + HttpUtility.JavaScriptStringEncode(soiid) + "'</script>");
        }
    }
}
