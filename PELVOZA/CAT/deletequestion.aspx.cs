/*
 * Deletes one QUESTION row by the selid query-string id, then sends the browser back to the lesson
 * page and tab it came from.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class deletequestion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string selrow = Request.QueryString["selid"];
            // objid and lessid are used only to build the return address.
            string objid = Request.QueryString["objid"];
            string lessid = Request.QueryString["lessid"];
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection cnn = new SqlConnection(connetionString);
            SqlCommand cmdcrdnml = new SqlCommand("DELETE FROM QUESTION WHERE ID=@id", cnn);
            cmdcrdnml.Parameters.AddWithValue("@id", selrow);
            cnn.Open();
            int result = cmdcrdnml.ExecuteNonQuery();
            cnn.Dispose();
            Response.Write("<script>alert('Question Deleted')</script>");
            // Both values are URL-encoded for the query string and then JavaScript-string-encoded,
            // because they sit inside a quoted script literal. The questionid and tabid values are
            // fixed at 1 and 2.
            Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(lessid)) + "&objid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objid)) + "&questionid=1&tabid=2'</script>");

        }
    }

}
