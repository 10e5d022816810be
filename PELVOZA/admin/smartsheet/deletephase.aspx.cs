/*
 * Deletes the SMARTSHEET_PHASES row whose ID equals the selid query-string value, then shows an
 * alert and sends the browser back to the phases list by script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//INCLUDE REFERENCES BELOW
using System.Configuration;
using System.Data.SqlClient;


namespace PELVOZA.admin.smartsheet
{
    public partial class deletephase : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //GRAB VALUES
            string stid = Request.QueryString["selid"];

            //DELETE DATA FROM TABLE
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conners);
            // An id that matches no row deletes nothing, yet the success alert below still shows;
            // a missing selid leaves the parameter null and the command throws.
            SqlCommand com = new SqlCommand("DELETE FROM SMARTSHEET_PHASES WHERE ID=@id", con);
            com.Parameters.AddWithValue("@id", stid);

            con.Open();
            com.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('Phase Deleted')</script>");
            Response.Write("<script>window.location.href='../Admin/Phases.aspx'</script>");
        }
    }
}
