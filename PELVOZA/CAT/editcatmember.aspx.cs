/*
 * Changes one member's catroles value from a posted form and returns to the roles page. EditCTS,
 * EditLessons and EditObjectives read this same value to decide access and which controls to show.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Collections.Specialized;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class editcatmember : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection frmrequest = Request.Form;
            string editid = frmrequest["editid"];
            string editcatroles = frmrequest["editcatroles"];

            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connetionString);
            // The posted role text is stored as sent. Those pages compare it as a string, for
            // example against "1".
            SqlCommand cmdcrdnml = new SqlCommand("UPDATE MEMBERS SET CATROLES=@catroles where id=@id", cnn);
            cmdcrdnml.Parameters.AddWithValue("@catroles", editcatroles);
            cmdcrdnml.Parameters.AddWithValue("@id", editid);
            cnn.Open();
            int result = cmdcrdnml.ExecuteNonQuery();
            cnn.Dispose();
            Response.Write("<script>alert('CAT Role Updated')</script>");
            Response.Write("<script>window.location.href='../CAT/Roles.aspx'</script>");

        }
    }

}
