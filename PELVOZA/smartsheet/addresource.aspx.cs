/*
 * Creates a RESOURCES row from a posted form with file uploads. A first pass over the posted files
 * stops the request if any has a server-script extension or a name already present in the
 * resources folder, so nothing is saved unless every file passes. A second pass saves the files
 * and gathers their names into a comma list. That list, the text fields, the session user id and
 * the current time are then inserted with Status 0, and the browser goes to the Smartsheet page.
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
    public partial class addresource : System.Web.UI.Page
    {
        /// <summary>
        /// Session["UserID"] is read first with ToString, so a request without that session value
        /// throws before any file is examined.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Variables
            string UserID = Session["UserID"].ToString();

            //Form data
            System.Collections.Specialized.NameValueCollection forms = Request.Form;
            string m1 = forms["members"];            
            string t1 = forms["resourcetitle"];
            string c1 = forms["CAODate"];
            string cm1 = forms["comments"];

            //Get filepath of attached files
            string attname = "";
            int fileSize = 0;
            // MapPath resolves the folder relative to this page; saved files are written to this
            // path plus the bare file name.
            string filepath = Server.MapPath("../resources/");
            //File back-end
            for (int i = 0; i < Request.Files.Count; i++)
            {
                // This loop only validates. Because it returns on the first bad file, a batch with
                // one rejected file leaves every file in the batch unsaved.
                System.Web.HttpPostedFile hpf = Request.Files[i];
                // GetFileName drops any client-side directory part, so both checks and the later
                // save use the bare name.
                string filename = Path.GetFileName(hpf.FileName);
                if (IsServerExecutable(filename))
                {
                    Response.Write("<script>alert('Error: This file type cannot be uploaded as a resource.')</script>");
                    Response.Write("<script>window.location.href='../smartsheet/Smartsheet.aspx'</script>");
                    return;
                }
                // The folder listing is read again for every posted file.
                string[] filePaths = Directory.GetFiles(filepath);
                foreach (string filePath in filePaths)
                {
                    string finalname = Path.GetFileName(filePath);

                    // The compare ignores case, so an upload named Report.PDF clashes with an
                    // existing report.pdf.
                    if (string.Equals(filename, finalname, StringComparison.OrdinalIgnoreCase))
                    {
                        Response.Write("<script>alert('Error: A file with the name " + HttpUtility.JavaScriptStringEncode(filename) + " is already in use. Please rename the file and then re-upload with the new file name.')</script>");
                        Response.Write("<script>window.location.href='../smartsheet/Smartsheet.aspx'</script>");
                        return;
                    }
                }                
            }
            //If files are good to go, upload and save
            for (int i = 0; i < Request.Files.Count; i++)
            {
                // This is the save pass, reached only after every file passed validation.
                System.Web.HttpPostedFile hpf = Request.Files[i];
                try
                {
                    // Empty file inputs arrive with an empty FileName and are skipped, so they add
                    // nothing to the name list.
                    if ((hpf != null) && (hpf.FileName != ""))
                    {
                        string fn = Path.GetFileName(hpf.FileName);
                        // Each name is prepended with a trailing comma. For uploads a.pdf then
                        // b.docx the list grows from "" to "a.pdf," to "b.docx,a.pdf,".
                        attname = fn + "," + attname;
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
            // Removes the final comma, so the example above becomes "b.docx,a.pdf". With no files
            // the list stays empty.
            attname = attname.TrimEnd(',');

            string s = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(s);

            SqlCommand cmdins = new SqlCommand("INSERT INTO RESOURCES (attachments,title,CAO_Date,Author_POC,Comments,Modified_By,Modified_Date,Status) VALUES (@attachments,@title,@caodate,@author,@comments,@modifiedby,@modifieddate,0)", con);
            cmdins.Parameters.AddWithValue("@attachments", attname);
            // Missing form fields are stored as empty strings rather than null.
            cmdins.Parameters.AddWithValue("@title", t1 ?? "");
            cmdins.Parameters.AddWithValue("@caodate", c1 ?? "");
            cmdins.Parameters.AddWithValue("@author", m1 ?? "");
            cmdins.Parameters.AddWithValue("@comments", cm1 ?? "");
            cmdins.Parameters.AddWithValue("@modifiedby", UserID);
            // The date is stored as text in the server's current culture format.
            cmdins.Parameters.AddWithValue("@modifieddate", System.DateTime.Now.ToString());
            con.Open();
            cmdins.ExecuteNonQuery();

            con.Dispose();

            Response.Write("<script>alert('Resource Added')</script>");
            Response.Write("<script>window.location.href='../smartsheet/Smartsheet.aspx'</script>");
        }

        /// <summary>
        /// Trailing dots and spaces are trimmed before the extension is taken, so "x.aspx." and
        /// "x.aspx " both count as .aspx. The extension is lowercased, so ".ASPX" also matches. A
        /// name without an extension yields "" and passes.
        /// </summary>
        private static bool IsServerExecutable(string name)
        {
            string ext = Path.GetExtension(name.TrimEnd('.', ' ')).ToLowerInvariant();
            return new[] { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".axd", ".asax", ".master", ".svc", ".cshtml", ".vbhtml", ".config", ".asa", ".cer", ".soap", ".rem", ".shtml", ".shtm", ".stm", ".php" }.Contains(ext);
        }
    }
}
