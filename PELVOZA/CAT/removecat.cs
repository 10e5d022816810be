/*
 * Unlinks one topic from one lesson. It looks up TOPICID in TOPICS using the selid query value,
 * then deletes the TOPICLESS row for that topic and the lessid value. Finally it sends the browser
 * back to the lesson's page on tab 5.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public class removecat : Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string selid = Request.QueryString["selid"];
            string obj = Request.QueryString["objid"];
            string lessid = Request.QueryString["lessid"];
            string mytp = "";

            string sql = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection myC2 = new SqlConnection(sql);
            myC2.Open();
            SqlCommand dCmd2 = new SqlCommand("SELECT * from TOPICS where id=@id");
            dCmd2.Parameters.AddWithValue("@id", (object)selid ?? DBNull.Value);
            dCmd2.Connection = myC2;
            SqlDataReader dr2 = dCmd2.ExecuteReader();
            // If several TOPICS rows match, the last one read wins. If none does, mytp stays ""
            // and the delete runs with an empty topic id.
            while (dr2.Read())
            {
                mytp = dr2["TOPICID"].ToString();
            }
            myC2.Dispose();

            SqlConnection myC = new SqlConnection(sql);
            SqlCommand sCmd = new SqlCommand("DELETE FROM TOPICLESS WHERE TOPICIDfkLESS=@topicid and LESSIDfkTOPIC=@lessid", myC);
            sCmd.Parameters.AddWithValue("@topicid", mytp);
            sCmd.Parameters.AddWithValue("@lessid", (object)lessid ?? DBNull.Value);
            myC.Open();
            sCmd.ExecuteNonQuery();
            myC.Dispose();

            Response.Write("<script>alert('Category Dissociated')</script>");
            // Each value is URL-encoded for the query string, then JavaScript-encoded so it can
            // sit inside the single-quoted script literal.
            Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(lessid)) + "&objid=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(obj)) + "&questionid=1&tabid=5'</script>");
        }
    }
}
