/*
 * Shows and edits the signed-in member's profile. Page_Load reads the member row for the session's
 * UserID and fills three labels: the photo plus a hidden canvas, a summary of username, name and
 * email, and an edit form whose field names match what updateprofiledata reads. Save takes an
 * image posted as a data URL in the hfImageData hidden field, writes the decoded bytes to a new
 * randomly named .png under ~/profileimages, and stores that file name in the member's
 * PROFILEPHOTO column. On a postback Page_Load runs before Save, so the labels are built from the
 * row as it stood before the update.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.profile
{
    public partial class Profile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            // Only UserName is checked above; UserID must also be present, or ToString throws.
            String username = Session["UserName"].ToString();
            String userid = Session["UserID"].ToString();
            String textoutput = "";
            String outputmsg = "";
            String updatetbl = "";

            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT * from MEMBERS where id=@id");
            myCommand.Parameters.AddWithValue("@id", userid);
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                // profilephoto is not encoded because it is used as a file name. The text fields
                // are encoded once here and reused both in the summary and as input values.
                String profilephoto = myReader["profilephoto"].ToString();
                String firstname = HttpUtility.HtmlEncode(myReader["firstname"].ToString());
                String lastname = HttpUtility.HtmlEncode(myReader["lastname"].ToString());
                String email = HttpUtility.HtmlEncode(myReader["email"].ToString());

                outputmsg += "<div style='text-align: left; margin-left: 10px'>";
                outputmsg = outputmsg + "Username: " + HttpUtility.HtmlEncode(username) + "<br/>";
                outputmsg = outputmsg + "Name: " + firstname + "&nbsp;" + lastname + "<br/>Email: " + email;
                outputmsg += "<br/><br/></div>";

                // A stored photo is shown at its own size, while the placeholder is fixed at 400
                // by 400.
                if (profilephoto != "")
                {
                    textoutput = textoutput + "<img id='profilephotoid' style='margin: auto; border: 1px solid black;' src='../profileimages/" + profilephoto + "' />";
                }
                else
                {
                    textoutput += "<img id='profilephotoid' width='400' height='400' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' />";
                }
                // The canvas starts hidden with display:none and has the same 400 by 400 size as
                // the placeholder.
                textoutput += "<canvas id='testCanvas' width='400' height='400' style='border: 1px solid black; margin: auto; display: none;'>";
                textoutput += "Your browser does not support canvas.</canvas>";

                updatetbl += "<div style='border: 0; color: inherit; font: inherit;'>";
                updatetbl += "<div class='form__field'>";
                // The session username is encoded here because, unlike the database fields, it was
                // not encoded above. Each field's onkeypress handler rejects the space key
                // (charCode 32), and only the username has a 20-character limit.
                updatetbl = updatetbl + "<input type='text' name='username' id='username' placeholder='Username' value='" + HttpUtility.HtmlEncode(username) + "' maxlength='20' onkeypress='return event.charCode != 32' required='required'/>";
                updatetbl += "</div>";
                updatetbl += "<div class='form__field'>";
                updatetbl = updatetbl + "<input type='text' name='firstname' id='firstname' placeholder='First Name' value='" + firstname + "' onkeypress='return event.charCode != 32' required='required'/>";
                updatetbl += "</div>";
                updatetbl += "<div class='form__field'>";
                updatetbl = updatetbl + "<input type='text' name='lastname' id='lastname' placeholder='Last Name' value='" + lastname + "' onkeypress='return event.charCode != 32' required='required'/>";
                updatetbl += "</div>";
                updatetbl += "<div class='form__field'>";
                updatetbl = updatetbl + "<input type='text' name='email' id='email' placeholder='Email Address' value='" + email + "' onkeypress='return event.charCode != 32' required='required'/>";
                updatetbl += "</div>";
                updatetbl += "<div class='form__field'>";
                // The submit button posts the four fields named username, firstname, lastname and
                // email.
                updatetbl += "<input type='submit' value='Update' />";
                updatetbl += "</div>";
                updatetbl += "</div>";
            }
            myConnection.Dispose();

            // If no MEMBERS row has the session id, all three labels are set to empty strings.
            Label1.Text = textoutput;
            Label2.Text = outputmsg;
            Label3.Text = updatetbl;
        }

        protected void Save(object sender, EventArgs e)
        {
            String userid = Session["UserID"].ToString();
            // The field must hold a data URL such as data:image/png;base64,<data>; the piece after
            // the first comma is the base64 payload. A value without a comma makes the [1] index
            // throw IndexOutOfRangeException, and malformed base64 makes FromBase64String throw
            // FormatException.
            var imgdata = Request.Form[hfImageData.UniqueID].Split(',')[1];
            var bytes = Convert.FromBase64String(imgdata);
            // GetRandomFileName returns a name with its own extension part, and .png is appended
            // to it, so a name like ab12cd34.ef5 becomes ab12cd34.ef5.png on disk.
            var fileName = System.IO.Path.GetRandomFileName();
            var filepath = string.Format("~/profileimages/{0}.png", fileName);
            // Server.MapPath turns the app-relative path into a physical path under the site's
            // profileimages folder before the bytes are written.
            System.IO.File.WriteAllBytes(Server.MapPath(filepath), bytes);

            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("UPDATE MEMBERS SET PROFILEPHOTO=@photo WHERE ID=@id", myConnection2);
            // Only the file name is stored; Profile and Members add ../profileimages/ when they
            // build the img tag.
            myCommand2.Parameters.AddWithValue("@photo", fileName + ".png");
            myCommand2.Parameters.AddWithValue("@id", userid);
            myConnection2.Open();
            myCommand2.ExecuteNonQuery();
            myConnection2.Dispose();

            Response.Write("<script>alert('File Saved')</script>");
            // Reloading Profile.aspx runs Page_Load again, which now reads the new file name.
            Response.Write("<script>window.location.href='../profile/Profile.aspx'</script>");
        }
    }
}
