/*
 * Deletes one LESSON row, but only for a signed-in member whose MEMBERS.catroles value is "1". The
 * row id comes from the "selid" query string. Every outcome reports to the browser through an
 * injected script alert and a client-side redirect.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class delLesson : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Stays empty when no one is signed in, so anonymous requests fail the check below.
            string catroles = "";
            if (Session["UserID"] != null)
            {
                SqlConnection conrole = new SqlConnection(ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString);
                SqlCommand comrole = new SqlCommand("SELECT catroles from MEMBERS where id=@id", conrole);
                comrole.Parameters.AddWithValue("@id", Session["UserID"].ToString());
                conrole.Open();
                // Convert.ToString yields an empty string when no member matches, which is also
                // denied.
                catroles = Convert.ToString(comrole.ExecuteScalar());
                conrole.Dispose();
            }
            if (catroles != "1")
            {
                Response.Write("<script>alert('Access Denied!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                // Response.Write does not end the response, so this return is what keeps the
                // delete from running.
                return;
            }

            string selrow = Request.QueryString["selid"];
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection cnn = new SqlConnection(connetionString);
            SqlCommand cmdcrdnml = new SqlCommand("DELETE FROM LESSON WHERE LESSID=@id", cnn);
            cmdcrdnml.Parameters.AddWithValue("@id", selrow);
            cnn.Open();
            int result = cmdcrdnml.ExecuteNonQuery();
            cnn.Dispose();
            Response.Write("<script>alert('Lesson Deleted.')</script>");
            Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=0&objid=0&questionid=0'</script>");
        }
    }

}
