/*
 * Removes one attachment from a project progress row. The named file is deleted from the
 * attachments folder, and then the row's comma-separated Attachments list is rewritten without
 * that name. The file path must pass IsInsideFolder, or the method returns before any delete or
 * database change. The row is read by id, and each matching row is updated over a second
 * connection. The link value picks the page the browser goes to afterwards.
 */
using System;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.smartsheet
{
    public class delimage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The value 'project' sends the user to the row's project page. Any other value
            // becomes the id in the workspace profile link.
            string link = Request.QueryString["link"];
            string id = Request.QueryString["id"];
            string filename = Request.QueryString["filename"];

            string path = Server.MapPath("../attachments/");
            // The filename is appended as given, so it may hold subfolders or '..' segments.
            // IsInsideFolder resolves these before File.Delete runs.
            string file = path + filename;
            if (!IsInsideFolder(path, file))
            {
                return;
            }
            File.Delete(file);

            string SYNOLOR_WEB_CONNECTION_STRING1 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection1 = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING1);
            connection1.Open();
            SqlCommand mycommand1 = new SqlCommand("SELECT * from Smartsheet_Project_Progress where id=@id");
            mycommand1.Parameters.AddWithValue("@id", id);
            mycommand1.Connection = connection1;
            SqlDataReader myreader1 = mycommand1.ExecuteReader();
            while (myreader1.Read())
            {
                string Attachments = myreader1["Attachments"].ToString();
                string projectid = myreader1["ProjectID"].ToString();
                // A list containing a comma is edited. A list without one is taken to be only this
                // file and is cleared in the else branch.
                if (Attachments.Contains(','))
                {
                    // Appending a comma lets every entry, the last included, match the 'name,'
                    // pattern. Example: 'a.pdf,b.pdf' with filename b.pdf becomes 'a.pdf,b.pdf,',
                    // then 'a.pdf,' after Replace, then 'a.pdf' after the trim.
                    Attachments = Attachments + ",";
                    string Attachments2 = Attachments.Replace(filename + ",", "");
                    string Attachments3 = Attachments2.Substring(Attachments2.Length - 1);
                    if (Attachments3 == ",")
                    {
                        Attachments2 = Attachments2.TrimEnd(',');
                    }
                    // A separate connection is used because connection1 is still held by the open
                    // reader.
                    string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                    SqlConnection connection = new SqlConnection(connectionString);
                    SqlCommand command = new SqlCommand("UPDATE SMARTSHEET_PROJECT_PROGRESS SET Attachments=@attachments where id=@id", connection);
                    command.Parameters.AddWithValue("@attachments", Attachments2);
                    command.Parameters.AddWithValue("@id", id);
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Dispose();
                    Response.Write("<script>alert('File Deleted')</script>");
                    if (link == "project")
                    {
                        // projectid is read from the row itself, so the redirect returns to the
                        // project that owns this progress row.
                        Response.Write("<script>window.location.href='../smartsheet/Project_Progress.aspx?id=" + projectid + "'</script>");
                        Response.Write("<script>window.location.reload();</script>");
                    }
                    else
                    {
                        Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + System.Web.HttpUtility.JavaScriptStringEncode(link) + "'</script>");
                        Response.Write("<script>window.location.reload();</script>");
                    }

                }
                else
                {
                    string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                    SqlConnection connection = new SqlConnection(connectionString);
                    // Clears the whole list, whatever single name it held.
                    SqlCommand command = new SqlCommand("UPDATE SMARTSHEET_PROJECT_PROGRESS SET Attachments='' where id=@id", connection);
                    command.Parameters.AddWithValue("@id", id);
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Dispose();
                    Response.Write("<script>alert('File Deleted')</script>");
                    if (link == "project")
                    {
                        Response.Write("<script>window.location.href='../smartsheet/Project_Progress.aspx?id=" + projectid + "'</script>");
                        Response.Write("<script>window.location.reload();</script>");
                    }
                    else
                    {
                        Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + System.Web.HttpUtility.JavaScriptStringEncode(link) + "'</script>");
                        Response.Write("<script>window.location.reload();</script>");
                    }
                }
            }
            // Disposing connection1 also ends the reader. If no row matched the id, the file is
            // already gone, nothing is updated and no script is written.
            connection1.Dispose();
        }

        /// <summary>
        /// Resolves both paths to absolute form and checks, ignoring case, that the file lies under
        /// the folder. The separator is added to root so that a sibling such as 'attachments2' does
        /// not count as inside 'attachments'.
        /// </summary>
        private static bool IsInsideFolder(string folder, string file)
        {
            string root = Path.GetFullPath(folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(file).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
