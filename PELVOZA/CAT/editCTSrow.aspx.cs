/*
 * Applies a posted edit to one CTS row. It replaces the row's CTSID, description and release date
 * with the form values, then returns the browser to the CTS listing page.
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
    public partial class editCTSrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection frmrequest = Request.Form;
            string editid = frmrequest["editid"];
            string editCTSID = frmrequest["EditCTSID"];

            string editDesc = frmrequest["EditDesc"];
            // The release date is sent as the posted string, with no parsing or checking here.
            string editdatecat = frmrequest["EditRelDate"];

            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connetionString);
            // The form fields EditCTSID, EditDesc and EditRelDate feed the columns CTSID,
            // CTSAIRFRAMEIku and CTSRELEASEDATE. The row is chosen by editid.
            SqlCommand cmdcrdnml = new SqlCommand("UPDATE CTS SET CTSID=@ctsid,CTSAIRFRAMEIku=@desc,CTSRELEASEDATE=@reldate where id=@id", cnn);
            cmdcrdnml.Parameters.AddWithValue("@ctsid", editCTSID);
            cmdcrdnml.Parameters.AddWithValue("@desc", editDesc);
            cmdcrdnml.Parameters.AddWithValue("@reldate", editdatecat);
            cmdcrdnml.Parameters.AddWithValue("@id", editid);
            cnn.Open();
            int result = cmdcrdnml.ExecuteNonQuery();
            cnn.Dispose();

            Response.Write("<script>alert('CTS Updated')</script>");
            Response.Write("<script>window.location.href='../CAT/EditCTS.aspx'</script>");

        }
    }

}
