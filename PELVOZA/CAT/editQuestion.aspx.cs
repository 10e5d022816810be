/*
 * Handles a posted question edit. It updates the QUESTION row named by editrowid with the new
 * description and, when given, a new number. It then writes a script that alerts the user and
 * returns the browser to the Lesson page for the posted lesson and objective.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using System.Web.Security;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Specialized;
using System.Web.UI.WebControls.WebParts;
using System.Security;
using System.Security.Permissions;

namespace PELVOZA.CAT
{
    public partial class editQuestion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection forminfo = Request.Form;

            string editrowid = forminfo["editrowid"];
            string editquestionnum = forminfo["EditQNumber"];
            string editdescription = forminfo["EditDesc"];
            string editobjid = forminfo["editobjid"];
            string editlessid = forminfo["editlessid"];

            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(cs);
            // An empty number field leaves QUESTIONNUM untouched. A missing field is null, not "",
            // so it takes the second branch.
            if (editquestionnum == "")
            {
                SqlCommand com = new SqlCommand("UPDATE QUESTION SET QUESTIONDESC=@desc where id=@id", con);
                com.Parameters.AddWithValue("@desc", editdescription);
                com.Parameters.AddWithValue("@id", editrowid);
                con.Open();
                com.ExecuteNonQuery();
                con.Dispose();
            }
            else
            {
                SqlCommand com = new SqlCommand("UPDATE QUESTION SET QUESTIONNUM=@num,QUESTIONDESC=@desc where id=@id", con);
                com.Parameters.AddWithValue("@num", editquestionnum);
                com.Parameters.AddWithValue("@desc", editdescription);
                com.Parameters.AddWithValue("@id", editrowid);
                con.Open();
                com.ExecuteNonQuery();
                con.Dispose();
            }

            Response.Write("<script>alert('Question Updated')</script>");
            // Each id is URL-encoded for the query string and then JavaScript-string-encoded so it
            // cannot end the quoted location string early.
            Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(editlessid)) + "&objid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(editobjid)) + "&questionid=1&tabid=2'</script>");
        }
    }
}
