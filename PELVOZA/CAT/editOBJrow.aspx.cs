/*
 * Saves a posted edit to one objective's RPL and description, then returns to the objectives page
 * for the same lesson.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Collections.Specialized;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class editOBJrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection frmrequest = Request.Form;
            string editid = frmrequest["editid"];
            string editRPL = frmrequest["EditRPL"];

            string editDesc = frmrequest["EditDesc"];
            string editlessid = frmrequest["editlessid"];

            //if nothing then set as unknown

            if(editRPL == "")
            {
                // Only an empty string is replaced. A field missing from the form is null and
                // passes through unchanged.
                editRPL = "5";
            }
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connetionString);
            SqlCommand cmdcrdnml = new SqlCommand("UPDATE OBJECTIVES SET RPL=@rpl,OBJDESC=@desc where id=@id", cnn);
            // The row is chosen by editid. The RPL and description are bound as parameters.
            cmdcrdnml.Parameters.AddWithValue("@rpl", editRPL);
            cmdcrdnml.Parameters.AddWithValue("@desc", editDesc);
            cmdcrdnml.Parameters.AddWithValue("@id", editid);
            cnn.Open();
            int result = cmdcrdnml.ExecuteNonQuery();
            cnn.Dispose();
            Response.Write("<script>alert('Objective Updated')</script>");
            // editlessid is URL-encoded and then JavaScript-string-encoded, because it sits inside
            // a quoted script literal. It brings the user back to EditObjectives for the same
            // lesson.
            Response.Write("<script>window.location.href='../CAT/EditObjectives.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(editlessid)) + "'</script>");

        }
    }

}
