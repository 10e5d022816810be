/*
 * Adds uploaded files to the Attachments list of one SMARTSHEET_PROJECT_PROGRESS row. It reads the
 * row's current list, then rejects the whole request if any posted file has a server-script
 * extension or a name already present in the attachments folder. Otherwise it saves the files,
 * prepends their names to the list and writes the list back. The id query value, project or user,
 * decides whether the browser returns to the project page or to the session user's workspace
 * profile.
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
using System.IO;

namespace PELVOZA.smartsheet
{
    public partial class attachfiles : System.Web.UI.Page
    {
        /// <summary>
        /// Entries are lowercase because IsServerExecutable lowercases the extension before the
        /// lookup.
        /// </summary>
        private static readonly string[] serverExtensions = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".config", ".cshtml", ".vbhtml", ".svc", ".master", ".soap", ".rem", ".cer", ".asa", ".shtml", ".stm", ".shtm", ".php" };

        /// <summary>
        /// Trailing dots and spaces are trimmed first, so "x.config." is still caught; a name with
        /// no extension yields "" and passes.
        /// </summary>
        private static bool IsServerExecutable(string name)
        {
            string ext = Path.GetExtension(name.TrimEnd('.', ' ')).ToLowerInvariant();
            return serverExtensions.Contains(ext);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session user id makes ToString throw before any work is done.
            string UserID = Session["UserID"].ToString();
            string id = Request.QueryString["id"];

            //Form Variables
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            string updatetaskid = "";
            // updatetaskid is filled only in project mode; it feeds only the project-page
            // redirects, so in user mode it stays empty.
            if (id == "project") {
                updatetaskid = forms["attachprojectid"];
            }
            // attacheditid names the progress row that is both read here and updated at the end.
            string updatetaskid2 = forms["attacheditid"];

            //First, get a list of attachments (if any)
            string attlist = "";

            string connStr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(connStr);
            myConnection.Open();
            SqlCommand CountCMD = new SqlCommand("SELECT * from Smartsheet_Project_Progress where id=@id");
            CountCMD.Parameters.AddWithValue("@id", updatetaskid2);
            CountCMD.Connection = myConnection;
            SqlDataReader CountCMDr = CountCMD.ExecuteReader();
            // A stored list gets a trailing comma so that new names can be prepended and the last
            // comma trimmed once. If no row has this id, attlist stays empty.
            while (CountCMDr.Read())
            {
                string attname = CountCMDr["Attachments"].ToString();
                if (attname != "")
                {
                    // Existing "a.pdf" becomes "a.pdf,". An upload of b.txt then makes
                    // "b.txt,a.pdf,", which is trimmed to "b.txt,a.pdf".
                    attlist = attlist + attname + ",";
                }
            }
            myConnection.Dispose();

            //Get filepath of attached files
            int fileSize = 0;
            // This is the folder the archive page links to through ../attachments/.
            string filepath = Server.MapPath("../attachments/");
            //File back-end
            for (int i = 0; i < Request.Files.Count; i++)
            {
                // Every file is validated before any is saved, so one rejected file leaves the row
                // and the folder unchanged.
                System.Web.HttpPostedFile hpf = Request.Files[i];
                string filename = Path.GetFileName(hpf.FileName);
                if (IsServerExecutable(filename))
                {
                    Response.Write("<script>alert('Error: This file type cannot be attached.')</script>");
                    // When id is neither project nor user, only the alert is written and no
                    // redirect follows.
                    if (id == "project")
                    {
                        Response.Write("<script>window.location.href='../smartsheet/Project_Progress.aspx?id=" + HttpUtility.JavaScriptStringEncode(updatetaskid) + "'</script>");
                    }
                    if (id == "user")
                    {
                        Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + UserID + "'</script>");
                    }
                    return;
                }
                string[] filePaths = Directory.GetFiles(filepath);
                foreach (string filePath in filePaths)
                {
                    string finalname = Path.GetFileName(filePath);

                    // The check covers every file in the shared folder, not just this row's files,
                    // so a name must be unique across all attachments.
                    if (string.Equals(filename, finalname, StringComparison.OrdinalIgnoreCase))
                    {
                        //File name already exists, user needs to change the filename.
                        Response.Write("<script>alert('Error: A file with the name " + HttpUtility.JavaScriptStringEncode(filename) + " is already in use. Please rename the file and then re-upload with the new file name.')</script>");
                        if (id == "project")
                        {
                            Response.Write("<script>window.location.href='../smartsheet/Project_Progress.aspx?id=" + HttpUtility.JavaScriptStringEncode(updatetaskid) + "'</script>");
                        }
                        if (id == "user")
                        {
                            Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + UserID + "'</script>");
                        }
                        return;
                    }
                }
            }
            //If files are good to go, upload and save
            for (int i = 0; i < Request.Files.Count; i++)
            {
                System.Web.HttpPostedFile hpf = Request.Files[i];
                try
                {
                    // Empty file inputs have an empty FileName and are skipped.
                    if ((hpf != null) && (hpf.FileName != ""))
                    {
                        string fn = Path.GetFileName(hpf.FileName);
                        attlist = fn + "," + attlist;
                        fileSize = fileSize + hpf.ContentLength;
                        byte[] buf = new byte[fileSize];
                        hpf.InputStream.Read(buf, 0, fileSize);
                        hpf.SaveAs(filepath + fn);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write("<script>alert('Error: " + ex + "')</script>");
                    return;
                }
            }
            // With no new files the list trims back to the stored value, so the update rewrites
            // the same text.
            attlist = attlist.TrimEnd(',');

            SqlConnection myConnection2 = new SqlConnection(connStr);
            // The whole Attachments column is replaced with the merged list; no row changes if the
            // id matches nothing.
            SqlCommand CountCMD2 = new SqlCommand("UPDATE SMARTSHEET_PROJECT_PROGRESS SET Attachments=@attachments where id=@id", myConnection2);
            CountCMD2.Parameters.AddWithValue("@attachments", attlist);
            CountCMD2.Parameters.AddWithValue("@id", updatetaskid2);
            myConnection2.Open();
            CountCMD2.ExecuteNonQuery();
            myConnection2.Dispose();

            Response.Write("<script>alert('File(s) Saved')</script>");
            // The success redirect follows the same project or user rule as the error paths.
            if (id == "project")
            {
                Response.Write("<script>window.location.href='../smartsheet/Project_Progress.aspx?id=" + HttpUtility.JavaScriptStringEncode(updatetaskid) + "'</script>");
            }
            if (id == "user")
            {
                Response.Write("<script>window.location.href='../smartsheet/WorkSpacesProfiles.aspx?id=" + UserID + "'</script>");
            }
        }
    }
}
