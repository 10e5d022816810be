/*
 * Deletes the REVIEW row whose id is the selid query-string value, then alerts and redirects to
 * the reviews page with inline script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class deletereview : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string selrow = Request.QueryString["selid"];
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection cnn = new SqlConnection(connetionString);
            SqlCommand cmdcrdnml = new SqlCommand("DELETE FROM REVIEW WHERE ID=@id", cnn);
            // The query-string text is bound as a parameter rather than joined into the SQL.
            cmdcrdnml.Parameters.AddWithValue("@id", selrow);
            cnn.Open();
            int result = cmdcrdnml.ExecuteNonQuery();
            cnn.Dispose();
            Response.Write("<script>alert('Review Deleted')</script>");
            Response.Write("<script>window.location.href='../CAT/Reviews.aspx'</script>");
        }
    }

}
