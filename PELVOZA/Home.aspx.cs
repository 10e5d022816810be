/*
 * Builds the home page for a signed-in user, showing the currently active announcements and the
 * user's first name. If the session has no UserName, it writes an alert and a redirect to
 * /Default.aspx instead of querying anything. Otherwise it runs two separate queries, each on its
 * own connection. The first fills Label1 and the second fills Label2 from the member row whose id
 * matches the session UserID.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace PELVOZA
{
    public partial class Home : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if ((Session["UserName"] == null))
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='/Default.aspx'</script>");
            }
            else
            {
                string announces = "";
                string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection con = new SqlConnection(conString);
                con.Open();
                // An announcement counts as active when the server's current local time falls
                // between its start and end, and BETWEEN includes both ends.
                SqlCommand com2 = new SqlCommand("SELECT * from announcements where @now between startdatetime and enddatetime");
                com2.Parameters.AddWithValue("@now", System.DateTime.Now);
                com2.Connection = con;

                SqlDataReader sdr6 = com2.ExecuteReader();
                // The heading is added only when at least one announcement matches, so with none
                // Label1 is set to an empty string.
                if (sdr6.HasRows)
                {
                    announces += "<br/><b style='color:maroon; font-size: 20pt;'>***** Announcements *****</b><br/><br/>";

                    while (sdr6.Read())
                    {
                        string anc = sdr6["announcement"].ToString();
                        announces = announces + anc + "<br/><br/>";
                    }
                }
                con.Dispose();
                Label1.Text = announces;




                string firstname = "";

                string uid = Session["UserID"].ToString();
                string conString2 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection con2 = new SqlConnection(conString2);
                con2.Open();
                SqlCommand com3 = new SqlCommand("SELECT * from members where id=@id");
                com3.Parameters.AddWithValue("@id", uid);
                com3.Connection = con2;
                SqlDataReader sdr7 = com3.ExecuteReader();
                // The first names of all matching rows are concatenated. With no match, Label2
                // stays empty.
                while (sdr7.Read())
                {
                    string namer = sdr7["firstname"].ToString();
                    firstname += namer;
                }
                con2.Dispose();
                Label2.Text = HttpUtility.HtmlEncode(firstname);
            }
        }

    }
}
