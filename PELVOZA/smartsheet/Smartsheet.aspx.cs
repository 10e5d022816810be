/*
 * Builds three blocks of HTML for the workspace page from the database and places them into Label
 * controls as raw markup. If the session has no user name, it only writes a timeout alert and a
 * redirect script. Otherwise it fills three labels in turn. WorkspacesLabel gets clickable profile
 * cards for enabled members. Label1 gets one table row per open resource, with attachment links,
 * author cards and modifier details; each row runs extra member lookups on separate connections.
 * Label2 gets a list of select options for enabled members. Role "1", read from the session,
 * decides whether delete links are added to attachments.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.smartsheet
{
    public partial class Smartsheet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing UserName means the session has expired. The else branch then skips all
            // database work, so the response holds only the alert and the redirect scripts.
            if (Session["UserName"] == null)

            {

                Response.Write("<script>alert('Session Timeout')</script>");

                Response.Write("<script>window.location.href='../Default.aspx'</script>");


            }
            else
            {
            //profiles
            string members = "";
            // The same connection string is used by every connection this method opens: the member
            // list, the resource loop, the per-row author and modifier lookups, and the options
            // list.
            string MyConn = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn;
            conn = new SqlConnection(MyConn);
            conn.Open();

            // All members are fetched, and the smartsheet flag is checked in C# below. The cards
            // come out sorted by first name.
            SqlCommand sqlCommand = new SqlCommand("SELECT * from MEMBERS order by firstname");
            sqlCommand.Connection = conn;

            SqlDataReader rdr = sqlCommand.ExecuteReader();

            while (rdr.Read())
            {

                string id = rdr["id"].ToString();

                // Attribute encoding is used because the photo name is placed inside the img src
                // attribute. An empty value stays empty, so the placeholder test below still works
                // after encoding.
                string profilephoto = HttpUtility.HtmlAttributeEncode(rdr["profilephoto"].ToString());

                string firstname = HttpUtility.HtmlEncode(rdr["firstname"].ToString());
                string lastname = HttpUtility.HtmlEncode(rdr["lastname"].ToString());
                string smartsheetenable = rdr["smartsheet"].ToString();

                // The flag is compared as text, so only a column whose string form is exactly "1"
                // adds a card. Any other value skips the member.
                if (smartsheetenable == "1")
                {
                    // Members with no photo file get the shared blank-profile image instead of a
                    // path under ../profileimages/.
                    if (profilephoto == "")
                    {
                        // Clicking the card opens WorkSpacesProfiles.aspx with this member's id in
                        // the query string.
                        members = members + "<div class='profilehover' onclick='window.location.href=" + "\"WorkSpacesProfiles.aspx?id=" + id + "\";'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "</span></div>";

                    }
                    else
                    {
                        members = members + "<div class='profilehover' onclick='window.location.href=" + "\"WorkSpacesProfiles.aspx?id=" + id + "\";'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + profilephoto + "' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "</span></div>";

                    }
                }

            }

            // Disposing the connection also ends the open reader, so this first query is finished
            // before the resource query starts.
            conn.Dispose();

            // Label text is sent as-is, so the concatenated markup renders as HTML. The names were
            // HTML-encoded above for this reason.
            WorkspacesLabel.Text = members;

            string userid = Session["UserID"].ToString();
            // A role of "1" is the only value that adds the delete link to each attachment entry
            // further down.
            string userrole = Session["UserRole"].ToString();

            //projects
            string projectrows = "";

            SqlConnection conn2;
            conn2 = new SqlConnection(MyConn);
            conn2.Open();

            // Only resources with status 0 are listed, in id order. Each one becomes one table row
            // in Label1.
            SqlCommand sqlCommand2 = new SqlCommand("SELECT * from Resources where status=0 order by id");
            sqlCommand2.Connection = conn2;

            // rdr2 stays open on conn2 for the whole loop. For that reason, each author and
            // modifier lookup inside the loop opens its own connection instead of reusing conn2.
            SqlDataReader rdr2 = sqlCommand2.ExecuteReader();

            while (rdr2.Read())
            {

                string id = rdr2["id"].ToString();

                // The attachments column holds one file name, or several names separated by
                // commas.
                string attachments = rdr2["attachments"].ToString();

                string attachments2 = "";
             
                //CONDITION FOR CHECKING MULTIPLE ATTACHMENTS
                if (attachments.Contains(','))
                {
                    //MULTIPLE ATTACHMENTS
                    var sAttachments = attachments.Split(',');
                    foreach (var attachment in sAttachments)
                    {
                            // The extension is the text after the last dot. For example,
                            // "plan.v2.docx" splits into plan, v2 and docx, and Last gives "docx".
                            // A name with no dot yields the whole name, which matches no case, so
                            // no entry is drawn for it.
                            var array = attachment.Split('.');

                            var firstpart = string.Join(".", array.Take(array.Length - 1));

                            var secondpart = array.Last();

                        //display ellipsis if attachment name is greater than 20 characters
                        
                            string attachmentshort = "";

                            // Long names are cut for display. A 25-character name keeps its first
                            // 17 characters plus "...", which makes 20 characters. A name of
                            // exactly 20 characters is shown in full.
                            if (attachment.Length > 20)
                            {
                                attachmentshort = attachment.Substring(0, 17);

                                attachmentshort = attachmentshort + "...";
                            }
                            else
                            {
                                attachmentshort = attachment;
                            }

                            // Encoding happens after truncation, so the cut can never split an
                            // encoded entity such as &amp;.
                            attachmentshort = HttpUtility.HtmlEncode(attachmentshort);

                            // The full, untruncated name is attribute-encoded because it goes into
                            // the href and title attributes and the delete link's query string.
                            var file = HttpUtility.HtmlAttributeEncode(attachment);
                        

                        // The extension must match one of six lower-case values exactly. "PDF",
                        // other types, and empty entries from a doubled or trailing comma add
                        // nothing.
                        if (secondpart == "docx")
                        {
                            // Each entry has an icon link and a text link to ../resources/ plus
                            // the file name. The div is left open so the optional delete link can
                            // be added inside it.
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + file + "'><img src='../images/word.png' style='width: 20px; height: 20px;' title='" + file + "' /></a>&nbsp;<a href='../resources/" + file + "'>" + attachmentshort + "</a>";
                                
                            // The delete link passes the resource id and the encoded file name to
                            // delimage2.aspx. The confirm dialog returns false when cancelled,
                            // which stops the navigation.
                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + file + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"'+ ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                        // The div closes after the optional delete link, whatever the role.
                        attachments2 = attachments2 + "</div>";

                        }
                        else if (secondpart == "pdf")
                        {
                            // This case uses the same layout as the docx case, with the adobe.png
                            // icon instead of the word icon.
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + file +"'><img src='../images/adobe.png' style='width: 20px; height: 20px;' title='" + file + "' /></a>&nbsp;<a href='../resources/" + file + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + file + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";
                        }
                        else if (secondpart == "xlsx")
                        {
                            // Same layout as the other cases, with the excel.png icon.
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + file + "'><img src='../images/excel.png' style='width: 20px; height: 20px;' title='" + file + "' /></a>&nbsp;<a href='../resources/" + file + "'>" + attachmentshort + "</a>";

                                if (userrole == "1")
                                {
                                    //Remove Image
                                    attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + file + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                                }

                                attachments2 = attachments2 + "</div>";
                        }
                        else if (secondpart == "pptx")
                        {
                            // Same layout as the other cases, with the powerpoint.png icon.
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + file + "'><img src='../images/powerpoint.png' style='width: 20px; height: 20px;' title='" + file + "' /></a>&nbsp;<a href='../resources/" + file + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + file + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";

                        }
                        else if (secondpart == "zip")
                        {
                            // Same layout as the other cases, with the zip.png icon.
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + file + "'><img src='../images/zip.png' style='width: 20px; height: 20px;' title='" + file + "' /></a>&nbsp;<a href='../resources/" + file + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + file + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";

                        }
                        else if (secondpart == "txt")
                        {
                            // Same layout as the other cases, with the text.png icon.
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + file + "'><img src='../images/text.png' style='width: 20px; height: 20px;' title='" + file + "' /></a>&nbsp;<a href='../resources/" + file + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + file + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";
                        }
                    }
                }
                else
                {
                    //SINGLE ATTACHMENT

                    if (attachments != "")
                    {
                        // This branch handles a single non-empty name. It applies the same
                        // extension, truncation and encoding rules as the list branch, but works
                        // on the whole column value.
                        var array = attachments.Split('.');

                        var firstpart = string.Join(".", array.Take(array.Length - 1));

                        var secondpart = array.Last();

                        //display ellipsis if attachment name is greater than 20 characters

                        string attachmentshort = "";

                        // The same 17-plus-"..." display rule as the list branch applies here.
                        if (attachments.Length > 20)
                        {
                            attachmentshort = attachments.Substring(0, 17);

                            attachmentshort = attachmentshort + "...";
                        }
                        else
                        {
                            attachmentshort = attachments;
                        }

                        attachmentshort = HttpUtility.HtmlEncode(attachmentshort);

                        // From here on, attachments holds the attribute-encoded name. The href,
                        // title and delete query string all use this encoded form, while the
                        // extension was taken earlier from the raw name.
                        attachments = HttpUtility.HtmlAttributeEncode(attachments);

                        if (attachments.Length > 20)
                        {
                            attachments.Substring(0, 20);
                        
                        }

                        // The six extension cases below repeat the list branch's markup, with the
                        // encoded whole value in place of a single entry.
                        if (secondpart == "docx")
                        {
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + attachments + "'><img src='../images/word.png' style='width: 20px; height: 20px;' title='" + attachments + "' /></a>&nbsp;<a href='../resources/" + attachments + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + attachments + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";

                        }
                        else if (secondpart == "pdf")
                        {
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + attachments + "'><img src='../images/adobe.png' style='width: 20px; height: 20px;' title='" + attachments + "' /></a>&nbsp;<a href='../resources/" + attachments + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + attachments + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";
                        }
                        else if (secondpart == "xlsx")
                        {
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + attachments + "'><img src='../images/excel.png' style='width: 20px; height: 20px;' title='" + attachments + "' /></a>&nbsp;<a href='../resources/" + attachments + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + attachments + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";
                        }
                        else if (secondpart == "pptx")
                        {
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + attachments + "'><img src='../images/powerpoint.png' style='width: 20px; height: 20px;' title='" + attachments + "' /></a>&nbsp;<a href='../resources/" + attachments + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + attachments + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";

                        }
                        else if (secondpart == "zip")
                        {
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + attachments + "'><img src='../images/zip.png' style='width: 20px; height: 20px;' title='" + attachments + "' /></a>&nbsp;<a href='../resources/" + attachments + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + attachments + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";

                        }
                        else if (secondpart == "txt")
                        {
                            attachments2 = attachments2 + "<div style='border: 1px solid; padding: 5px;'><a href='../resources/" + attachments + "'><img src='../images/text.png' style='width: 20px; height: 20px;' title='" + attachments + "' /></a>&nbsp;<a href='../resources/" + attachments + "'>" + attachmentshort + "</a>";

                            if (userrole == "1")
                            {
                                //Remove Image
                                attachments2 = attachments2 + "<a href='../smartsheet/delimage2.aspx?id=" + id + "&filename=" + attachments + "' onclick='return confirm(" + '"' + "Are you sure that you want to delete this file?" + '"' + ")'><img src='../images/trash.png' title='Delete' style='width: 20px; height: 20px; float: right; cursor: pointer;' /></a>";

                            }

                            attachments2 = attachments2 + "</div>";
                        }

                    }

                }

                // The title goes into cell text, so plain HTML encoding is enough.
                string title = HttpUtility.HtmlEncode(rdr2["title"].ToString());

                string projectdate = rdr2["CAO_Date"].ToString();

                // The CAO_Date text is parsed with the current culture. A NULL column becomes an
                // empty string here, and Parse throws a FormatException, which ends the page load.
                DateTime projectdate2 = DateTime.Parse(projectdate);

                // In a custom format, "/" is replaced by the current culture's date separator, so
                // the output separator follows the server culture.
                projectdate = projectdate2.ToString("MM/dd/yyyy");

                // Author_POC holds member ids separated by commas. Each id is looked up separately
                // below.
                string authorpoc = rdr2["Author_POC"].ToString();

                string authorstable = "";

                string[] authors = authorpoc.Split(new char[] { ',' });
                // Each entry runs its own query. An id with no matching member adds nothing, a
                // repeated id adds a repeated card, and an empty column still runs one query with
                // an empty value.
                foreach (string s in authors)
                {
                    SqlConnection conn6;
                    conn6 = new SqlConnection(MyConn);
                    // A new connection is needed because conn2 is still busy with the open rdr2
                    // reader.
                    conn6.Open();

                    SqlCommand sqlCommand6 = new SqlCommand("SELECT * from MEMBERS where id=@id");
                    sqlCommand6.Parameters.AddWithValue("@id", s);
                    sqlCommand6.Connection = conn6;

                    SqlDataReader rdr6 = sqlCommand6.ExecuteReader();

                    while (rdr6.Read())
                    {
                        string firstname = HttpUtility.HtmlEncode(rdr6["firstname"].ToString());
                        string lastname = HttpUtility.HtmlEncode(rdr6["lastname"].ToString());
                        string username = HttpUtility.HtmlEncode(rdr6["username"].ToString());
                        string profilephoto = HttpUtility.HtmlAttributeEncode(rdr6["profilephoto"].ToString());

                        // As with the member cards, an empty photo name falls back to the
                        // blank-profile image. Author cards also show the username in parentheses.
                        if (profilephoto == "")
                        {
                            authorstable = authorstable + "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "&nbsp;(" + username + ")</span></div>";

                        }
                        else
                        {
                            authorstable = authorstable + "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + profilephoto + "' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "&nbsp;(" + username + ")</span></div>";
                        }


                    }

                    // Disposing the connection inside the loop closes each lookup before the next
                    // author id is queried.
                    conn6.Dispose();
                }


                // The comments text is encoded because it is placed directly inside a table cell.
                string comments = HttpUtility.HtmlEncode(rdr2["Comments"].ToString());

                // Modified_By holds a member id. If the lookup below finds that member, the id is
                // replaced by a profile card.
                string modifiedby = rdr2["Modified_By"].ToString();

                SqlConnection conn6b;
                conn6b = new SqlConnection(MyConn);
                conn6b.Open();

                SqlCommand sqlCommand6b = new SqlCommand("SELECT * from MEMBERS where id=@id");
                sqlCommand6b.Parameters.AddWithValue("@id", modifiedby);
                // The encoding is done after the parameter is added, so the query still receives
                // the raw id. If no member matches, the encoded id text itself is shown in the
                // cell.
                modifiedby = HttpUtility.HtmlEncode(modifiedby);
                sqlCommand6b.Connection = conn6b;

                SqlDataReader rdr6b = sqlCommand6b.ExecuteReader();

                // A matching row overwrites modifiedby with the card. If several rows match, only
                // the last one remains.
                while (rdr6b.Read())
                {
                    string firstname = HttpUtility.HtmlEncode(rdr6b["firstname"].ToString());
                    string lastname = HttpUtility.HtmlEncode(rdr6b["lastname"].ToString());
                    string username = HttpUtility.HtmlEncode(rdr6b["username"].ToString());
                    string profilephoto = HttpUtility.HtmlAttributeEncode(rdr6b["profilephoto"].ToString());

                    if (profilephoto == "")
                    {
                        modifiedby = "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "&nbsp;(" + username + ")</span></div>";

                    }
                    else
                    {
                        modifiedby = "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + profilephoto + "' /><span id='profilespan'>&nbsp;" + firstname + "&nbsp;" + lastname + "&nbsp;(" + username + ")</span></div>";
                    }

                }

                conn6b.Dispose();


                // Modified_Date is shown as its stored string form, not reformatted the way
                // CAO_Date is.
                string modifieddate = HttpUtility.HtmlEncode(rdr2["Modified_Date"].ToString());

                // Each row has eight cells. The last cell is hidden and holds the raw resource id.
                projectrows = projectrows + "<tr><td>" + attachments2 + "</td><td>" + title + "</td><td>" + projectdate + "</td><td>" + authorstable + "</td><td>" + comments + "</td><td>" + modifiedby + "</td><td>" + modifieddate + "</td><td style='display: none'>" + id + "</td></tr>";

            }

            // conn2 is disposed only after every resource row, along with its nested lookups, has
            // been processed.
            conn2.Dispose();

            // The assembled rows are written to Label1 as raw HTML table rows.
            Label1.Text = projectrows;

            string memberslist = "";

            SqlConnection connB;
            connB = new SqlConnection(MyConn);

            connB.Open();

            // Unlike the first member query, this one filters on the smartsheet flag in SQL. It
            // sorts by last name, then first name.
            SqlCommand sqlCommandB = new SqlCommand("SELECT * from MEMBERS where smartsheet=1 order by lastname, firstname");
            sqlCommandB.Connection = connB;

            SqlDataReader rdrB = sqlCommandB.ExecuteReader();

            while (rdrB.Read())
            {

                // The id is attribute-encoded because it is placed inside the option's value
                // attribute.
                string id = HttpUtility.HtmlAttributeEncode(rdrB["id"].ToString());

                string firstname = HttpUtility.HtmlEncode(rdrB["firstname"].ToString());
                string lastname = HttpUtility.HtmlEncode(rdrB["lastname"].ToString());
                string username = HttpUtility.HtmlEncode(rdrB["username"].ToString());
                string smartsheetenable = rdrB["smartsheet"].ToString();

                // Each option submits the member id as its value and displays "first last
                // (username)".
                memberslist = memberslist + "<option value='" + id + "'>" + firstname + " " + lastname + " (" + username + ")</option>";

            }

            connB.Dispose();

            // Label2 receives only option elements, so the page markup must supply the enclosing
            // select.
            Label2.Text = memberslist;

            }
        }

}
}
