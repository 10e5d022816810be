/*
 * Inserts one row into SMARTSHEET_TASK_STATUS using the posted statusname field, then shows an
 * alert and sends the browser to the status list by script.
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
    public partial class addstatus : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //GRAB VALUES
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            // A missing field gives null, and a null parameter value counts as not supplied, so
            // the insert throws instead of storing NULL.
            string statusname = forms["statusname"];

            //SAVE DATA
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conners);

            SqlCommand com1 = new SqlCommand("INSERT INTO SMARTSHEET_TASK_STATUS (statusname) VALUES (@statusname)", con);
            com1.Parameters.AddWithValue("@statusname", statusname);
            con.Open();
            com1.ExecuteNonQuery();
            con.Dispose();

            // This alert is reached only when the insert did not throw.
            Response.Write("<script>alert('Status Added')</script>");
            Response.Write("<script>window.location.href='../Admin/Status.aspx'</script>");
        }
    }
}
