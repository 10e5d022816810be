/*
 * Renders every member except the siteadmin account as an HTML table row into Label1, sorted by
 * last name and then first name. Each row shows the profile photo or a blank placeholder image,
 * followed by the username, full name and email.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.members
{
    public partial class Members : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            String textoutput = "";

            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            // The siteadmin user is excluded by name, and this ORDER BY fixes the order in which
            // the rows appear.
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT * from MEMBERS where username != 'siteadmin' order by lastname, firstname");
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                String profilephoto = myReader["profilephoto"].ToString();
                // Names, email and username are HTML-encoded before they go into the markup; the
                // photo file name is used as read.
                String firstname = HttpUtility.HtmlEncode(myReader["firstname"].ToString());
                String lastname = HttpUtility.HtmlEncode(myReader["lastname"].ToString());
                String email = HttpUtility.HtmlEncode(myReader["email"].ToString());
                String username = HttpUtility.HtmlEncode(myReader["username"].ToString());

                // An empty profilephoto selects the shared blank picture; this includes a NULL
                // column, since ToString turns it into an empty string.
                if (profilephoto == "")
                {
                    // The first cell is hidden and holds the text lastname,firstname; the visible
                    // cell holds the image and the details box.
                    textoutput = textoutput + "<tr><td style='display: none'>" + lastname + "," + firstname + "</td><td><img id='profilephotoid' width='400' height='400' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' />" +
                    "<div style='word-break: break-all; background-color: #005EB8; color: white; border: 1px solid black; padding: 5px; margin-left: 10px; margin-right: 10px;'>" + username + "<br/>" + firstname + "&nbsp;" + lastname + "<br/>" + email + "</div></td></tr>";
                }
                else
                {
                    // Stored file names are looked up under ../profileimages/, the folder where
                    // Profile's Save writes them.
                    textoutput = textoutput + "<tr><td style='display: none'>" + lastname + "," + firstname + "</td><td><img id='profilephotoid' width='400' height='400' style='margin: auto; border: 1px solid black;' src='../profileimages/" + profilephoto + "' />" +
                    "<div style='word-break: break-all; background-color: #005EB8; color: white; border: 1px solid black; padding: 5px; margin-left: 10px; margin-right: 10px;'>" + username + "<br/>" + firstname + "&nbsp;" + lastname + "<br/>" + email + "</div></td></tr>";
                }
            }
            myConnection.Dispose();

            // Label1 receives only the row markup built above.
            Label1.Text = textoutput;
        }
    }
}
