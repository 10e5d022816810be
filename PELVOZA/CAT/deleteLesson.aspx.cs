/*
 * Deletes the LESSON row whose ID equals the selid query value, then alerts and redirects to
 * EditLessons.aspx. The alert is written whether or not a row matched, because the row count
 * returned by ExecuteNonQuery is not read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public partial class deleteLesson : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string szselid = Request.QueryString["selid"];

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmds = new SqlCommand("DELETE FROM LESSON WHERE ID=@id", cs);
            cmds.Parameters.AddWithValue("@id", szselid);

            cs.Open();

            cmds.ExecuteNonQuery();

            cs.Dispose();

            Response.Write("<script>alert('Lesson Deleted.')</script>");
            Response.Write("<script>window.location.href='../CAT/EditLessons.aspx'</script>");

        }
    }
}
