/*
 * Builds two HTML fragments for a page about deleted resources. Page_Load first reads all members
 * ordered by first name and, for those whose smartsheet flag is "1", adds a clickable avatar block
 * that links to that member's WorkSpacesProfiles page. That markup goes into WorkspacesLabel. It
 * then reads each Resources row with status 1 and opens a separate connection to look up the
 * member whose id is in Deleted_By, replacing that id with an avatar and name block. Each resource
 * becomes a table row placed in Label1.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;

namespace PELVOZA.smartsheet
{
    public class DeletedItems : System.Web.UI.Page
    {
        /// <summary>
        /// Label Text is rendered as given, so the member list arrives here as markup built by
        /// string concatenation, with the names HTML-encoded.
        /// </summary>
        protected System.Web.UI.WebControls.Label WorkspacesLabel;
        /// <summary>
        /// Receives only the tr rows for deleted resources, with no enclosing table element.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no signed-in user the method stops before any query, so neither label is
            // filled.
            if (Session["UserName"] == null)
            {
                return; // Header.Master shows Session Timeout and goes to the sign-in page
            }
            String profileblock = "";
            String SYNOLOR_WEB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING);
            connection.Open();
            SqlCommand mycommand = new SqlCommand("SELECT * from MEMBERS order by firstname");
            mycommand.Connection = connection;
            SqlDataReader myreader = mycommand.ExecuteReader();
            while (myreader.Read())
            {
                String id = myreader["id"].ToString();
                String profilephoto = myreader["profilephoto"].ToString();
                String username = myreader["firstname"].ToString();
                String lname = myreader["lastname"].ToString();
                String smartsheet = myreader["smartsheet"].ToString();
                // Only members whose smartsheet column reads as the string "1" are listed; any
                // other value, including a NULL that ToString turns into an empty string, is
                // skipped.
                if (smartsheet == "1")
                {
                    // An empty or NULL profilephoto falls back to the blank picture; otherwise the
                    // stored file name is used under profileimages.
                    if (profilephoto == "")
                    {
                        profileblock = profileblock + "<div class='profilehover' onclick='window.location.href=\"../smartsheet/WorkSpacesProfiles.aspx?id=" + id + "\";'>" +
                                                                "<img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' />" +
                                                                "<span id='profilespan'>&nbsp;" + HttpUtility.HtmlEncode(username) + "&nbsp;" + HttpUtility.HtmlEncode(lname) + "</span>" +
                                                            "</div>";
                    }
                    else
                    {
                        profileblock = profileblock + "<div class='profilehover' onclick='window.location.href=\"../smartsheet/WorkSpacesProfiles.aspx?id=" + id + "\";'>" +
                                                                "<img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + HttpUtility.HtmlEncode(profilephoto) + "' />" +
                                                                "<span id='profilespan'>&nbsp;" + HttpUtility.HtmlEncode(username) + "&nbsp;" + HttpUtility.HtmlEncode(lname) + "</span>" +
                                                            "</div>";
                    }
                }
            }
            // Disposing the connection closes it after the loop has read the last member row.
            connection.Dispose();
            WorkspacesLabel.Text = profileblock;

            string id1 = Session["UserID"].ToString();
            String divblock = "";
            string connectionString2 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection2 = new SqlConnection(connectionString2);
            connection2.Open();
            // Rows with status 1 are the ones shown as deleted; each one costs an extra connection
            // and query inside the loop below.
            SqlCommand mycommand2 = new SqlCommand("SELECT * from Resources where status=1");
            mycommand2.Connection = connection2;
            SqlDataReader myreader2 = mycommand2.ExecuteReader();
            while (myreader2.Read())
            {
                string id2 = myreader2["id"].ToString();
                string title = myreader2["title"].ToString();
                string deletedby = myreader2["Deleted_By"].ToString();

                // A second connection is needed because myreader2 still holds connection2 open,
                // and a SqlConnection allows only one open reader at a time unless multiple active
                // result sets are enabled.
                string connectionString3 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection connection3 = new SqlConnection(connectionString3);
                connection3.Open();
                SqlCommand mycommand3 = new SqlCommand("SELECT * from MEMBERS where id=@id");
                mycommand3.Parameters.AddWithValue("@id", deletedby);
                mycommand3.Connection = connection3;
                SqlDataReader myreader3 = mycommand3.ExecuteReader();
                // If several members match, the last one's block is kept; if none match, deletedby
                // keeps the raw id taken from the Resources row.
                while (myreader3.Read())
                {
                    string firstname = myreader3["firstname"].ToString();
                    string lastname = myreader3["lastname"].ToString();
                    string username = myreader3["username"].ToString();
                    string photo = myreader3["profilephoto"].ToString();
                    if (photo == "")
                    {
                        deletedby = "<div class='profilediv'>" +
                                                "<img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' />" +
                                                "<span id='profilespan'>&nbsp;" + HttpUtility.HtmlEncode(firstname) + "&nbsp;" + HttpUtility.HtmlEncode(lastname) + "&nbsp;(" + HttpUtility.HtmlEncode(username) + ")</span>" +
                                            "</div>";
                    }
                    else
                    {
                        deletedby = "<div class='profilediv'>" +
                                                 "<img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + HttpUtility.HtmlEncode(photo) + "' />" +
                                                 "<span id='profilespan'>&nbsp;" + HttpUtility.HtmlEncode(firstname) + "&nbsp;" + HttpUtility.HtmlEncode(lastname) + "&nbsp;(" + HttpUtility.HtmlEncode(username) + ")</span>" +
                                             "</div>";
                    }
                }
                connection3.Dispose();
                // myreader2 is still on the same resource row after the nested lookup, so
                // Deleted_On can be read here.
                string deleteddate = myreader2["Deleted_On"].ToString();

                // Each row holds the title, the deleter block, the deletion date and the resource
                // id, which sits in a hidden fourth cell.
                divblock = divblock + "<tr>" +
                                "<td>" + HttpUtility.HtmlEncode(title) + "</td>" +
                                "<td>" + deletedby + "</td>" +
                                "<td>" + deleteddate + "</td>" +
                                "<td style='display: none'>" + id2 + "</td>" +
                          "</tr>";
            }
            connection2.Dispose();
            // Label1 gets an empty string when no resource has status 1.
            Label1.Text = divblock;
        }
    }
}
