/*
 * Saves a posted review edit. After checking for a session user, it updates the REVIEW row given
 * by rvwid with the posted lesson, date, instructor and comments. It stamps the change time and
 * the session user as author, then sends the browser back to Reviews.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using System.Web.Security;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Specialized;
using System.Web.UI.WebControls.WebParts;
using System.Security;
using System.Security.Permissions;


namespace PELVOZA.CAT
{
    public partial class editReview : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a session user the page alerts and redirects before reading the form or
            // touching the database.
            if (Session["UserID"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            NameValueCollection forminfo = Request.Form;
            string rvwid = forminfo["rvwid"];
            string lessid = forminfo["lessid"];
            string review_date = forminfo["review_date"];
            string instructorid = forminfo["instructorid"];
            string session = Session["UserID"].ToString();
            string comments = forminfo["comments"];

            string cs3 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con3 = new SqlConnection(cs3);
            // last_change_date comes from the database server's clock via CURRENT_TIMESTAMP.
            // last_change_author is the session user id, not a posted value.
            SqlCommand com3 = new SqlCommand("UPDATE REVIEW SET lessid=@lessid,review_date=@review_date,instructorid=@instructorid,last_change_date=CURRENT_TIMESTAMP,last_change_author=@author,comments=@comments where id=@id", con3);
            com3.Parameters.AddWithValue("@lessid", lessid);
            // A missing review_date field is sent as an empty string; the other posted values go
            // in as received.
            com3.Parameters.AddWithValue("@review_date", review_date ?? "");
            com3.Parameters.AddWithValue("@instructorid", instructorid);
            com3.Parameters.AddWithValue("@author", session);
            com3.Parameters.AddWithValue("@comments", comments);
            com3.Parameters.AddWithValue("@id", rvwid);
            // The finally block disposes the connection even when Open or ExecuteNonQuery throws.
            // The exception still propagates, so the success alert is not written.
            try
            {
                con3.Open();
                com3.ExecuteNonQuery();
            }
            finally
            {
                con3.Dispose();
            }

            Response.Write("<script>alert('Review Updated')</script>");
            Response.Write("<script>window.location.href='../CAT/Reviews.aspx'</script>");
        }
    }
}
