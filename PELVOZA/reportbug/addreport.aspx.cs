/*
 * Takes a bug report posted from the report form and optionally stores one attached screenshot
 * under its own file name in the screenshots folder. It then inserts a row into BUGREPORT for the
 * session's user with status 0. Each outcome answers with script: an alert for an error or for
 * success, then in most cases a redirect back to ReportBug.aspx, which lists the rows this page
 * writes.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PELVOZA.reportbug
{
    public class addreport : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a UserID there is no one to file the report under, so the request is sent
            // straight back to the list page.
            if (Session["UserID"] == null)
            {
                Response.Write("<script>window.location.href='../reportbug/ReportBug.aspx'</script>");
                return;
            }
            string userid = Session["UserID"].ToString();   //Writing that session value into a variable

            NameValueCollection nameValCol = (Request.Form);
            string subject = nameValCol["subject"];
            string body = nameValCol["body"];

            string PIC = "";
            string constring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // PIC stays empty when no file part is posted or the part has zero length, and that
            // empty string is what gets stored as the attachment.
            if (Request.Files["screenshot"] != null)
            {
                //capture the picture
                HttpPostedFile MyFile = Request.Files["screenshot"];

                string savepath = Server.MapPath("~/screenshots/");

                try
                {

                    //if there is a photo
                    if (MyFile.ContentLength > 0)
                    {
                        // GetFileName drops any directory part a browser sends, so only the bare
                        // name is used, both for the duplicate check and for the saved path.
                        PIC = Path.GetFileName(MyFile.FileName);
                        if(PIC != "")
                        {
                            SqlConnection conit3 = new SqlConnection(constring);
                            conit3.Open();
                            SqlCommand cmdit3 = new SqlCommand("SELECT * from BUGREPORT where attachment=@attachment");
                            cmdit3.Parameters.AddWithValue("@attachment", PIC);
                            cmdit3.Connection = conit3;
                            SqlDataReader myReaderit3 = cmdit3.ExecuteReader();

                            // Files keep their uploaded names in one shared folder. So a name
                            // already recorded on any report is refused rather than overwriting
                            // the earlier screenshot, and the user must rename the file and
                            // resend. This check runs before the extension check and before
                            // anything is saved.
                            if (myReaderit3.HasRows)
                            {
                                Response.Write("<script>alert('Error: A file with that name is already in use. Please rename the file and then re-send bug report with the new file name.')</script>");

                                Response.Write("<script>window.location.href='../reportbug/ReportBug.aspx'</script>");
                                return;
                            }
                            conit3.Dispose();
                        }
                        int x = MyFile.ContentLength; //determines the file size
                        Byte[] mybytes = new Byte[x];
                        MyFile.InputStream.Read(mybytes, 0, x);
                        // The extension is lowercased before the allow-list check, so "shot.PNG"
                        // passes as ".png". A name with no extension yields an empty string and is
                        // refused.
                        string ext = Path.GetExtension(PIC).ToLowerInvariant();
                        if (!new[] { ".png", ".jpg", ".jpeg", ".jfif", ".gif", ".bmp", ".tif", ".tiff", ".webp" }.Contains(ext))
                        {
                            Response.Write("<script>alert('Error: Only image files can be attached.')</script>");
                            Response.Write("<script>window.location.href='../reportbug/ReportBug.aspx'</script>");
                            return;
                        }
                        MyFile.SaveAs(savepath + PIC);
                    }
                }
                catch (Exception err)
                {
                    // Any exception in the upload steps ends the request here, so no row is
                    // inserted. The exception text is JavaScript-encoded so it survives inside the
                    // single-quoted alert string.
                    Response.Write("<script>alert('Error: " + HttpUtility.JavaScriptStringEncode(err.ToString()) + "')</script>");
                    return;
                }

            }

            //Inserting into the table
            SqlConnection conit = new SqlConnection(constring);
            // Status is fixed at 0, which ReportBug shows as In Progress. The response and
            // completion date columns are not set here.
            SqlCommand cmdit = new SqlCommand("INSERT INTO BUGREPORT (userid,subject,body,attachment,sentdate,status) VALUES (@userid,@subject,@body,@attachment,@sentdate,0)", conit);
            cmdit.Parameters.AddWithValue("@userid", userid);
            // A form field that was not posted comes back null and is stored as SQL NULL instead
            // of leaving the parameter without a value.
            cmdit.Parameters.AddWithValue("@subject", (object)subject ?? DBNull.Value);
            cmdit.Parameters.AddWithValue("@body", (object)body ?? DBNull.Value);
            cmdit.Parameters.AddWithValue("@attachment", PIC);
            // The sent date is stored as text: the server's local time, formatted in the server's
            // culture.
            cmdit.Parameters.AddWithValue("@sentdate", DateTime.Now.ToString());
            conit.Open();
            cmdit.ExecuteNonQuery();

            conit.Dispose();

            Response.Write("<script>alert('Bug Report Sent!')</script>");

            Response.Write("<script>window.location.href='../reportbug/ReportBug.aspx'</script>");
        }
    }
}
