/*
 * Removes the link between a publication and a lesson, then sends the browser back to that
 * lesson's page. Page_Load first reads the session user's catroles value and stops with an alert
 * unless it is 1, 2 or 3. It then reads the PUBID of the Pubs row whose id is the selid query
 * value, and deletes the PUBLESS rows matching that PUBID and the lessid query value.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;

namespace PELVOZA.CAT
{
    public partial class removepub : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string catroles = "";
            if (Session["UserID"] != null)
            {
                SqlConnection conrole = new SqlConnection(ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString);
                SqlCommand comrole = new SqlCommand("SELECT catroles from MEMBERS where id=@id", conrole);
                comrole.Parameters.AddWithValue("@id", Session["UserID"].ToString());
                conrole.Open();
                catroles = Convert.ToString(comrole.ExecuteScalar());
                conrole.Dispose();
            }
            // With no UserID in session, or no matching MEMBERS row, catroles stays empty and the
            // request is refused.
            if (catroles != "1" && catroles != "2" && catroles != "3")
            {
                Response.Write("<script>alert('Access Denied!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                // Returning here keeps the delete below from running for a refused user.
                return;
            }

            string StrLessID = Request.QueryString["selid"];
            string strobjid = Request.QueryString["objid"];
            string strlessid = Request.QueryString["lessid"];

            string id = ""; 
            #region Read PUBID
            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection Conn = new SqlConnection(CS);
            Conn.Open();
            SqlCommand read = new SqlCommand("SELECT * from Pubs where id=@id");
            read.Parameters.AddWithValue("@id", StrLessID);
            read.Connection = Conn;
            SqlDataReader sdr = read.ExecuteReader();

            // If several rows matched, the last row's PUBID would be the one kept.
            while (sdr.Read())
            {
                id = sdr["PUBID"].ToString();
            }

            Conn.Dispose();

            #endregion
            #region Delete from db
            SqlConnection consql = new SqlConnection(CS);
            SqlCommand cmd = new SqlCommand("DELETE FROM PUBLESS WHERE PUBLESSIDfk=@PUBID and LESSPUBIDfk=@LESSID", consql);
            cmd.Parameters.AddWithValue("@PUBID", id);
            cmd.Parameters.AddWithValue("@LESSID", strlessid);
            consql.Open();
            cmd.ExecuteNonQuery();
            consql.Dispose();
            #endregion            
            Response.Write("<script>alert('Publication Dissociated')</script>");
            // Each value is URL-encoded and then JavaScript-escaped so it fits inside the quoted
            // script string.
            Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strlessid)) + "&objid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strobjid)) + "&questionid=1&tabid=4'</script>");
        }
    }
}
