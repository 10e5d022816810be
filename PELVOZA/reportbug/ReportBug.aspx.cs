/*
 * Shows the signed-in user the bug reports they have filed, as an HTML table written into Label1.
 * Page_Load checks the session, reads every bugreport row whose userid matches the session's
 * UserID in id order, and builds the markup row by row into one string. A user with no reports
 * gets no table at all.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PELVOZA.reportbug
{
    public class ReportBug : Page
    {
        protected Label Label1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The check is on UserName, but UserID is read just below, so sign-in must set both. A
            // timed-out session gets an alert and a script redirect to the default page, and the
            // rest of the page is skipped.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string userid = Session["UserID"].ToString();

            string bugreports = "";

            string constring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cont = new SqlConnection(constring);
            cont.Open();
            SqlCommand cmdt = new SqlCommand("SELECT * from bugreport where userid=@userid order by id");
            cmdt.Parameters.AddWithValue("@userid", userid);
            cmdt.Connection = cont;
            SqlDataReader myReadert = cmdt.ExecuteReader();
            // With no rows, the label keeps whatever markup the page gives it, and the connection
            // is disposed in the else branch before returning.
            if(myReadert.HasRows)
            {
                bugreports += "<div class='bugreports'><br/><br/><div style='text-align: center; font-family:sans-serif;'><h1>Your Bug Reports</h1></div><hr />";
                bugreports += "<table id='example' class='display' style='width:100%; border: none'>";
                bugreports += "<thead style='background-color: #005EB8; color: white'>";
                bugreports += "<tr><th>Bug Report ID</th><th>Date Sent</th><th>Subject</th><th>Body</th><th>Screenshot</th><th>Status</th><th>Response</th><th>Completion Date</th></tr>";
                bugreports += "</thead><tbody>";

                while (myReadert.Read())
                {
                    string id = myReadert["id"].ToString();
                    string subject = HttpUtility.HtmlEncode(myReadert["subject"].ToString());
                    string body = HttpUtility.HtmlEncode(myReadert["body"].ToString());
                    string sentdate = myReadert["sentdate"].ToString();
                    string attachment = myReadert["attachment"].ToString();
                    // The file name sits inside a JavaScript string, which itself sits inside a
                    // single-quoted HTML attribute. So it is JavaScript-encoded first and
                    // HTML-encoded second, while the visible link text only needs HTML encoding.
                    // The empty href with return false keeps the click from navigating the page
                    // itself.
                    attachment = "<a href='' onclick='window.open(\"../screenshots/" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(attachment)) + "\",\"targetWindow\", \"toolbar=no, location=no, status=no, menubar=no, scrollbars=yes, resizable=yes, width=1090px, height=550px, top=25px left=120px\"); return false;'>" + HttpUtility.HtmlEncode(attachment) + "</a>";
                    string status = myReadert["status"].ToString();
                    // Only the text "0" means open. Any other value, including the empty string
                    // that a NULL status turns into, shows as Completed.
                    if(status == "0")
                    {
                        status = "In Progress";
                    }
                    else
                    {
                        status = "Completed";
                    }
                    string response = HttpUtility.HtmlEncode(myReadert["response"].ToString());
                    string completiondate = HttpUtility.HtmlEncode(myReadert["completiondate"].ToString());

                    bugreports = bugreports + "<tr><td>" + id + "</td><td>" + sentdate + "</td><td>" + subject + "</td><td>" + body + "</td><td>" + attachment + "</td><td>" + status + "</td><td>" + response + "</td><td>" + completiondate + "</td></tr>";
                }

                bugreports += "</tbody></table>";
                bugreports += "<br/><br/></div>";

                Label1.Text = bugreports;
            }
            else
            {
                cont.Dispose();
                return;
            }


            cont.Dispose();
        }
    }
}
