/*
 * Builds the home page for a signed-in user. Announcements whose time window contains the current
 * moment go into Label1, and the member's first name, looked up by the session's UserID, goes into
 * Label2. Without a UserName in session, script sends the browser back to Default.aspx and nothing
 * is queried.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.home
{
    public partial class Home : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            String textoutput = "";

            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT * from announcements where @now between startdatetime and enddatetime");
            // The current time is passed as text in the server's current culture format, so the
            // between test depends on SQL Server converting that text for the comparison.
            myCommand.Parameters.AddWithValue("@now", DateTime.Now.ToString());
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            // The heading appears only when at least one announcement is active; otherwise Label1
            // is set to an empty string.
            if (myReader.HasRows)
            {
                textoutput += "<br/><b style='color:maroon; font-size: 20pt;'>***** Announcements *****</b><br/><br/>";
                while (myReader.Read())
                {
                    String announcement = myReader["announcement"].ToString();
                    // Each announcement's text is appended as stored, followed by two line breaks.
                    textoutput = textoutput + announcement + "<br/><br/>";
                }
            }

            myConnection.Dispose();

            Label1.Text = textoutput;

            //WELCOME FIRSTNAME
            String output = "";
            // Only UserName was checked above, so UserID must also be in session, or ToString on
            // the missing value throws.
            String userid = Session["UserID"].ToString();

            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection2.Open();
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("SELECT * from members where id=@id");
            myCommand2.Parameters.AddWithValue("@id", userid);
            myCommand2.Connection = myConnection2;

            System.Data.SqlClient.SqlDataReader myReader2 = myCommand2.ExecuteReader();
            while (myReader2.Read())
            {
                String user_firstname = myReader2["firstname"].ToString();
                // The name is HTML-encoded before display; if more than one row matched the id,
                // the names would run together in Label2.
                output += HttpUtility.HtmlEncode(user_firstname);
            }

            myConnection2.Dispose();

            Label2.Text = output;
        }
    }
}
