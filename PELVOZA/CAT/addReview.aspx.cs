/*
 * Stores a lesson review posted from a form after two gates. The session must hold a user name,
 * and the member's catroles value must be "1", "2", "4", "5" or "7". Any other value, including a
 * missing member row, gets the same timeout alert and redirect as an expired session. The stored
 * row records the session's member as last_change_author and the database's current timestamp as
 * last_change_date. The browser is then sent to Reviews.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;


namespace PELVOZA.CAT
{
    public partial class addReview : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }


            string CatRoles = "";

            string CurrMemID = Session["UserID"].ToString();

            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection cons = new SqlConnection(conString);

            SqlCommand cmds;

            cmds = new SqlCommand("SELECT catroles from Members where id=@id");
            cmds.Parameters.AddWithValue("@id", CurrMemID);

            cons.Open();

            cmds.Connection = cons;

            SqlDataReader rdrs = cmds.ExecuteReader();

            // Only the first returned row is read; with none, CatRoles stays empty and fails the
            // check below.
            if (rdrs.Read())
            {
                CatRoles = rdrs["catroles"].ToString();

            }

            cons.Dispose();

            // Values are compared as exact strings against the five allowed codes, so "3" or "6",
            // for example, are turned away.
            if (CatRoles != "1" && CatRoles != "2" && CatRoles != "4" && CatRoles != "5" && CatRoles != "7")
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            System.Collections.Specialized.NameValueCollection collect;

            collect = Request.Form;

            string lessid = (collect["lessid"]);
            string review_date = (collect["review_date"]);
            string instructorid = (collect["instructorid"]);
            // The author is taken from the session, not from a posted field.
            string last_change_author = Session["UserID"].ToString();
            string comments = (collect["comments"]);

         


            //Connection string
            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmd;


            // CURRENT_TIMESTAMP is evaluated by SQL Server, so last_change_date follows the
            // database clock rather than the web server's.
            string sTmp = "insert into Review (lessid, review_date, instructorid, last_change_author, last_change_date, comments) values (@lessid, @review_date, @instructorid, @last_change_author, CURRENT_TIMESTAMP, @comments)";
            cmd = new SqlCommand(sTmp, cs);
            cmd.Parameters.AddWithValue("@lessid", lessid);
            cmd.Parameters.AddWithValue("@review_date", review_date ?? "");
            cmd.Parameters.AddWithValue("@instructorid", instructorid);
            cmd.Parameters.AddWithValue("@last_change_author", last_change_author);
            cmd.Parameters.AddWithValue("@comments", comments);
            // The finally block disposes the connection even if the insert throws; the exception
            // still propagates, so the success alert is not written.
            try
            {
                cs.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cs.Dispose();
            }

            Response.Write("<script>alert('Review added')</script>");
            Response.Write("<script>window.location.href='../CAT/Reviews.aspx'</script>");




        }
    }
}
