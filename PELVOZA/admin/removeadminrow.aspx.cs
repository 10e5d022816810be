/*
 * Lets a role-1 session clear one member's admin flag. On page load it reads a member ID from the
 * selid query string and sets that member's USERROLES column to 0. It then shows a browser alert
 * and uses script to send the browser on to the permissions page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//INCLUDE REFERENCES BELOW
using System.Configuration;
using System.Data.SqlClient;


namespace PELVOZA.admin
{
    public partial class removeadminrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //CHECK THE USER ROLE
            if (Session["UserRole"] == null || Session["UserRole"].ToString() != "1")
            {
                // The alert and redirect are sent as inline script, not a server redirect. The
                // return is what stops the update below for a session whose role is missing or not
                // 1.
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string recid = Request.QueryString["selid"];

            //THIS BIT OF CODE IS THE UPDATE SQL
            string conner = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conner);

            SqlCommand com1 = new SqlCommand("UPDATE MEMBERS SET USERROLES=0 where ID=@id", con);
            // The query-string value is bound as a parameter, so its text is never spliced into
            // the UPDATE statement.
            com1.Parameters.AddWithValue("@id", recid);
            con.Open();
            com1.ExecuteNonQuery();
            con.Dispose();

            Response.Write("<script>alert('Member Role Removed')</script>");
            Response.Write("<script>window.location.href='../Admin/Permissions.aspx'</script>");
        }
    }
}
