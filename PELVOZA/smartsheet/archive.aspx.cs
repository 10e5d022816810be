/*
 * Renders the completed tasks of one member, chosen by the id query value, as HTML table rows. A
 * header is built from the member's MEMBERS row. Then each progress row with StatusID 3, a TaskID
 * other than 1 and that member in Assigned_To is expanded. Separate queries fetch the project,
 * phase, task and every assignee, and the row's dates and attachment links are formatted. Every
 * lookup opens its own connection while the outer reader stays open. Delete icons appear only when
 * the viewed member is the session user.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace PELVOZA.smartsheet
{
    public partial class archive : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session user id is compared with idx further down to decide whether delete links
            // are added; a missing session value makes ToString throw here.
            string UserID = Session["UserID"].ToString();
            // idx serves twice: it picks the member for the heading, and it is the id searched for
            // inside each row's Assigned_To list.
            string idx = Request.QueryString["id"];

            // A heading is appended for each matching member row, so if no member has this id the
            // title label ends up empty.
            string FinalLabel = "";
            string connStr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            //First, get the user's name for the header.
            SqlConnection myConnection = new SqlConnection(connStr);
            myConnection.Open();
            SqlCommand CountCMD = new SqlCommand("SELECT * from Members where id=@id");
            CountCMD.Parameters.AddWithValue("@id", idx);
            CountCMD.Connection = myConnection;
            SqlDataReader CountCMDr = CountCMD.ExecuteReader();
            while (CountCMDr.Read())
            {
                string fn = CountCMDr["firstname"].ToString();
                string ln = CountCMDr["lastname"].ToString();
                string un = CountCMDr["username"].ToString();
                // Names are HTML-encoded before they go into the heading markup.
                FinalLabel = FinalLabel + "<div style='text-align: center; font-family:sans-serif;'><h1>Completed Tasks for " + HttpUtility.HtmlEncode(fn) + " " + HttpUtility.HtmlEncode(ln) + " (" + HttpUtility.HtmlEncode(un) + ")</h1></div>";
            }
            myConnection.Dispose();

            //Now, display tasks
            TitleLabel.Text = FinalLabel;

            // Accumulates one tr string per completed task; Label1 receives only these rows.
            String projectlabel = "";
            //Get the user's completed tasks.
            SqlConnection myConnection2 = new SqlConnection(connStr);
            myConnection2.Open();
            // Both the column and the id are wrapped in commas so only whole ids match. For
            // Assigned_To "3,14", the text ",3,14," contains ",14," but not ",4,", so member 14
            // matches and member 4 does not.
            SqlCommand CountCMD2 = new SqlCommand("SELECT * from Smartsheet_Project_Progress where StatusID = 3 and TaskID != 1 and ',' + assigned_to + ',' like '%,' + @id + ',%'");
            CountCMD2.Parameters.AddWithValue("@id", idx);
            CountCMD2.Connection = myConnection2;
            // This reader stays open for the whole loop. Because a SqlConnection with an open
            // reader cannot normally run another command, each nested lookup below opens a fresh
            // connection.
            SqlDataReader CountCMDr2 = CountCMD2.ExecuteReader();
            while (CountCMDr2.Read())
            {
                //Project ID
                string idstuff = CountCMDr2["id"].ToString();
                // The raw project id is kept for the link URL built below.
                string projectid = CountCMDr2["projectid"].ToString();
                string projectname = "";
                SqlConnection myConnection3 = new SqlConnection(connStr);
                myConnection3.Open();
                SqlCommand CountCMD3 = new SqlCommand("SELECT * from Smartsheet_Projects where id=@id");
                CountCMD3.Parameters.AddWithValue("@id", projectid);
                CountCMD3.Connection = myConnection3;
                SqlDataReader CountCMDr3 = CountCMD3.ExecuteReader();
                // If several projects matched, the last one read would win. If none matches,
                // projectname stays empty and the cell is blank.
                while (CountCMDr3.Read())
                {
                    projectname = CountCMDr3["Project_Name"].ToString();
                    // The project name becomes a link to the progress page for this project id.
                    projectname = "<a href='../smartsheet/Project_Progress.aspx?id=" + projectid + "'>" + projectname + "</a>";
                }
                myConnection3.Dispose();

                //Phase ID
                string phaseid = CountCMDr2["phaseid"].ToString();
                string phasename = "";
                SqlConnection myConnection4 = new SqlConnection(connStr);
                myConnection4.Open();
                SqlCommand CountCMD4 = new SqlCommand("SELECT * from Smartsheet_Phases where id=@id");
                CountCMD4.Parameters.AddWithValue("@id", phaseid);
                CountCMD4.Connection = myConnection4;
                SqlDataReader CountCMDr4 = CountCMD4.ExecuteReader();
                // Same pattern as the project lookup: the last matching phase wins, and the name
                // stays empty when none exists.
                while (CountCMDr4.Read())
                {
                    phasename = CountCMDr4["phasename"].ToString();
                }
                myConnection4.Dispose();

                //Task ID
                string taskid = CountCMDr2["taskid"].ToString();
                string taskname = "";
                SqlConnection myConnection7 = new SqlConnection(connStr);
                myConnection7.Open();
                SqlCommand CountCMD7 = new SqlCommand("SELECT * from Smartsheet_Tasks where id=@id");
                CountCMD7.Parameters.AddWithValue("@id", taskid);
                CountCMD7.Connection = myConnection7;
                SqlDataReader CountCMDr7 = CountCMD7.ExecuteReader();
                // Task names are looked up the same way, one query per task row.
                while (CountCMDr7.Read())
                {
                    taskname = CountCMDr7["taskname"].ToString();
                }
                myConnection7.Dispose();

                //Assigned To
                string assignedtotal = CountCMDr2["Assigned_To"].ToString();
                string assignedto = "";
                // Assigned_To is a comma list of member ids, and each id costs its own connection
                // and query. A task with three assignees therefore makes three round trips, and an
                // id with no MEMBERS row adds nothing.
                String[] assigned = assignedtotal.Split(',');
                foreach (String assign in assigned)
                {
                    SqlConnection myConnection6 = new SqlConnection(connStr);
                    myConnection6.Open();
                    SqlCommand CountCMD6 = new SqlCommand("SELECT * from MEMBERS where id=@id");
                    CountCMD6.Parameters.AddWithValue("@id", assign);
                    CountCMD6.Connection = myConnection6;
                    SqlDataReader CountCMDr6 = CountCMD6.ExecuteReader();
                    while (CountCMDr6.Read())
                    {
                        // The assignee's names and photo file name are HTML-encoded before they
                        // are placed in markup and the img src attribute.
                        string fn2 = HttpUtility.HtmlEncode(CountCMDr6["firstname"].ToString());
                        string ln2 = HttpUtility.HtmlEncode(CountCMDr6["lastname"].ToString());
                        string un2 = HttpUtility.HtmlEncode(CountCMDr6["username"].ToString());
                        string pp = HttpUtility.HtmlEncode(CountCMDr6["profilephoto"].ToString());
                        // An empty photo value falls back to the shared blank profile image;
                        // otherwise the file is loaded from the profileimages folder.
                        if (pp == "")
                        {
                            assignedto = assignedto + "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + fn2 + "&nbsp;" + ln2 + "&nbsp;(" + un2 + ")</span></div>";
                        }
                        else
                        {
                            assignedto = assignedto + "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + pp + "' /><span id='profilespan'>&nbsp;" + fn2 + "&nbsp;" + ln2 + "&nbsp;(" + un2 + ")</span></div>";
                        }
                    }
                    myConnection6.Dispose();
                }

                //Date Assigned
                string dtass = CountCMDr2["Date_Assigned"].ToString();
                // Non-empty dates are parsed and reformatted as MM/dd/yyyy. DateTime.Parse uses
                // the current culture and throws on text it cannot read, while an empty value is
                // shown as-is.
                if (dtass != "")
                {
                    DateTime dtass2 = DateTime.Parse(dtass);
                    dtass = dtass2.ToString("MM/dd/yyyy");
                }

                //Attachments
                string attstr = HttpUtility.HtmlEncode(CountCMDr2["Attachments"].ToString());
                // The attachment list was HTML-encoded as one string before splitting, so the
                // encoded names are what appear in hrefs, titles and link text. Three cases
                // follow: comma-separated names, a single name, and none.
                string tstr = "";
                if (attstr.Contains(','))
                {
                    String[] filesplitter = attstr.Split(',');
                    foreach (String fs in filesplitter)
                    {
                        // The extension is the text after the last dot and is compared
                        // case-sensitively. A file like REPORT.PDF matches no branch and produces
                        // no markup.
                        string[] leftfilesplitter = fs.Split('.');
                        String extractrightfile = leftfilesplitter.Last();
                        string gettstr = "";
                        // Names longer than 20 characters keep their first 17 characters plus
                        // "...". A 25-character name is shown as 20 characters, while the full
                        // name stays in the href and the title.
                        if (fs.Length > 20)
                        {
                            gettstr = fs.Substring(0, 17);
                            gettstr += "...";
                        }
                        else
                        {
                            gettstr = fs;
                        }
                        // Only docx, pdf, xlsx, pptx, zip and txt are recognised, each with its
                        // own icon; attachments with any other extension are left out of the cell.
                        if (extractrightfile == "docx")
                        {
                            tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + fs + "'><img src='../images/word.png' style='width: 20px; height: 20px;' title='" + fs + "' /></a>&nbsp;<a href='../attachments/" + fs + "'>" + gettstr + "</a>";
                            // The ids are compared as strings, so the trash link appears only when
                            // the viewed member id is textually the same as the session user id.
                            if (idx == UserID)
                            {
                                // The delete link passes the user id as link, the progress row id
                                // and the file name, and the browser asks for confirmation before
                                // following it.
                                tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=" + UserID + "&id=" + idstuff + "&filename=" + fs + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            tstr += "</div>";
                        }
                        else if (extractrightfile == "pdf")
                        {
                            tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + fs + "'><img src='../images/adobe.png' style='width: 20px; height: 20px;' title='" + fs + "' /></a>&nbsp;<a href='../attachments/" + fs + "'>" + gettstr + "</a>";
                            if (idx == UserID)
                            {
                                tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=" + UserID + "&id=" + idstuff + "&filename=" + fs + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            tstr += "</div>";
                        }
                        else if (extractrightfile == "xlsx")
                        {
                            tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + fs + "'><img src='../images/excel.png' style='width: 20px; height: 20px;' title='" + fs + "' /></a>&nbsp;<a href='../attachments/" + fs + "'>" + gettstr + "</a>";
                            if (idx == UserID)
                            {
                                tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=" + UserID + "&id=" + idstuff + "&filename=" + fs + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            tstr += "</div>";
                        }
                        else if (extractrightfile == "pptx")
                        {
                            tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + fs + "'><img src='../images/powerpoint.png' style='width: 20px; height: 20px;' title='" + fs + "' /></a>&nbsp;<a href='../attachments/" + fs + "'>" + gettstr + "</a>";
                            if (idx == UserID)
                            {
                                tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=" + UserID + "&id=" + idstuff + "&filename=" + fs + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            tstr += "</div>";
                        }
                        else if (extractrightfile == "zip")
                        {
                            tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + fs + "'><img src='../images/zip.png' style='width: 20px; height: 20px;' title='" + fs + "' /></a>&nbsp;<a href='../attachments/" + fs + "'>" + gettstr + "</a>";
                            if (idx == UserID)
                            {
                                // In the zip and txt branches the link parameter is the literal
                                // text project rather than the user id.
                                tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=project&id=" + idstuff + "&filename=" + fs + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            tstr += "</div>";
                        }
                        else if (extractrightfile == "txt")
                        {
                            tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + fs + "'><img src='../images/text.png' style='width: 20px; height: 20px;' title='" + fs + "' /></a>&nbsp;<a href='../attachments/" + fs + "'>" + gettstr + "</a>";
                            if (idx == UserID)
                            {
                                tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=project&id=" + idstuff + "&filename=" + fs + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                            }
                            tstr += "</div>";
                        }
                    }
                }
                else if (attstr != "")
                {
                    // A single attachment is handled the same way as each item of the list above,
                    // using the whole string as the file name.
                    string[] filesplitter2 = attstr.Split('.');
                    String extractrightfile2 = filesplitter2.Last();
                    string gettstr = "";
                    // The same 17-character truncation as for list items applies here.
                    if (attstr.Length > 20)
                    {
                        gettstr = attstr.Substring(0, 17);
                        gettstr += "...";
                    }
                    else
                    {
                        gettstr = attstr;
                    }
                    if (extractrightfile2 == "docx")
                    {
                        tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + attstr + "'><img src='../images/word.png' style='width: 20px; height: 20px;' title='" + attstr + "' /></a>&nbsp;<a href='../attachments/" + attstr + "'>" + gettstr + "</a>";
                        if (idx == UserID)
                        {
                            tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=" + UserID + "&id=" + idstuff + "&filename=" + attstr + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                        }
                        tstr += "</div>";
                    }
                    else if (extractrightfile2 == "pdf")
                    {
                        tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + attstr + "'><img src='../images/adobe.png' style='width: 20px; height: 20px;' title='" + attstr + "' /></a>&nbsp;<a href='../attachments/" + attstr + "'>" + gettstr + "</a>";
                        if (idx == UserID)
                        {
                            tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=" + UserID + "&id=" + idstuff + "&filename=" + attstr + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                        }
                        tstr += "</div>";
                    }
                    else if (extractrightfile2 == "xlsx")
                    {
                        tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + attstr + "'><img src='../images/excel.png' style='width: 20px; height: 20px;' title='" + attstr + "' /></a>&nbsp;<a href='../attachments/" + attstr + "'>" + gettstr + "</a>";
                        if (idx == UserID)
                        {
                            tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=" + UserID + "&id=" + idstuff + "&filename=" + attstr + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                        }
                        tstr += "</div>";
                    }
                    else if (extractrightfile2 == "pptx")
                    {
                        tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + attstr + "'><img src='../images/powerpoint.png' style='width: 20px; height: 20px;' title='" + attstr + "' /></a>&nbsp;<a href='../attachments/" + attstr + "'>" + gettstr + "</a>";
                        if (idx == UserID)
                        {
                            tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=" + UserID + "&id=" + idstuff + "&filename=" + attstr + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                        }
                        tstr += "</div>";
                    }
                    else if (extractrightfile2 == "zip")
                    {
                        tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + attstr + "'><img src='../images/zip.png' style='width: 20px; height: 20px;' title='" + attstr + "' /></a>&nbsp;<a href='../attachments/" + attstr + "'>" + gettstr + "</a>";
                        if (idx == UserID)
                        {
                            tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=project&id=" + idstuff + "&filename=" + attstr + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                        }
                        tstr += "</div>";
                    }
                    else if (extractrightfile2 == "txt")
                    {
                        tstr = tstr + "<div style='border: 1px solid; padding: 5px;'><a href='../attachments/" + attstr + "'><img src='../images/text.png' style='width: 20px; height: 20px;' title='" + attstr + "' /></a>&nbsp;<a href='../attachments/" + attstr + "'>" + gettstr + "</a>";
                        if (idx == UserID)
                        {
                            tstr = tstr + "<a href='../smartsheet/delimage.aspx?link=project&id=" + idstuff + "&filename=" + attstr + "' onclick='return confirm(\"Are you sure that you want to delete this file?\")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";
                        }
                        tstr += "</div>";
                    }
                }
                else
                {
                    // attstr is empty in this branch, so the attachment cell stays empty.
                    tstr = attstr;
                }

                //Date Started
                string dtstart = CountCMDr2["Date_Started"].ToString();
                // Start and completion dates use the same parse-and-reformat rule as the assigned
                // date.
                if (dtstart != "")
                {
                    DateTime dtstart2 = DateTime.Parse(dtstart);
                    dtstart = dtstart2.ToString("MM/dd/yyyy");
                }

                //Date Completed
                string dtend = CountCMDr2["Date_Completed"].ToString();
                if (dtend != "")
                {
                    DateTime dtend2 = DateTime.Parse(dtend);
                    dtend = dtend2.ToString("MM/dd/yyyy");
                }

                //Days Assigned
                string dayass = CountCMDr2["Days_Assigned"].ToString();
                //Hours to Complete
                string hoursass = CountCMDr2["Hours_to_Complete_Task"].ToString();
                //Comments
                string comments = HttpUtility.HtmlEncode(CountCMDr2["Comments"].ToString());

                // Each row has twelve cells in a fixed order. Days and hours are written as
                // stored, and the comments are HTML-encoded. The last cell holds the progress row
                // id and is hidden with display:none.
                projectlabel = projectlabel + "<tr>" +
                    "<td>" + projectname + "</td>" +
                    "<td>" + tstr + "</td>" +
                    "<td>" + phasename + "</td>" +
                    "<td>" + taskname + "</td>" +
                    "<td>" + assignedto + "</td>" +
                    "<td>" + dtass + "</td>" +
                    "<td>" + dtstart + "</td>" +
                    "<td>" + dtend + "</td>" +
                    "<td style='text-align: center; background-color: #CCCCCC;'>" + dayass + "</td>" +
                    "<td style='text-align: right;'>" + hoursass + "</td>" +
                    "<td>" + comments + "</td>" +
                    "<td style='display: none'>" + idstuff + "</td>" +
                    "</tr>";
            }
            // The outer connection is released only after every row has been built, since its
            // reader drives the loop.
            myConnection2.Dispose();
            Label1.Text = projectlabel;
        }
    }
}
