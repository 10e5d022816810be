/*
 * Builds the admin bug-report table. It first checks that the session has a user name and a role
 * of "1", then reads every bugreport row ordered by id and joins one HTML table row per report
 * into Label1.Text. For each report a second connection looks up the member whose id equals the
 * report's userid to show their user name, so one extra query runs per report. Status 0 is shown
 * as In Progress and any other value as Completed. The attachment file name is wrapped in a link
 * that opens it from the screenshots folder in a pop-up window.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin
{
    public partial class BugReports : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing user name is treated as an expired session. The script alert and redirect
            // run in the browser, and the return stops the table from being built.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            // The role is compared as a string, so only a stored value whose text is exactly "1"
            // passes.
            string userrole = Session["UserRole"].ToString();
            if (userrole != "1") {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

                    // Accumulates the table rows. If there are no reports it stays empty and
                    // Label1 renders nothing.
                    string ht = "";

                    string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                    SqlConnection cnn = new SqlConnection(connectionString);
                    cnn.Open();
                    SqlCommand command = new SqlCommand("SELECT * from bugreport order by id");
                    command.Connection = cnn;
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        string id = reader["id"].ToString();
                        string userid = reader["userid"].ToString();
                        // Stays empty when no member has this userid, so the user cell is blank
                        // for that report.
                        string userhold = "";

                        // A separate connection is needed because reader still holds the first one
                        // while it is being iterated.
                        SqlConnection cnn2 = new SqlConnection(connectionString);
                        cnn2.Open();
                        SqlCommand command2 = new SqlCommand("SELECT * from members where id=@id");
                        command2.Parameters.AddWithValue("@id", userid);
                        command2.Connection = cnn2;
                        SqlDataReader reader2 = command2.ExecuteReader();
                        // If more than one member row matched, the last one read supplies the
                        // name.
                        while (reader2.Read())
                        {
                            userhold = HttpUtility.HtmlEncode(reader2["username"].ToString());
                        }
                        cnn2.Dispose();

                        string subject = HttpUtility.HtmlEncode(reader["subject"].ToString());
                        string body = HttpUtility.HtmlEncode(reader["body"].ToString());
                        string sentdate = reader["sentdate"].ToString();
                        string attachment = reader["attachment"].ToString();
                        attachment = "<a href='' onclick='window.open(\"../screenshots/" + attachment + "\",\"targetWindow\", \"toolbar=no, location=no, status=no, menubar=no, scrollbars=yes, resizable=yes, width=1090px, height=550px, top=25px left=120px\"); return false;'>" + attachment + "</a>";
                        string status = reader["status"].ToString();
                        // Any status other than the exact text "0" is shown as Completed,
                        // including the empty text a NULL column produces.
                        if (status == "0")
                        {
                            status = "In Progress";
                        }
                        else
                        {
                            status = "Completed";
                        }
                        string response = reader["response"].ToString();
                        string completiondate = reader["completiondate"].ToString();
                        ht = ht + "<tr><td>" + id + "</td><td>" + sentdate + "</td><td>" + userhold + "</td><td>" + subject + "</td><td>" + body + "</td><td>" + attachment + "</td><td>" + status + "</td><td>" + response + "</td><td>" + completiondate + "</td></tr>";
                    }
                    cnn.Dispose();
                    
                    Label1.Text = ht;

        }
    }
}
