/*
 * Updates one Resources row from a posted form and stores newly uploaded files in the resources
 * folder. The row's current Attachments value is read first. Every upload name is then checked: it
 * must stay inside the folder, must not have a blocked extension and must not match an existing
 * file. Files are saved only when every name passes. New names go in front of the old list, and
 * all fields plus modified-by and date are written in one UPDATE.
 */
using System;
using System.Web;
using System.IO;
using System.Data.SqlClient;
using System.Configuration;
using System.Linq;

namespace PELVOZA.smartsheet
{
    public class editresource : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Session["UserID"].ToString();

            var request = Request.Form;
            string rowid = request["editid"];
            string members = request["editmembers"];
            string title = request["editresourcetitle"];
            string cao = request["editCAODate"];
            string comments = request["editcomments"];

            var newfile = "";

            string SYNOLOR_WEB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING);
            connection.Open();
            SqlCommand mycommand = new SqlCommand("SELECT * from Resources where id=@id");
            mycommand.Parameters.AddWithValue("@id", rowid);
            mycommand.Connection = connection;
            SqlDataReader myreader = mycommand.ExecuteReader();
            // Each non-empty stored list gets a trailing comma so new names can be joined in
            // front. Example: a stored 'a.pdf' gives newfile 'a.pdf,'.
            while (myreader.Read())
            {
                string Attachments = myreader["Attachments"].ToString();
                if (Attachments != "")
                {
                    newfile = newfile + Attachments + ",";
                }
            }
            connection.Dispose();


            int filelength = 0;
            var path = Server.MapPath("../resources/");

            // All uploads are validated before any is saved, so one bad name rejects the whole
            // batch and leaves the disk and the row unchanged.
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFile file = Request.Files[i];
                var originalName = file.FileName;

                if (!IsInsideFolder(path, path + originalName) || IsServerExecutable(originalName))
                {
                    Response.Write("<script>alert('Error: Invalid file name. Please rename the file and then re-upload with the new file name.')</script>");
                    Response.Write("<script>window.location.href='../smartsheet/Smartsheet.aspx'</script>");
                    return;
                }

                string[] pathArray = Directory.GetFiles(path);
                foreach (var pathString in pathArray)
                {
                    var latestPath = Path.GetFileName(pathString);
                    // A name already in the folder, in any letter case, is rejected rather than
                    // overwritten.
                    if (string.Equals(originalName, latestPath, StringComparison.OrdinalIgnoreCase))
                    {
                        Response.Write("<script>alert('Error: A file with the name " + HttpUtility.JavaScriptStringEncode(originalName) + " is already in use. Please rename the file and then re-upload with the new file name.')</script>");
                        Response.Write("<script>window.location.href='../smartsheet/Smartsheet.aspx'</script>");
                        return;
                    }
                }
            }

            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFile file = Request.Files[i];
                try
                {
                    // File inputs left empty post a part with no name and are skipped.
                    if (file != null && file.FileName != "")
                    {
                        var originalName1 = file.FileName;
                        // Each new name is prepended. Example: existing 'a.pdf,' with uploads
                        // x.pdf then y.pdf gives 'y.pdf,x.pdf,a.pdf,'.
                        newfile = file.FileName + "," + newfile;
                        filelength += file.ContentLength;
                        var data = new byte[filelength];
                        file.InputStream.Read(data, 0, filelength);
                        file.SaveAs(path + originalName1);
                    }
                }
                catch(Exception ex)
                {
                    // A failure stops the loop; files saved earlier stay on disk and the row is
                    // not updated.
                    Response.Write("<script>alert('Error: " + ex + "')</script>");
                    return;
                }

            }

            // With no stored list and no uploads, newfile stays empty and the column is set to an
            // empty string.
            newfile = newfile.TrimEnd(',');


            SqlConnection connection2 = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING);
            SqlCommand mycommand2 = new SqlCommand("UPDATE RESOURCES SET attachments=@attachments,title=@title,CAO_Date=@cao,Author_POC=@members,Comments=@comments," +
                                                  "Modified_By=@modifiedby,Modified_Date=@modifieddate where id=@id", connection2);
            mycommand2.Parameters.AddWithValue("@attachments", newfile);
            mycommand2.Parameters.AddWithValue("@title", (object)title ?? DBNull.Value);
            mycommand2.Parameters.AddWithValue("@cao", (object)cao ?? DBNull.Value);
            mycommand2.Parameters.AddWithValue("@members", (object)members ?? DBNull.Value);
            mycommand2.Parameters.AddWithValue("@comments", (object)comments ?? DBNull.Value);
            mycommand2.Parameters.AddWithValue("@modifiedby", id);
            mycommand2.Parameters.AddWithValue("@modifieddate", DateTime.Now.ToString());
            mycommand2.Parameters.AddWithValue("@id", rowid);
            connection2.Open();
            mycommand2.ExecuteNonQuery();
            connection2.Dispose();


            Response.Write("<script>alert('Resource Updated')</script>");
            Response.Write("<script>window.location.href='../smartsheet/Smartsheet.aspx'</script>");

        }

        /// <summary>
        /// Trailing dots and spaces are trimmed before the extension is taken, so 'page.aspx.'
        /// still yields '.aspx' and is blocked. Matching ignores case.
        /// </summary>
        private static bool IsServerExecutable(string name)
        {
            string[] blocked = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".config", ".cshtml", ".vbhtml", ".svc", ".master", ".soap", ".rem", ".cer", ".shtml", ".shtm", ".stm", ".php", ".xamlx" };
            string ext = Path.GetExtension((name ?? "").TrimEnd('.', ' '));
            return blocked.Contains(ext, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Both paths are made absolute, and the root gets a trailing separator so a longer sibling
        /// folder name does not match.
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
