/*
 * Applies a posted edit to one PUBS row and then sends the browser back to the lesson page the
 * edit came from. Page_Load reads the form fields, runs a single parameterized UPDATE keyed on
 * editid3, and then writes two script blocks: an alert, and a redirect built from the posted
 * lesson and object ids.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public partial class editPublication : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection nvc = Request.Form;
            string editid3 = nvc["editid3"];
            string editpubid = nvc["EditPUBID"];
            string editpubtitle = nvc["EditPUBTITLE"];
            string editpubdate = nvc["EditPUBDATE"];
            string editpubrev = nvc["EditPUBREV"];
            string objid = nvc["editobjid3"];
            string lessid = nvc["editlessid3"];



            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            SqlCommand com = new SqlCommand("UPDATE PUBS SET PUBNUMBER=@pubnumber,PUBNAME=@pubname,PUBDATE=@pubdate,PUBREV=@pubrev where id=@id", con);
            // A missing form field becomes DBNull, so that column is set to NULL instead of the
            // parameter having no value. A missing editid3 makes the WHERE clause match no row.
            com.Parameters.AddWithValue("@pubnumber", (object)editpubid ?? DBNull.Value);
            com.Parameters.AddWithValue("@pubname", (object)editpubtitle ?? DBNull.Value);
            com.Parameters.AddWithValue("@pubdate", (object)editpubdate ?? DBNull.Value);
            com.Parameters.AddWithValue("@pubrev", (object)editpubrev ?? DBNull.Value);
            com.Parameters.AddWithValue("@id", (object)editid3 ?? DBNull.Value);
            con.Open();
            com.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('Publication Updated')</script>");
            // Each id is URL-encoded for the query string and then JavaScript-escaped, because it
            // ends up inside a single-quoted script literal. The questionid=1 and tabid=3 values
            // are fixed.
            Response.Write("<script>window.location.href='/CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(lessid)) + "&objid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objid)) + "&questionid=1&tabid=3'</script>");
        }
    }
}
