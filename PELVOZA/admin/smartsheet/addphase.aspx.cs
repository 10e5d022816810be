/*
 * Inserts one row into SMARTSHEET_PHASES using the posted phasename field, then shows an alert and
 * sends the browser to the phases list by script.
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
    public partial class addphase : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //GRAB VALUES
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            // A missing form field gives null, and a parameter whose value is null (rather than
            // DBNull) counts as not supplied, so the insert throws instead of storing NULL.
            string phasename = forms["phasename"];

            //SAVE DATA
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conners);

            SqlCommand com1 = new SqlCommand("INSERT INTO SMARTSHEET_PHASES (phasename) VALUES (@phasename)", con);
            com1.Parameters.AddWithValue("@phasename", phasename);
            con.Open();
            com1.ExecuteNonQuery();
            con.Dispose();

            // Reaching this point means ExecuteNonQuery returned; any database error would have
            // thrown before the alert.
            Response.Write("<script>alert('Phase Added')</script>");
            Response.Write("<script>window.location.href='../Admin/Phases.aspx'</script>");
        }
    }
}
