/*
 * Builds the navigation for every page that uses this master, based on the signed-in member's
 * session and database flags. Page_Load first requires the UserName session key; without it, it
 * scripts an alert and a redirect to the sign-in page and ends the response. It then reads UserID
 * and UserRole and renders the admin menu for role "1". It adds a notification badge counted from
 * assigned progress rows. It then queries the user's members row three times to decide the CAT,
 * single-link and SOI Builds menus, and the Reports menu reuses the catroles value left by the CAT
 * query. Each menu is produced twice, as a hover dropdown and as a checkbox-toggled list, and
 * written into paired labels.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;


namespace PELVOZA
{
    public class Header : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Page_Load writes HTML strings into the Text of these controls. The labels are filled in
        /// pairs with the dropdown and list forms of the same menu: Admin/Admin2, Label1/Label2,
        /// Label3/Label4, Label5/Label6 and Label7/Label8.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.HyperLink HyperLink3;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.HyperLink HyperLink4;
        protected System.Web.UI.WebControls.Label Admin2;
        protected System.Web.UI.WebControls.Image SYNOLORLogo;
        protected System.Web.UI.WebControls.HyperLink lnkHome;
        protected System.Web.UI.WebControls.HyperLink lnkMembers;
        protected System.Web.UI.WebControls.HyperLink lnkCalendar;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.HyperLink lnkReportBug;
        protected System.Web.UI.WebControls.Label Admin;
        protected System.Web.UI.WebControls.Label NotificationsLabel;
        protected System.Web.UI.WebControls.Label usertext;
        protected System.Web.UI.WebControls.Image arrow2;
        protected System.Web.UI.WebControls.HyperLink lnkProfile;
        protected System.Web.UI.WebControls.HyperLink lnkLogout;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This blocks every page under this master when UserName is missing, for example after
            // logout clears it. Response.End stops the rest of the page from rendering.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                Response.End();
            }
            else
            {
                // UserID and UserRole must also be set whenever UserName is, because ToString is
                // called on them directly. Both sign-in pages set all three together.
                string username = Session["UserName"].ToString();
                string userid = Session["UserID"].ToString();
                string userroles = Session["UserRole"].ToString();

                // Only the exact string "1" unlocks the admin menu. The sign-in pages store the
                // userroles column as text, and new members start at 0.
                if (userroles == "1")
                {
                    string LogoutList;
                    string LogoutList2;
                    LogoutList = "";
                    LogoutList = LogoutList + "<div class=\'dropdown\'>";
                    // Each dropdown calls its own pair of script functions by name, with a
                    // matching arrow image id. The admin menu uses no suffix, CAT uses 3, SOI
                    // Builds 4 and Reports 5, so the hover handlers of one menu do not act on
                    // another.
                    LogoutList = LogoutList + "<button class='dropbtn' style='line-height: 1px; height: 50px;' onmouseover='dothis();' onmouseout='dothisnow();'>Admin&nbsp;";
                    LogoutList = LogoutList + "<img id='arrow' src='../images/black-down-arrow.png' height='12' width='12' /></button>";
                    LogoutList = LogoutList + "<div class='dropdown-content' onmouseover='dothis();' onmouseout='dothisnow();'>";
                    LogoutList = LogoutList + "<a href=\'../Admin/EditMembers.aspx\'>Edit Members</a>";
                    LogoutList = LogoutList + "<a href=\'../Admin/Permissions.aspx\'>Permissions</a>";
                    LogoutList = LogoutList + "<a href=\'../Admin/BugReports.aspx\'>Bug Reports</a>";
                    LogoutList = LogoutList + "<a href=\'../Admin/Projects.aspx\'>Smartsheet Projects</a>";
                    LogoutList = LogoutList + "<a href=\'../Admin/announcements.aspx\'>Announcements</a>";
                    LogoutList = LogoutList + "<a href=\'../Admin/sqlcommandcenter.aspx\'>SQL Command Center</a>";

                    LogoutList = LogoutList + "</div>";
                    LogoutList = LogoutList + "</div>";
                    
                    LogoutList2 = "";
                    // The list form is a hidden checkbox plus a label bound to it by id. The ids
                    // group-2 to group-5 differ per menu, so each label toggles only its own list.
                    LogoutList2 = LogoutList2 + "<input id='group-3' type='checkbox' hidden=''>";
                    LogoutList2 = LogoutList2 + "<label for='group-3'><span class='fa fa-angle-right'></span>Admin&nbsp;";
                    LogoutList2 = LogoutList2 + "<img src='../images/white-down-arrow.png' height='12' width='12' />";
                    LogoutList2 = LogoutList2 + "</label>";
                    LogoutList2 = LogoutList2 + "<ul class='group-list'><li>";
                    LogoutList2 = LogoutList2 + "<a href=\'../Admin/EditMembers.aspx\'>Edit Members</a>";
                    LogoutList2 = LogoutList2 + "<a href=\'../Admin/Permissions.aspx\'>Permissions</a>";
                    LogoutList2 = LogoutList2 + "<a href=\'../Admin/BugReports.aspx\'>Bug Reports</a>";
                    LogoutList2 = LogoutList2 + "<a href=\'../Admin/Projects.aspx\'>Smartsheet Projects</a>";
                    LogoutList2 = LogoutList2 + "<a href=\'../Admin/announcements.aspx\'>Announcements</a>";
                    LogoutList2 = LogoutList2 + "<a href=\'../Admin/sqlcommandcenter.aspx\'>SQL Command Center</a>";
                    LogoutList2 = LogoutList2 + "</li></ul>";
                    
                    Admin.Text = LogoutList;
                    Admin2.Text = LogoutList2;
                }
                // The username is HTML-encoded before it becomes label text.
                usertext.Text = HttpUtility.HtmlEncode(username);

                //NOTIFICATIONS
                string NotificationsList;
                NotificationsList = "";

                string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection connection2 = new SqlConnection(connectionString);
                connection2.Open();
                // Wrapping assigned_to and the pattern in commas matches whole IDs in a
                // comma-separated list. For assigned_to "3,12" the column becomes ",3,12,", which
                // matches "%,12,%" for user 12 but not "%,2,%" for user 2. Only rows with StatusID
                // 1 are counted.
                SqlCommand cmd2 = new SqlCommand("SELECT count(*) as totalnotifications from Smartsheet_Project_Progress where StatusID = 1 and ',' + assigned_to + ',' like '%,' + @userid + ',%'");
                cmd2.Parameters.AddWithValue("@userid", userid);
                cmd2.Connection = connection2;
                SqlDataReader reader2 = cmd2.ExecuteReader();

                while (reader2.Read())
                {
                    string notifications = reader2["totalnotifications"].ToString();
                    // COUNT(*) returns one row, so the badge is built at most once and only when
                    // the count is non-zero. The link carries the user's id to the workspace
                    // profile page.
                    if (notifications != "0")
                    {
                        NotificationsList = NotificationsList + "<a href=\'../smartsheet/WorkSpacesProfiles.aspx?id=" + userid + "\' class=\'notification\' onmouseover=\'hovernotification();\' onmouseout=\'nohovernotification();\'>";
                        NotificationsList += "<img id='notification-image' src=\'../images/notification-black.png\' style=\'width: 30px; height: 30px;\' />";
                        NotificationsList = NotificationsList + "<span class=\'badge\'>" + notifications + "</span>";
                        NotificationsList += "</a>";
                    }
                }
                connection2.Dispose();

                // With no assigned rows at StatusID 1 the label is set to "", so no bell image
                // appears.
                NotificationsLabel.Text = NotificationsList;
                


                string CATList;
                string CATList2;
                CATList = "";
                CATList2 = "";

                string catroles;
                catroles = "";

                // Each of the three member lookups below opens its own connection and disposes it
                // after its read loop.
                SqlConnection connection = new SqlConnection(connectionString);
                connection.Open();
                SqlCommand cmd = new SqlCommand("SELECT * from members where id=@id");
                cmd.Parameters.AddWithValue("@id", userid);
                cmd.Connection = connection;
                SqlDataReader reader = cmd.ExecuteReader();

                // catroles outlives this loop and is reused by the Reports check further down. It
                // stays "" when no member row has this id.
                while (reader.Read())
                {
                    catroles = reader["catroles"].ToString();
                    // Roles "1" through "7" get a CAT menu. Any other value, including empty, gets
                    // none and leaves Label1 and Label2 empty.
                    if (catroles == "1" || catroles == "2" || catroles == "3" || catroles == "4" || catroles == "5" || catroles == "6" || catroles == "7")
                    {
                        CATList = CATList + "<div class=\'dropdown\'>";
                        CATList = CATList + "<button class='dropbtn' style='line-height: 1px; height: 50px;' onmouseover='dothis3();' onmouseout='dothisnow3();'>CAT&nbsp;";
                        CATList = CATList + "<img id='arrow3' src='../images/black-down-arrow.png' height='12' width='12' /></button>";
                        CATList = CATList + "<div class='dropdown-content' onmouseover='dothis3();' onmouseout='dothisnow3();'>";

                        // In the dropdown, Lesson is always listed. CTS, SOI, Publications and
                        // Categories need role 1, 2 or 3; Reviews needs any role but 6; Feedback
                        // needs 1, 2, 3 or 5; Role Editor needs 1. For example, role 4 sees Lesson
                        // and Reviews, and role 6 sees only Lesson.
                        if (catroles == "1" || catroles == "2" || catroles == "3")
                        {
                            CATList = CATList + "<a href=\'../CAT/CTS.aspx?id=0\'>CTS</a>";
                        }
                        CATList = CATList + "<a href=\'../CAT/Lesson.aspx?id=0&objid=0&questionid=0\'>Lesson</a>";
                        if (catroles == "1" || catroles == "2" || catroles == "3")
                        {
                            CATList = CATList + "<a href=\'../CAT/SOI.aspx?id=0\'>SOI</a>";
                            CATList = CATList + "<a href=\'../CAT/Publications.aspx\'>Publications</a>";
                            CATList = CATList + "<a href=\'../CAT/Categories.aspx\'>Categories</a>";
                        }
                        if (catroles == "1" || catroles == "2" || catroles == "3" || catroles == "4" || catroles == "5" || catroles == "7")
                        {
                            CATList = CATList + "<a href=\'../CAT/Reviews.aspx\'>Reviews</a>";
                        }
                        if (catroles == "1" || catroles == "2" || catroles == "3" || catroles == "5")
                        {
                            CATList = CATList + "<a href=\'../CAT/Feedback.aspx\'>Feedback</a>";
                        }
                        if (catroles == "1")
                        {
                            CATList = CATList + "<a href=\'../CAT/Roles.aspx\'>Role Editor</a>";
                        }

                        CATList = CATList + "</div>";
                        CATList = CATList + "</div>";

                        
                        CATList2 = CATList2 + "<input id='group-2' type='checkbox' hidden=''>";
                        CATList2 = CATList2 + "<label for='group-2'><span class='fa fa-angle-right'></span>CAT&nbsp;";
                        CATList2 = CATList2 + "<img src='../images/white-down-arrow.png' height='12' width='12' />";
                        CATList2 = CATList2 + "</label>";
                        CATList2 = CATList2 + "<ul class='group-list'><li>";

                        if (catroles == "1" || catroles == "2" || catroles == "3")
                        {
                            CATList2 = CATList2 + "<a href=\'../CAT/CTS.aspx?id=0\'>CTS</a>";
                        }
                        CATList2 = CATList2 + "<a href=\'../CAT/Lesson.aspx?id=0&objid=0&questionid=0\'>Lesson</a>";
                        if (catroles == "1" || catroles == "2" || catroles == "3")
                        {
                            CATList2 = CATList2 + "<a href=\'../CAT/SOI.aspx?id=0\'>SOI</a>";
                            CATList2 = CATList2 + "<a href=\'../CAT/Publications.aspx\'>Publications</a>";
                            CATList2 = CATList2 + "<a href=\'../CAT/Categories.aspx\'>Categories</a>";
                        }
                        // In the list form, Reviews and Feedback share one condition, roles 1, 2,
                        // 3 and 5, so roles 4 and 7 see Lesson alone here.
                        if (catroles == "1" || catroles == "2" || catroles == "3" || catroles == "5")
                        {
                            CATList2 = CATList2 + "<a href=\'../CAT/Reviews.aspx\'>Reviews</a>";
                            CATList2 = CATList2 + "<a href=\'../CAT/Feedback.aspx\'>Feedback</a>";
                        }

                        if (catroles == "1")
                        {
                            CATList2 = CATList2 + "<a href=\'../CAT/Roles.aspx\'>Role Editor</a>";
                        }

                        CATList2 = CATList2 + "</li></ul>";
                    }
                }
                connection.Dispose();


                Label1.Text = CATList;
                Label2.Text = CATList2;

                string userLink;
                userLink = "";


                // The same members row is queried again by id, this time for the flag that adds a
                // single link. The result goes into both Label3 and Label4 unchanged.
                SqlConnection connection2b = new SqlConnection(connectionString);
                connection2b.Open();
                SqlCommand cmd2b = new SqlCommand("SELECT * from members where id=@id");
                cmd2b.Parameters.AddWithValue("@id", userid);
                cmd2b.Connection = connection2b;
                SqlDataReader reader2b = cmd2b.ExecuteReader();

                while (reader2b.Read())
                {
                    string smartsheet = reader2b["smartsheet"].ToString();
                    // Only the string "1" counts as set. Rows created by the sign-in pages start
                    // at 0, so the link stays hidden until that column is changed.
                    if (smartsheet == "1")
                    {
                        userLink = userLink + "<a href=\'../smartsheet/Smartsheet.aspx\'>Smartsheet</a>";
                    }

                }
                connection2b.Dispose();



                Label3.Text = userLink;
                Label4.Text = userLink;

                string SOIBuildsList;
                string SOIBuildsList2;
                SOIBuildsList = "";
                SOIBuildsList2 = "";

                // A third read of the row checks soibuilds. The value "1" produces the SOI Builds
                // menu with links for new, active and archived builds; any other value leaves
                // Label5 and Label6 empty.
                SqlConnection connection3 = new SqlConnection(connectionString);
                connection3.Open();
                SqlCommand cmd3 = new SqlCommand("SELECT * from members where id=@id");
                cmd3.Parameters.AddWithValue("@id", userid);
                cmd3.Connection = connection3;
                SqlDataReader reader3 = cmd3.ExecuteReader();

                while (reader3.Read())
                {
                    string soibuilds = reader3["soibuilds"].ToString();
                    if (soibuilds == "1")
                    {
                        SOIBuildsList = SOIBuildsList + "<div class='dropdown'>";
                        SOIBuildsList = SOIBuildsList + "<button class='dropbtn' style='line-height: 1px; height: 50px;' onmouseover='dothis4();' onmouseout='dothisnow4();'>SOI Builds&nbsp;";
                        SOIBuildsList = SOIBuildsList + "<img id='arrow4' src='../images/black-down-arrow.png' height='12' width='12' />";
                        SOIBuildsList = SOIBuildsList + "</button>";
                        SOIBuildsList = SOIBuildsList + "<div class='dropdown-content' onmouseover='dothis4();' onmouseout='dothisnow4();'>";
                        SOIBuildsList = SOIBuildsList + "<a href='../SOITable/newsoitable.aspx?soiid=0'>New SOI Build</a>";
                        SOIBuildsList = SOIBuildsList + "<a href='../SOITable/activesoibuilds.aspx'>Active SOI Builds</a>";
                        SOIBuildsList = SOIBuildsList + "<a href='../SOITable/archivedsoibuilds.aspx'>Archived SOI Builds</a>";
                        SOIBuildsList = SOIBuildsList + "</div>";
                        SOIBuildsList = SOIBuildsList + "</div>";

                        SOIBuildsList2 = SOIBuildsList2 + "<input id='group-4' type='checkbox' hidden=''><label for='group-4'><span class='fa fa-angle-right'></span>SOI Builds&nbsp;";
                        SOIBuildsList2 = SOIBuildsList2 + "<img src='../images/white-down-arrow.png' height='12' width='12' /></label>";
                        SOIBuildsList2 = SOIBuildsList2 + "<ul class='group-list'><li><a href='../SOITable/newsoitable.aspx?soiid=0'>New SOI Build</a>";
                        SOIBuildsList2 = SOIBuildsList2 + "<a href='../SOITable/activesoibuilds.aspx'>Active SOI Builds</a>";
                        SOIBuildsList2 = SOIBuildsList2 + "<a href='../SOITable/archivedsoibuilds.aspx'>Archived SOI Builds</a></li></ul>";
                    }

                }
                connection3.Dispose();

                Label5.Text = SOIBuildsList;
                Label6.Text = SOIBuildsList2;

                // Only catroles "6" hides Reports, so a member with no CAT role, or with no
                // matching row, still gets this menu. For role 6, Label7 and Label8 are not set
                // here.
                if (catroles != "6")
                {
                    string UserLinks;
                    string UserLinks2;
                    UserLinks = "";
                    UserLinks2 = "";

                    UserLinks = UserLinks + "<div class='dropdown'>";
                    UserLinks = UserLinks + "<button class='dropbtn' style='line-height: 1px; height: 50px;' onmouseover='dothis5();' onmouseout='dothisnow5();'>Reports&nbsp;";
                    UserLinks = UserLinks + "<img id='arrow5' src='../images/black-down-arrow.png' height='12' width='12' />";
                    UserLinks = UserLinks + "</button>";
                    UserLinks = UserLinks + "<div class='dropdown-content' onmouseover='dothis5();' onmouseout='dothisnow5();'>";
                    UserLinks = UserLinks + "<a href='../CAT/Reports.aspx'>CAT Reports</a>";
                    UserLinks = UserLinks + "<a href='../CAT/ReviewReports.aspx'>Review Reports</a>";
                    UserLinks = UserLinks + "<a href='../CAT/FeedbackReports.aspx'>Feedback Reports</a>";
                    UserLinks = UserLinks + "</div>";
                    UserLinks = UserLinks + "</div>";

                    UserLinks2 = UserLinks2 + "<input id='group-5' type='checkbox' hidden=''><label for='group-5'><span class='fa fa-angle-right'></span>Reports&nbsp;";
                    UserLinks2 = UserLinks2 + "<img src='../images/white-down-arrow.png' height='12' width='12' /></label>";
                    UserLinks2 = UserLinks2 + "<ul class='group-list'><li><a href='../CAT/Reports.aspx'>CAT Reports</a>";
                    UserLinks2 = UserLinks2 + "<a href='../CAT/ReviewReports.aspx'>Review Reports</a>";
                    UserLinks2 = UserLinks2 + "<a href='../CAT/FeedbackReports.aspx'>Feedback Reports</a></li></ul>";


                    Label7.Text = UserLinks;
                    Label8.Text = UserLinks2;
                }

            }
        }
    }
}
