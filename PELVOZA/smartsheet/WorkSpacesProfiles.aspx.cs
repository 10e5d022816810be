/*
 * Renders the workspace pages: a left navigation list of the members flagged with smartsheet=1,
 * plus a main panel chosen by the id query value. With id=menu, the panel lists the current
 * workspace members and fills a dropdown with the members not yet flagged. With any other id, it
 * shows that member's header and a table of their open task rows, one row per progress record.
 * Each row is resolved through separate lookups of project, phase, task, assignees and status. The
 * viewer's session UserID decides whether task buttons and delete links appear, and all markup is
 * built as strings and written into labels.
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

namespace PELVOZA.smartsheet
{
    public class WorkSpacesProfiles : System.Web.UI.Page
    {
        /// <summary>
        /// WorkspacesLabel receives the navigation list and ProfileLabel the main panel. Label2
        /// receives the option elements for the add-member dropdown and is only filled in the menu
        /// branch.
        /// </summary>
        protected Label WorkspacesLabel;
        protected Label ProfileLabel;
        protected Label Label2;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The id value is either the literal "menu" or a member id. It is also compared as
            // text with MEMBERS ids further down, to highlight the matching navigation entry.
            string linkid = Request.QueryString["id"];
            // A UserID must be in the session. When it is absent, ToString on null throws before
            // any markup is built. This value is compared with member ids to decide what the
            // viewer may act on.
            string profilesid = Session["UserID"].ToString();
            // htmlcode collects the navigation list and htmlcode2 the main panel. They are
            // assigned to their labels only at the very end, so an exception partway through
            // leaves the labels as the page defines them.
            string htmlcode = "";
            string htmlcode2 = "";
            string htmloptions = "";
            string constring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            // The match is exact, so any other value, including a missing id, goes to the
            // single-member branch.
            if (linkid == "menu")
            {
                htmlcode2 += "<div class='profileimage'><img src='../images/workspace-img.png' style='width: 38px; height: 30px;' />&nbsp;<h3 id='profileimgh3'>Workspaces</h3></div>";
                htmlcode2 += "<div style='margin: 35px;'>";
                htmlcode2 += "<button class='button' onclick='adduser()'>Add Member</button>&nbsp;";
                htmlcode2 += "<button class='button' onclick='removeuser()'>Remove Member</button>";
                htmlcode2 += "<br /><br />";
                htmlcode2 += "<table id='example' class='display' style='width:100%; border: none'>";
                htmlcode2 += "<thead style='background-color: #005EB8; color: white'>";
                htmlcode2 += "<tr>";
                htmlcode2 += "<th>Workspace Members</th> ";
                // The ID column is present but hidden with display:none, so each row carries the
                // member id without showing it.
                htmlcode2 += "<th style='display:none;'>ID</th>";
                htmlcode2 += "</tr></thead>";
                htmlcode2 += "<tbody>";
                SqlConnection con3 = new SqlConnection(constring);
                con3.Open();
                // Workspace members are those with smartsheet=1, sorted by first name. Names and
                // usernames are HTML-encoded because they come from the database, and the id is
                // written as read.
                SqlCommand cmd3 = new SqlCommand("SELECT * from MEMBERS where smartsheet=1 order by firstname");
                cmd3.Connection = con3;
                SqlDataReader myReaderUser3 = cmd3.ExecuteReader();
                while (myReaderUser3.Read())
                {
                    string MemID1 = myReaderUser3["id"].ToString();
                    string Firstname1 = HttpUtility.HtmlEncode(myReaderUser3["firstname"].ToString());
                    string Lastname1 = HttpUtility.HtmlEncode(myReaderUser3["lastname"].ToString());
                    string username1 = HttpUtility.HtmlEncode(myReaderUser3["username"].ToString());
                    // The visible cell reads first name, a non-breaking space, last name, then the
                    // username in parentheses; the hidden cell holds the id.
                    htmlcode2 = htmlcode2 + "<tr><td>" + Firstname1 + "&nbsp;" + Lastname1 + " (" + username1 + ")</td><td style='display: none'>" + MemID1 + "</td></tr>";
                }

                // Each reader's connection is disposed once its loop ends, before the next query
                // opens its own connection.
                con3.Dispose();

                htmlcode2 += "</tbody>";
                htmlcode2 += "</table></div>";

                // drop down list of members not signed up to workspaces - add user to workspace
                htmloptions += "<option value=''>Select Member</option>";
                SqlConnection con9 = new SqlConnection(constring);
                con9.Open();
                // This reads every member and filters in code rather than in SQL. Only rows whose
                // smartsheet text is not "1" become options, so a 0 and a NULL flag (read as an
                // empty string) both count as not yet in the workspace. Options are ordered by
                // last name, then first name.
                SqlCommand cmd9 = new SqlCommand("SELECT * from MEMBERS order by lastname, firstname");
                cmd9.Connection = con9;
                SqlDataReader myReader9 = cmd9.ExecuteReader();
                while (myReader9.Read())
                {
                    string id = myReader9["id"].ToString();
                    string firstname = HttpUtility.HtmlEncode(myReader9["firstname"].ToString());
                    string lastname = HttpUtility.HtmlEncode(myReader9["lastname"].ToString());
                    string username = HttpUtility.HtmlEncode(myReader9["username"].ToString());
                    string smartsheet = myReader9["smartsheet"].ToString();
                    if (smartsheet != "1")
                    {
                        // Each option's value is the member id, and its label is "last,first
                        // (username)" with no space after the comma.
                        htmloptions = htmloptions + "<option value='" + id + "'>" + lastname + "," + firstname + " (" + username + ")</option>";
                    }
                }

                con9.Dispose();

                Label2.Text = htmloptions;
            }
            else
            {
                // A member id that matches no row skips the loop and leaves the panel empty. The
                // navigation list below is still built.
                SqlConnection con2 = new SqlConnection(constring);
                con2.Open();
                SqlCommand cmd2 = new SqlCommand("SELECT * from MEMBERS where id=@id");
                cmd2.Parameters.AddWithValue("@id", linkid);
                cmd2.Connection = con2;
                SqlDataReader myReader2 = cmd2.ExecuteReader();
                // The whole profile panel, including its task table and archive button, is built
                // inside this loop. So it would be emitted once for each matching member row.
                while (myReader2.Read())
                {
                    string MemID = myReader2["id"].ToString();
                    string ProfilePhoto = HttpUtility.HtmlEncode(myReader2["profilephoto"].ToString());
                    string Firstname = HttpUtility.HtmlEncode(myReader2["firstname"].ToString());
                    string Lastname = HttpUtility.HtmlEncode(myReader2["lastname"].ToString());

                    // An empty profilephoto value, including NULL, falls back to the blank
                    // placeholder image. Otherwise the encoded file name is served from
                    // profileimages.
                    if (ProfilePhoto == "")
                    {
                        htmlcode2 = htmlcode2 + "<div class='profileimage'><img src='../images/blank-profile-picture.png' style='width: 35px; height: 35px;' />&nbsp;<h3 id='profileimgh3'>" + Firstname + "&nbsp;" + Lastname + "</h3></div>";
                    }
                    else
                    {
                        htmlcode2 = htmlcode2 + "<div class='profileimage'><img src='../profileimages/" + ProfilePhoto + "' style='width: 35px; height: 35px;' />&nbsp;<h3 id='profileimgh3'>" + Firstname + "&nbsp;" + Lastname + "</h3></div>";
                    }

                    htmlcode2 += "<div style='margin: 35px;'>";
                    // Ids are compared as strings, so the action buttons appear only when viewers
                    // look at their own profile. On another member's profile the task table also
                    // shows no delete links.
                    if (MemID == profilesid)
                    {
                        htmlcode2 += "<button class='button' onclick='start()'>Start Task</button>&nbsp;";
                        htmlcode2 += "<button class='button' onclick='editdata()'>Edit Row</button>&nbsp;";
                        htmlcode2 += "<button class='button' onclick='complete()'>Complete</button>&nbsp;";
                        htmlcode2 += "<button class='button' onclick='attach()'>Attach Files</button>&nbsp;";
                        htmlcode2 += "<br /><br />";
                    }
                    // The task table has twelve columns: eleven visible ones and the hidden
                    // progress id last. The row markup built further down must keep the same
                    // order.
                    htmlcode2 += "<table id='example2' class='display' style='width:100%; border: none'>";
                    htmlcode2 += "<thead style='background-color: #005EB8; color: white'>";
                    htmlcode2 += "<tr>";
                    htmlcode2 += "<th style='min-width: 300px;'>Project Name</th>";
                    htmlcode2 += "<th style='min-width: 300px;'>Attachments</th>";
                    htmlcode2 += "<th>Phase</th>";
                    htmlcode2 += "<th style='min-width: 400px;'>Task Name</th>";
                    htmlcode2 += "<th style='min-width: 300px;'>Assigned To</th>";
                    htmlcode2 += "<th>Date Assigned</th>";
                    htmlcode2 += "<th>Date Started</th>";
                    htmlcode2 += "<th style='min-width: 100px;'>Status</th>";
                    htmlcode2 += "<th>Days Assigned</th>";
                    htmlcode2 += "<th>Hours to Complete Task</th>";
                    htmlcode2 += "<th style='min-width: 400px;'>Comments</th>";
                    htmlcode2 += "<th style='display:none;'>ID</th>";
                    htmlcode2 += "</tr></thead>";
                    htmlcode2 += "<tbody>";

                    SqlConnection con4 = new SqlConnection(constring);
                    con4.Open();
                    // assigned_to holds a comma-separated list of member ids, and wrapping both
                    // the column and the id in commas makes the match whole-id only. With
                    // assigned_to "3,12,7", id 12 tests ",3,12,7," against "%,12,%" and matches,
                    // while id 2 looks for ",2," and does not. Only rows with StatusID 1 or 2 are
                    // listed; rows with other statuses are left out here.
                    SqlCommand cmd4 = new SqlCommand("SELECT * from Smartsheet_Project_Progress where (StatusID = 1 or StatusID = 2) and ',' + assigned_to + ',' like '%,' + @id + ',%'");
                    cmd4.Parameters.AddWithValue("@id", linkid);
                    cmd4.Connection = con4;
                    SqlDataReader myReader4 = cmd4.ExecuteReader();
                    // Each row draws on this reader plus follow-up queries: one each for project,
                    // phase, task and status, plus one per assignee. A member with 10 open rows of
                    // 2 assignees each therefore costs 40 + 20 = 60 extra queries. The outer
                    // reader stays open on con4 throughout, while each lookup opens its own
                    // connection.
                    while (myReader4.Read())
                    {
                        string ProgID = myReader4["id"].ToString();
                        string ProjectID = myReader4["projectid"].ToString();
                        string Project_Name = "";
                        SqlConnection con5 = new SqlConnection(constring);
                        con5.Open();
                        SqlCommand cmd5 = new SqlCommand("SELECT * from Smartsheet_Projects where id=@id");
                        cmd5.Parameters.AddWithValue("@id", ProjectID);
                        cmd5.Connection = con5;
                        SqlDataReader myReader5 = cmd5.ExecuteReader();
                        while (myReader5.Read())
                        {
                            Project_Name = HttpUtility.HtmlEncode(myReader5["Project_Name"].ToString());
                            // The project name is encoded before it is wrapped, so the anchor
                            // markup itself is not escaped. The link carries the projectid as
                            // read, and a project id with no row leaves the cell empty.
                            Project_Name = "<a href='../smartsheet/Project_Progress.aspx?id=" + ProjectID + "'>" + Project_Name + "</a>";
                        }
                        con5.Dispose();

                        string PhaseID = myReader4["phaseid"].ToString();
                        string PhaseName = "";
                        SqlConnection con6 = new SqlConnection(constring);
                        con6.Open();
                        SqlCommand cmd6 = new SqlCommand("SELECT * from Smartsheet_Phases where id=@id");
                        cmd6.Parameters.AddWithValue("@id", PhaseID);
                        cmd6.Connection = con6;
                        SqlDataReader myReader6 = cmd6.ExecuteReader();
                        // A phase id with no row leaves PhaseName empty; the task lookup below
                        // behaves the same way.
                        while (myReader6.Read())
                        {
                            PhaseName = HttpUtility.HtmlEncode(myReader6["phasename"].ToString());
                        }
                        con6.Dispose();

                        string TaskID = myReader4["taskid"].ToString();
                        string TaskName = "";
                        SqlConnection con7 = new SqlConnection(constring);
                        con7.Open();
                        SqlCommand cmd7 = new SqlCommand("SELECT * from Smartsheet_Tasks where id=@id");
                        cmd7.Parameters.AddWithValue("@id", TaskID);
                        cmd7.Connection = con7;
                        SqlDataReader myReader7 = cmd7.ExecuteReader();
                        while (myReader7.Read())
                        {
                            TaskName = HttpUtility.HtmlEncode(myReader7["taskname"].ToString());
                        }
                        con7.Dispose();

                        string Assigned_To = myReader4["Assigned_To"].ToString();
                        string Assigned_Name = "";
                        // Splitting on commas gives one lookup per assigned id. With "3,12", two
                        // MEMBERS queries run and each member found appends one div, in list
                        // order. An id with no member row adds nothing to the cell.
                        string[] newids = Assigned_To.Split(',');
                        foreach (string newway in newids)
                        {
                            SqlConnection con8 = new SqlConnection(constring);
                            con8.Open();
                            SqlCommand cmd8 = new SqlCommand("SELECT * from MEMBERS where id=@id");
                            cmd8.Parameters.AddWithValue("@id", newway);
                            cmd8.Connection = con8;
                            SqlDataReader myReader8 = cmd8.ExecuteReader();
                            while (myReader8.Read())
                            {
                                string firstname = HttpUtility.HtmlEncode(myReader8["firstname"].ToString());
                                string lastname = HttpUtility.HtmlEncode(myReader8["lastname"].ToString());
                                string username  = HttpUtility.HtmlEncode(myReader8["username"].ToString());
                                string profilephoto  = HttpUtility.HtmlEncode(myReader8["profilephoto"].ToString());

                                // The same photo fallback as the profile header applies: an empty
                                // value shows the blank placeholder at 25 by 25 pixels.
                                if (profilephoto == "")
                                {
                                    Assigned_Name = Assigned_Name + "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "&nbsp;(" + username + ")</span></div>";
                                }
                                else
                                {
                                    Assigned_Name = Assigned_Name + "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + profilephoto + "' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "&nbsp;(" + username + ")</span></div>";
                                }
                            }
                            con8.Dispose();
                        }

                        string Date = myReader4["date_assigned"].ToString();
                        // DBNull reads as an empty string, which skips the parse and leaves the
                        // cell blank. Any other value is parsed in the server's culture and shown
                        // as month/day/year, so any time part is dropped.
                        if (Date != "")
                        {
                            DateTime newDate = DateTime.Parse(Date);
                            Date = newDate.ToString("MM/dd/yyyy");
                        }

                        string Attachments = myReader4["Attachments"].ToString();
                        string atts = "";
                        // The Attachments column is a comma-separated list of file names. A value
                        // containing a comma is rendered name by name here. A single name goes to
                        // the else branch, which builds the same markup for one file.
                        if (Attachments.Contains(','))
                        {
                            string[] ways = Attachments.Split(',');

                            foreach (string name in ways)
                            {
                                // The name is split on dots and the last piece is taken as the
                                // extension. "report.final.pdf" gives left "report.final" and
                                // right "pdf", while a name with no dot yields the whole name as
                                // right, which matches no branch.
                                string[] has = name.Split('.');
                                string left = string.Join(".", has.Take(has.Length - 1));
                                string right = has.Last();

                                string shorter = "";
                                // Names longer than 20 characters are cut to their first 17 plus
                                // "...", giving a label of exactly 20 characters; a 25-character
                                // name therefore shows its first 17. The cut happens before
                                // encoding, so the count is in raw characters and no entity is
                                // split.
                                if (name.Length > 20)
                                {
                                    shorter = name.Substring(0, 17);
                                    shorter += "...";
                                }
                                else
                                {
                                    shorter = name;
                                }
                                shorter = HttpUtility.HtmlEncode(shorter);
                                // there is the encoded full name, used for the link target, the
                                // icon title and the delete link's filename value. shorter is used
                                // only as the visible label.
                                string there = HttpUtility.HtmlEncode(name);


                                // Extension matching is exact and case-sensitive. Only docx, pdf,
                                // xlsx, pptx, zip and txt produce markup, each with its own icon,
                                // so names such as "scan.PDF" or "photo.png" add nothing to the
                                // cell.
                                if (right == "docx")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + there + "'><img src='../images/word.png' style='width: 20px; height: 20px;' title='" + there + "' /></a>&nbsp;<a href='../attachments/" + there + "'>" + shorter + "</a>";
                                    // The delete link is added only on the viewer's own profile
                                    // and asks for confirmation in the browser first. It passes
                                    // the viewer id, the progress record id and the encoded file
                                    // name to delimage.aspx.
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=" + profilesid + "&id=" + ProgID + "&filename=" + there + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "pdf")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + there + "'><img src='../images/adobe.png' style='width: 20px; height: 20px;' title='" + there + "' /></a>&nbsp;<a href='../attachments/" + there + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=" + profilesid + "&id=" + ProgID + "&filename=" + there + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "xlsx")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + there + "'><img src='../images/excel.png' style='width: 20px; height: 20px;' title='" + there + "' /></a>&nbsp;<a href='../attachments/" + there + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=" + profilesid + "&id=" + ProgID + "&filename=" + there + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "pptx")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + there + "'><img src='../images/powerpoint.png' style='width: 20px; height: 20px;' title='" + there + "' /></a>&nbsp;<a href='../attachments/" + there + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=" + profilesid + "&id=" + ProgID + "&filename=" + there + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "zip")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + there + "'><img src='../images/zip.png' style='width: 20px; height: 20px;' title='" + there + "' /></a>&nbsp;<a href='../attachments/" + there + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=project&id=" + ProgID + "&filename=" + there + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "txt")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + there + "'><img src='../images/text.png' style='width: 20px; height: 20px;' title='" + there + "' /></a>&nbsp;<a href='../attachments/" + there + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=project&id=" + ProgID + "&filename=" + there + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                            }
                        }
                        else
                        {
                            // An empty attachments value leaves the cell empty; the else branch
                            // below assigns that same empty string.
                            if (Attachments != "")
                            {
                                string[] has = Attachments.Split('.');
                                string left = string.Join(".", has.Take(has.Length - 1));
                                string right = has.Last();

                                string shorter = "";
                                if (Attachments.Length > 20)
                                {
                                    shorter = Attachments.Substring(0, 17);
                                    shorter += "...";
                                }
                                else
                                {
                                    shorter = Attachments;
                                }
                                shorter = HttpUtility.HtmlEncode(shorter);
                                // Attachments is replaced by its encoded form only after the
                                // extension and short label have been taken from the raw value.
                                // From here on it is used only inside markup.
                                Attachments = HttpUtility.HtmlEncode(Attachments);

                                if (right == "docx")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + Attachments + "'><img src='../images/word.png' style='width: 20px; height: 20px;' title='" + Attachments + "' /></a>&nbsp;<a href='../attachments/" + Attachments + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=" + profilesid + "&id=" + ProgID + "&filename=" + Attachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "pdf")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + Attachments + "'><img src='../images/adobe.png' style='width: 20px; height: 20px;' title='" + Attachments + "' /></a>&nbsp;<a href='../attachments/" + Attachments + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=" + profilesid + "&id=" + ProgID + "&filename=" + Attachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "xlsx")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + Attachments + "'><img src='../images/excel.png' style='width: 20px; height: 20px;' title='" + Attachments + "' /></a>&nbsp;<a href='../attachments/" + Attachments + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=" + profilesid + "&id=" + ProgID + "&filename=" + Attachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "pptx")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + Attachments + "'><img src='../images/powerpoint.png' style='width: 20px; height: 20px;' title='" + Attachments + "' /></a>&nbsp;<a href='../attachments/" + Attachments + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=" + profilesid + "&id=" + ProgID + "&filename=" + Attachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "zip")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + Attachments + "'><img src='../images/zip.png' style='width: 20px; height: 20px;' title='" + Attachments + "' /></a>&nbsp;<a href='../attachments/" + Attachments + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=project&id=" + ProgID + "&filename=" + Attachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                                else if (right == "txt")
                                {
                                    atts = atts + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + Attachments + "'><img src='../images/text.png' style='width: 20px; height: 20px;' title='" + Attachments + "' /></a>&nbsp;<a href='../attachments/" + Attachments + "'>" + shorter + "</a>";
                                    if (MemID == profilesid)
                                    {
                                        atts = atts + "<a href='../smartsheet/delimage.aspx?link=project&id=" + ProgID + "&filename=" + Attachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                                    }
                                    atts += "</div>";
                                }
                            }
                            else
                            {
                                atts = Attachments;
                            }
                        }

                        // Date_Started follows the same rule as date_assigned: blank when NULL,
                        // otherwise reformatted to month/day/year.
                        string Date_Started = myReader4["Date_Started"].ToString();
                        if (Date_Started != "")
                        {
                            DateTime dt5 = DateTime.Parse(Date_Started);
                            Date_Started = dt5.ToString("MM/dd/yyyy");
                        }

                        string StatusID = myReader4["StatusID"].ToString();

                        string StatusName = "";
                        SqlConnection con12 = new SqlConnection(constring);
                        con12.Open();
                        // The status name comes from a lookup on StatusID, which the outer query
                        // already limits to 1 or 2.
                        SqlCommand cmd12 = new SqlCommand("SELECT * from Smartsheet_Task_Status where id=@id");
                        cmd12.Parameters.AddWithValue("@id", StatusID);
                        cmd12.Connection = con12;
                        SqlDataReader myReader12 = cmd12.ExecuteReader();
                        while (myReader12.Read())
                        {
                            StatusName = HttpUtility.HtmlEncode(myReader12["statusname"].ToString());
                        }
                        con12.Dispose();

                        string Days_Assigned = myReader4["Days_Assigned"].ToString();
                        // A stored 0 is shown as a blank cell rather than a zero, and the hours
                        // value below gets the same treatment. Only the exact text "0" is blanked;
                        // any other text, including a NULL's empty string, is shown as read.
                        if (Days_Assigned == "0")
                        {
                            Days_Assigned = "";
                        }

                        string Hours_to_Complete = myReader4["Hours_to_Complete_Task"].ToString();
                        if (Hours_to_Complete == "0")
                        {
                            Hours_to_Complete = "";
                        }

                        // Comments are encoded, so any markup typed into a task comment shows as
                        // text.
                        string Comments = HttpUtility.HtmlEncode(myReader4["Comments"].ToString());

                        // Cells follow the header order, with the progress id last in a hidden
                        // cell. Project_Name, atts and Assigned_Name are already markup, built
                        // from encoded parts, and are inserted without further encoding.
                        htmlcode2 = htmlcode2 + "<tr><td>" + Project_Name + "</td><td>" + atts + "</td><td>" + PhaseName + "</td><td>" + TaskName + "</td><td>" + Assigned_Name + "</td><td>" + Date + "</td><td>" + Date_Started + "</td><td>" + StatusName + "</td><td style='text-align: center; background-color: #CCCCCC;'>" + Days_Assigned + "</td><td style='text-align: right;'>" + Hours_to_Complete + "</td><td>" + Comments + "</td><td style='display: none'>" + ProgID + "</td></tr>";
                    }

                    con4.Dispose();

                    htmlcode2 += "</tbody>";
                    htmlcode2 += "</table></div>";
                    // The button under each member's table links to archive.aspx, passing that
                    // member's id.
                    htmlcode2 = htmlcode2 + "<button class='button' onclick='window.location.href=\"../smartsheet/archive.aspx?id=" + MemID + "\"' style='margin-left: 35px;'>Completed Tasks</button>";
                }

                con2.Dispose();
            }

            // Team Members - left navigation link team members
            SqlConnection con = new SqlConnection(constring);
            // The navigation list is built on every request, in both branches, from all members
            // ordered by first name. Only those flagged with smartsheet=1 are shown.
            con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * from MEMBERS order by firstname");
            cmd.Connection = con;
            SqlDataReader myReader = cmd.ExecuteReader();
            while (myReader.Read())
            {
                string MemID = myReader["id"].ToString();
                string ProfilePhoto1 = HttpUtility.HtmlEncode(myReader["profilephoto"].ToString());
                string Firstname = HttpUtility.HtmlEncode(myReader["firstname"].ToString());
                string Lastname = HttpUtility.HtmlEncode(myReader["lastname"].ToString());
                string smartsheet = myReader["smartsheet"].ToString();

                // Members without the smartsheet=1 flag are skipped here entirely, so they appear
                // only in the menu page's dropdown.
                if (smartsheet == "1")
                {
                    if (ProfilePhoto1 == "")
                    {
                        // The entry whose member id matches the query value gets a cornflowerblue
                        // background, marking the profile that is open. With id=menu, no entry is
                        // highlighted unless a member id equals that text.
                        if (linkid == MemID)
                        {
                            htmlcode = htmlcode + "<div class='profilehover' style='background-color: cornflowerblue;' onclick='window.location.href=\"../smartsheet/WorkSpacesProfiles.aspx?id=" + MemID + "\";'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + Firstname + "&nbsp;" + Lastname + "</span></div>";
                        }
                        else
                        {
                            htmlcode = htmlcode + "<div class='profilehover' onclick='window.location.href=\"../smartsheet/WorkSpacesProfiles.aspx?id=" + MemID + "\";'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + Firstname + "&nbsp;" + Lastname + "</span></div>";
                        }
                    }
                    else
                    {
                        if (linkid == MemID)
                        {
                            htmlcode = htmlcode + "<div class='profilehover' style='background-color: cornflowerblue;' onclick='window.location.href=\"../smartsheet/WorkSpacesProfiles.aspx?id=" + MemID + "\";'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + ProfilePhoto1 + "' /><span id='profilespan'>&nbsp;" + Firstname + "&nbsp;" + Lastname + "</span></div>";
                        }
                        else
                        {
                            htmlcode = htmlcode + "<div class='profilehover' onclick='window.location.href=\"../smartsheet/WorkSpacesProfiles.aspx?id=" + MemID + "\";'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + ProfilePhoto1 + "' /><span id='profilespan'>&nbsp;" + Firstname + "&nbsp;" + Lastname + "</span></div>";
                        }
                    }
                } //if (smartsheet == "1")
            }

            con.Dispose();

            // Label text is rendered as raw HTML, which is why every database field was encoded as
            // it was read and only the built markup goes in unencoded.
            WorkspacesLabel.Text = htmlcode;
            ProfileLabel.Text = htmlcode2;
        }
    }
}
