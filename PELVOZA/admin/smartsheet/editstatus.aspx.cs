/*
 * Renames one SMARTSHEET_TASK_STATUS row from two posted fields, then shows an alert and sends the
 * browser back to the status list by script.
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
    public partial class editstatus : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //GRAB VALUES
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            // editid selects the row to change and editstatusname supplies the new name; if either
            // field is absent its parameter is null and the update throws.
            string editstid = forms["editid"];
            string edittestname = forms["editstatusname"];

            //UPDATE TABLE
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conners);
            // An id that matches no row updates nothing, but the alert below still reports the
            // name as updated.
            SqlCommand com = new SqlCommand("UPDATE SMARTSHEET_TASK_STATUS SET STATUSNAME=@statusname where id=@id", con);
            com.Parameters.AddWithValue("@statusname", edittestname);
            com.Parameters.AddWithValue("@id", editstid);

            con.Open();
            com.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('Status Name Updated')</script>");
            Response.Write("<script>window.location.href='../Admin/Status.aspx'</script>");
        }
    }
}
