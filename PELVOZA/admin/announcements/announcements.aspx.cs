/*
 * Shows every announcement to a logged-in admin as rows of an HTML table. Page_Load checks the
 * session first. If there is no UserName, it writes a "Session Timeout" alert and a redirect
 * script and stops. If UserRole is anything other than "1", it does the same with "Access Denied".
 * Otherwise it reads the announcements table ordered by id, reformats both dates, and joins one
 * `<tr>` per record into Label1. The id goes into a hidden fourth cell, so it travels with the row
 * without being displayed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin.announcements
{
    public partial class announcements : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;

            }
            else
            {
                // This assumes UserRole is set whenever UserName is; a missing UserRole makes
                // ToString throw.
                string UserRole = Session["UserRole"].ToString();
                if (UserRole != "1")
                {

                    Response.Write("<script>alert('Access Denied')</script>");
                    Response.Write("<script>window.location.href='../Default.aspx'</script>");
                    return;
                }
            }



            string varservices = "";



            string strcon = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(strcon);
            myConnection.Open();
            SqlCommand cmd = new SqlCommand("SELECT * from announcements order by id");
            cmd.Connection = myConnection;
            SqlDataReader myReader = cmd.ExecuteReader();
            while (myReader.Read())
            {


                string id = myReader["id"].ToString();
                string announcement = myReader["announcement"].ToString();
                string startdatetime = myReader["startdatetime"].ToString();
                DateTime tempDate;
                // DateTime.Parse uses the server's current culture, and a NULL column reads as an
                // empty string, which makes Parse throw and abort the whole page.
                tempDate = DateTime.Parse(startdatetime);
                // Only the date part is kept and any time of day is dropped.
                startdatetime = tempDate.ToString("MM/dd/yyyy");

                string enddatetime = myReader["enddatetime"].ToString();
                enddatetime = DateTime.Parse(enddatetime).ToString("MM/dd/yyyy");


                varservices = varservices + "<tr><td>" + announcement + "</td><td>" + startdatetime + "</td><td>" + enddatetime + "</td><td style='display: none'>" + id + "</td></tr>";

            }
            myConnection.Dispose();


            // If the table is empty, Label1 ends up as an empty string and no rows are shown.
            Label1.Text = varservices;
        }
    }
}
