/*
 * Builds a project progress page on the server by writing HTML fragments into labels that the page
 * renders. It first checks the session, then reads every progress row for the project id in the
 * query string and turns each row into one table row. For each row it builds attachment links with
 * icons from a comma-separated file list, looks up assigned members, phase, task and status names
 * with separate queries, reformats dates and blanks out zero counts. Users whose session role is
 * "1" also get the action buttons and a delete link on each file. Last, it fills the project name,
 * a member option list and two phase option lists.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.smartsheet
{
    /// <summary>
    /// Code-behind for the progress page; everything is rebuilt in Page_Load on each request, and
    /// no state is kept in fields between requests.
    /// </summary>
    public class Project_Progress : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the HTML-encoded project name, or nothing if no project matches the id.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label2;
        /// <summary>
        /// Receives the action buttons only when the role is "1"; for other roles the code leaves
        /// it as the markup declares it.
        /// </summary>
        protected System.Web.UI.WebControls.Label ButtonLabel;
        /// <summary>
        /// Receives the concatenated table rows, one per progress record.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// Receives the second phase option list, built the same way as the one for Label4.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label5;
        /// <summary>
        /// Receives the option list of members whose smartsheet flag is 1.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label3;
        /// <summary>
        /// Receives the first phase option list, which starts with an empty "Select Phase" entry.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label4;

        /// <summary>
        /// Runs on every request, postbacks included, and rebuilds all label contents from the
        /// database each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a user name in the session it writes an alert and a redirect script into the
            // response and returns, so no queries run and the labels are not filled.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string getid = Request.QueryString["id"];
            // Once UserName is present, UserRole is read with ToString, so a missing role here
            // throws instead of being treated as a normal user.
            string getuserrole = Session["UserRole"].ToString();

            // The role is compared as the string "1"; any other value, such as "2", skips the
            // buttons and all per-file delete links below.
            if (getuserrole == "1")
            {
                // The buttons call script functions by name, and the finished markup is assigned
                // as-is to the label.
                string loadbuttons = "";
                loadbuttons += "<button class='button' onclick='assignto()'>Assign To</button>&nbsp;";
                loadbuttons += "<button class='button' onclick='attach()'>Attach Files</button>&nbsp;";
                loadbuttons += "<button class='button' onclick='editdata()'>Edit Row</button>&nbsp;";
                loadbuttons += "<button class='button' onclick='deletedata()'>Delete Row</button><br /><br />";
                ButtonLabel.Text = loadbuttons;
            }

            // Collects one <tr> per progress record; the table's outer markup is not built here.
            string response = "";
            // Every query in this method uses this one named connection string, even where it is
            // read again later under a new variable.
            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(CS);
            conn.Open();
            // Rows come back in ascending id order, which sets the row order of the table; the
            // project id from the query string is passed as a parameter.
            SqlCommand cmd = new SqlCommand("SELECT * from Smartsheet_Project_Progress where ProjectID=@id order by id");
            cmd.Parameters.AddWithValue("@id", getid);
            cmd.Connection = conn;
            // This reader keeps conn busy until the loop ends, which is why each lookup inside the
            // loop opens its own connection instead of reusing conn.
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                // The row id is needed by the delete links and by the last hidden cell of the row.
                string row_id = dr["id"].ToString();
                // Holds zero, one or several stored file names, separated by commas.
                string getattachments = dr["Attachments"].ToString();

                string new_getattachment = "";
                // A comma selects the multi-file branch; a single name goes to the else branch,
                // which renders the same markup for one file.
                if (getattachments.Contains(","))
                {
                    // Split keeps empty pieces, so "a.pdf,,b.docx" yields an empty middle entry;
                    // its extension is "" and matches no type, so it renders nothing.
                    string[] divide_commas = getattachments.Split(',');
                    foreach (String rawget in divide_commas)
                    {
                        // The type is the text after the last dot, compared case-sensitively
                        // below, so "Plan.PDF" matches no branch and is not shown.
                        string[] divide_by_dot = rawget.Split('.');
                        string onlyFileType = divide_by_dot.Last();


                        string filename = "";
                        // Names over 20 characters keep their first 17 plus "...", which is 20 in
                        // all; "quarterly_report_final.docx" shows as "quarterly_report_...".
                        if (rawget.Length > 20)
                        {
                            filename = rawget.Substring(0, 17);
                            filename += "...";
                        }
                        else
                        {
                            filename = rawget;
                        }
                        // Encoding after truncation keeps the cut from splitting an HTML entity in
                        // two.
                        filename = HttpUtility.HtmlEncode(filename);
                        // The full encoded name is used for the link target, the icon tooltip and
                        // the delete link, while only the shortened one is shown as text.
                        string get = HttpUtility.HtmlEncode(rawget);

                        // Only docx, pdf, xlsx, pptx, zip and txt are rendered, each branch
                        // differing only in its icon image; any other extension adds nothing for
                        // that file.
                        if (onlyFileType == "docx")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + get + "'><img src='../images/word.png' style='width: 20px; height: 20px;' title='" + get + "' /></a>&nbsp;<a href='../attachments/" + get + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                // Points to delimage.aspx with link=project, the row id and the
                                // file name, and asks the user to confirm in the browser before
                                // following it.
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + get + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            // Closes the bordered box opened for this file, after the optional
                            // delete link.
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "pdf")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + get + "'><img src='../images/adobe.png' style='width: 20px; height: 20px;' title='" + get + "' /></a>&nbsp;<a href='../attachments/" + get + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + get + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "xlsx")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + get + "'><img src='../images/excel.png' style='width: 20px; height: 20px;' title='" + get + "' /></a>&nbsp;<a href='../attachments/" + get + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + get + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "pptx")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + get + "'><img src='../images/powerpoint.png' style='width: 20px; height: 20px;' title='" + get + "' /></a>&nbsp;<a href='../attachments/" + get + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + get + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "zip")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + get + "'><img src='../images/zip.png' style='width: 20px; height: 20px;' title='" + get + "' /></a>&nbsp;<a href='../attachments/" + get + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + get + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "txt")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + get + "'><img src='../images/text.png' style='width: 20px; height: 20px;' title='" + get + "' /></a>&nbsp;<a href='../attachments/" + get + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + get + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        
                    }
                }
                else
                {
                    // An empty Attachments value skips rendering entirely, and the cell stays
                    // blank.
                    if (getattachments != "")
                    {
                        // Same extension rule as in the multi-file branch: text after the last
                        // dot, matched case-sensitively.
                        string[] divide_by_dot = getattachments.Split('.');
                        string onlyFileType = divide_by_dot.Last();
                        string filename = "";
                        // Same 20-character limit: the first 17 characters plus "...".
                        if (getattachments.Length > 20)
                        {
                            filename = getattachments.Substring(0, 17);
                            filename += "...";
                        }
                        else
                        {
                            filename = getattachments;
                        }
                        filename = HttpUtility.HtmlEncode(filename);
                        // The raw name is replaced by its encoded form here, and all links below
                        // use that encoded form.
                        getattachments = HttpUtility.HtmlEncode(getattachments);

                        // The same six extensions and icons as above; an unmatched extension
                        // leaves the cell empty.
                        if (onlyFileType == "docx")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + getattachments + "'><img src='../images/word.png' style='width: 20px; height: 20px;' title='" + getattachments + "' /></a>&nbsp;<a href='../attachments/" + getattachments + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + getattachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "pdf")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + getattachments + "'><img src='../images/adobe.png' style='width: 20px; height: 20px;' title='" + getattachments + "' /></a>&nbsp;<a href='../attachments/" + getattachments + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + getattachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "xlsx")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + getattachments + "'><img src='../images/excel.png' style='width: 20px; height: 20px;' title='" + getattachments + "' /></a>&nbsp;<a href='../attachments/" + getattachments + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + getattachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "pptx")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + getattachments + "'><img src='../images/powerpoint.png' style='width: 20px; height: 20px;' title='" + getattachments + "' /></a>&nbsp;<a href='../attachments/" + getattachments + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + getattachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "zip")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + getattachments + "'><img src='../images/zip.png' style='width: 20px; height: 20px;' title='" + getattachments + "' /></a>&nbsp;<a href='../attachments/" + getattachments + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + getattachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                        else if (onlyFileType == "txt")
                        {
                            new_getattachment += "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + getattachments + "'><img src='../images/text.png' style='width: 20px; height: 20px;' title='" + getattachments + "' /></a>&nbsp;<a href='../attachments/" + getattachments + "'>" + filename + "</a>";
                            if (getuserrole == "1")
                            {
                                new_getattachment += "<a href='../smartsheet/delimage.aspx?link=project&id=" + row_id + "&filename=" + getattachments + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            new_getattachment += "</div>";
                        }
                    }
                    else
                    {
                        // getattachments is the empty string here, so the attachment cell is
                        // empty.
                        new_getattachment = getattachments;
                    }
                }

                // Type and rework values are shown as stored and HTML-encoded when the row is
                // assembled.
                string gettype = dr["Type_Task"].ToString();
                string getrework = dr["Rework_Instance"].ToString();
                // A database null becomes "" through ToString and stays blank; any other value is
                // parsed with the server culture and rewritten as MM/dd/yyyy.
                string getassigneddate = dr["Date_Assigned"].ToString();
                if (getassigneddate != "")
                {
                    DateTime useassigneddate = DateTime.Parse(getassigneddate);
                    getassigneddate = useassigneddate.ToString("MM/dd/yyyy");
                }
                // Same handling as the assigned date: blank stays blank, and anything else is
                // reformatted to MM/dd/yyyy.
                string getstarteddate = dr["Date_Started"].ToString();
                if(getstarteddate != "")
                {
                    DateTime usestarteddate = DateTime.Parse(getstarteddate);
                    getstarteddate = usestarteddate.ToString("MM/dd/yyyy");
                }
                // Same handling again, done in one expression without a temporary variable.
                string getcompleteddate = dr["Date_Completed"].ToString();
                if (getcompleteddate != "")
                {
                    getcompleteddate = DateTime.Parse(getcompleteddate).ToString("MM/dd/yyyy");
                }
                string getdaysassigned = dr["Days_Assigned"].ToString();
                // Only the exact text "0" is blanked, so a zero shows as an empty cell and not as
                // 0.
                if (getdaysassigned == "0")
                {
                    getdaysassigned = "";
                }
                string gethours = dr["Hours_to_Complete_Task"].ToString();
                // The same exact-text rule: "0" hours shows as an empty cell.
                if (gethours == "0")
                {
                    gethours = "";
                }
                // Comments are shown verbatim apart from HTML encoding at output.
                string getcomments = dr["Comments"].ToString();

                // Assigned_To holds member ids separated by commas; an empty value still splits
                // into one empty id, which is still queried.
                string getassignedto = dr["Assigned_To"].ToString();
                string new_getassignedto = "";
                string[] assignedto = getassignedto.Split(',');
                foreach (String member in assignedto)
                {
                    // A fresh connection per member is needed because conn still has the outer
                    // reader open.
                    SqlConnection conn2 = new SqlConnection(CS);
                    conn2.Open();
                    SqlCommand cmd2 = new SqlCommand("SELECT * from MEMBERS where id=@id");
                    cmd2.Parameters.AddWithValue("@id", member);
                    cmd2.Connection = conn2;
                    SqlDataReader dr2 = cmd2.ExecuteReader();
                    // Each matching member adds one profile box; ids with no matching member add
                    // nothing.
                    while (dr2.Read())
                    {
                        string firstname = HttpUtility.HtmlEncode(dr2["firstname"].ToString());
                        string lastname = HttpUtility.HtmlEncode(dr2["lastname"].ToString());
                        string username = HttpUtility.HtmlEncode(dr2["username"].ToString());
                        string profilephoto = HttpUtility.HtmlEncode(dr2["profilephoto"].ToString());
                        // The photo value was already encoded, and encoding keeps an empty string
                        // empty, so this test still finds missing photos.
                        if (profilephoto == "")
                        {
                            // With no stored photo, a shared blank profile picture is shown beside
                            // the encoded name and user name.
                            new_getassignedto += "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "&nbsp;(" + username + ")</span></div>";
                        }
                        else
                        {
                            // Stored photos are loaded from the profileimages folder by their
                            // encoded file name.
                            new_getassignedto += "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + profilephoto + "' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "&nbsp;(" + username + ")</span></div>";
                        }
                    }
                    // Disposing the connection also ends the reader that was opened on it.
                    conn2.Dispose();
                }

                // The phase name lookup uses its own connection for the same reason as the member
                // lookup; if no phase matches, the name stays "".
                string getphaseid = dr["PhaseID"].ToString();
                string getphasename = "";
                SqlConnection conn3 = new SqlConnection(CS);
                conn3.Open();
                SqlCommand cmd3 = new SqlCommand("SELECT * from Smartsheet_Phases where id=@id");
                cmd3.Parameters.AddWithValue("@id", getphaseid);
                cmd3.Connection = conn3;
                SqlDataReader dr3 = cmd3.ExecuteReader();
                // If several rows matched, the last one read would win, because each read
                // overwrites the name.
                while (dr3.Read())
                {
                    getphasename = dr3["phasename"].ToString();
                }
                conn3.Dispose();

                // The task name is resolved in the same way: its own connection, the last match
                // wins, and no match leaves it blank.
                string gettaskid = dr["TaskID"].ToString();
                string gettaskname = "";
                SqlConnection conn4 = new SqlConnection(CS);
                conn4.Open();
                SqlCommand cmd4 = new SqlCommand("SELECT * from Smartsheet_Tasks where id=@id");
                cmd4.Parameters.AddWithValue("@id", gettaskid);
                cmd4.Connection = conn4;
                SqlDataReader dr4 = cmd4.ExecuteReader();
                while (dr4.Read())
                {
                    gettaskname = dr4["taskname"].ToString();
                }
                conn4.Dispose();

                // The status name is resolved in the same way from the status table.
                string getstatusid = dr["StatusID"].ToString();
                string getstatusname = "";
                SqlConnection conn5 = new SqlConnection(CS);
                conn5.Open();
                SqlCommand cmd5 = new SqlCommand("SELECT * from Smartsheet_Task_Status where id=@id");
                cmd5.Parameters.AddWithValue("@id", getstatusid);
                cmd5.Connection = conn5;
                SqlDataReader dr5 = cmd5.ExecuteReader();
                while (dr5.Read())
                {
                    getstatusname = dr5["statusname"].ToString();
                }
                conn5.Dispose();

                // Sixteen cells in a fixed order; attachment and assignee markup go in unencoded
                // because their parts were encoded when built, and the last three hidden cells
                // carry the phase id, task id and row id without showing them.
                response += "<tr><td>" + new_getattachment + "</td><td>" + HttpUtility.HtmlEncode(getphasename) + "</td><td>" + HttpUtility.HtmlEncode(gettaskname) + "</td><td>" + new_getassignedto + "</td><td>" + HttpUtility.HtmlEncode(gettype) + "</td><td>" + HttpUtility.HtmlEncode(getrework) + "</td><td>" + HttpUtility.HtmlEncode(getassigneddate) + "</td><td>" + HttpUtility.HtmlEncode(getstarteddate) + "</td><td>" + HttpUtility.HtmlEncode(getcompleteddate) + "</td><td>" + HttpUtility.HtmlEncode(getstatusname) + "</td><td style='text-align: center; background-color: #CCCCCC;'>" + HttpUtility.HtmlEncode(getdaysassigned) + "</td><td style='text-align: right;'>" + HttpUtility.HtmlEncode(gethours) + "</td><td>" + HttpUtility.HtmlEncode(getcomments) + "</td><td style='display: none'>" + HttpUtility.HtmlEncode(getphaseid) + "</td><td style='display: none'>" + HttpUtility.HtmlEncode(gettaskid) + "</td><td style='display: none'>" + HttpUtility.HtmlEncode(row_id) + "</td></tr>";
            }
            // Disposing conn here also ends the outer reader, after every row has been read.
            conn.Dispose();
            // A Label writes its Text into the page without encoding, so these <tr> strings become
            // real table rows in the page.
            Label1.Text = response;


            // Built by appending inside the loop, so several matching projects would have their
            // names joined together.
            string loadprojectname = "";
            string CS2 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn2b = new SqlConnection(CS2);
            conn2b.Open();
            // Uses the same query-string id as the progress query, this time to match the project
            // itself.
            SqlCommand cmd2b = new SqlCommand("SELECT * from Smartsheet_Projects where id=@id");
            cmd2b.Parameters.AddWithValue("@id", getid);
            cmd2b.Connection = conn2b;
            SqlDataReader dr2b = cmd2b.ExecuteReader();
            while (dr2b.Read())
            {
                string projectname = dr2b["Project_Name"].ToString();
                loadprojectname += HttpUtility.HtmlEncode(projectname);
            }
            conn2b.Dispose();
            Label2.Text = loadprojectname;

            //load assign to list
            string loadassigntolist = "";
            string CS3 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn3b = new SqlConnection(CS3);
            conn3b.Open();
            // Only members with smartsheet set to 1 are offered, sorted by last name and then
            // first name.
            SqlCommand cmd3b = new SqlCommand("SELECT * from MEMBERS where smartsheet=1 order by lastname, firstname");
            cmd3b.Connection = conn3b;
            SqlDataReader dr3b = cmd3b.ExecuteReader();
            while (dr3b.Read())
            {
                string id = HttpUtility.HtmlEncode(dr3b["id"].ToString());
                string firstname = HttpUtility.HtmlEncode(dr3b["firstname"].ToString());
                string lastname = HttpUtility.HtmlEncode(dr3b["lastname"].ToString());
                string username = HttpUtility.HtmlEncode(dr3b["username"].ToString());

                // Each option's value is the member id, which matches the kind of id stored in
                // Assigned_To above.
                loadassigntolist += "<option value='" + id + "'>" + firstname + " " + lastname + " (" + username + ")</option>";
            }
            conn3b.Dispose();
            Label3.Text = loadassigntolist;

            //load phase selection
            string loadphaselist = "";
            // The first option has an empty value, so "Select Phase" can be told apart from a real
            // phase id.
            loadphaselist += "<option value=''>Select Phase</option>";
            string CS4 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn4b = new SqlConnection(CS4);
            conn4b.Open();
            // Phases are listed in id order; the option values are the same ids stored in a
            // record's PhaseID.
            SqlCommand cmd4b = new SqlCommand("SELECT * from Smartsheet_Phases order by id");
            cmd4b.Connection = conn4b;
            SqlDataReader dr4b = cmd4b.ExecuteReader();
            while (dr4b.Read())
            {
                string id = HttpUtility.HtmlEncode(dr4b["id"].ToString());
                string phasename = HttpUtility.HtmlEncode(dr4b["phasename"].ToString());

                loadphaselist += "<option value='" + id + "'>" + phasename + "</option>";
            }
            conn4b.Dispose();
            Label4.Text = loadphaselist;

            // A second, identical phase list is built by its own query, so each of the two option
            // lists gets its own copy of the markup.
            string loadphaselist2 = "";
            loadphaselist2 += "<option value=''>Select Phase</option>";
            string CS5 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn5b = new SqlConnection(CS5);
            conn5b.Open();
            SqlCommand cmd5b = new SqlCommand("SELECT * from Smartsheet_Phases order by id");
            cmd5b.Connection = conn5b;
            SqlDataReader dr5b = cmd5b.ExecuteReader();
            while (dr5b.Read())
            {
                string id = HttpUtility.HtmlEncode(dr5b["id"].ToString());
                string phasename = HttpUtility.HtmlEncode(dr5b["phasename"].ToString());

                loadphaselist2 += "<option value='" + id + "'>" + phasename + "</option>";
            }
            conn5b.Dispose();
            // Label5 gets the same options as Label4, including the empty "Select Phase" entry.
            Label5.Text = loadphaselist2;
        }
    }
}
