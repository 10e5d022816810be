/*
 * Shows the calendar page to a user with a live session and fills Label1 with a read-only text
 * input. The input is prefilled with the member's first and last name followed by Time Off. It is
 * named timeofftitle, the field addtimeoff reads from the posted form.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.calendar
{
    public class Calendar : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without UserName in the session, the script alerts and sends the browser to
            // Default.aspx, and return skips the database lookup.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            String label = "";
            // UserID is read without a null check, so it must be set whenever UserName is.
            String id = Session["UserID"].ToString();

            String strConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConnString);
            
            conn.Open();

            SqlCommand cmd = new SqlCommand("SELECT * from MEMBERS where id=@id");
            cmd.Parameters.AddWithValue("@id", id);

            cmd.Connection = conn;
            SqlDataReader reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                String firstname = reader["firstname"].ToString();
                String lastname = reader["lastname"].ToString();

                // HtmlAttributeEncode escapes quotes and ampersands in the name so they stay
                // inside the value attribute. Each matching member row adds one input, and no
                // match leaves Label1 empty.
                label = label + "<input id='timeofftitle' name='timeofftitle' type='text' value='"+ HttpUtility.HtmlAttributeEncode(firstname + " " + lastname) + " Time Off' style='color: white; width: 398px; background-color: black' required='required' readonly />";
            }

            conn.Dispose();
            Label1.Text = label;
        }
    }
}
