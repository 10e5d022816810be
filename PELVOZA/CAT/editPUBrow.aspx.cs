/*
 * Saves a posted edit of one publication's number, name, date and revision, then alerts and
 * redirects to the publications page.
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
    public partial class editPUBrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection frmrequest = Request.Form;
            string editid = frmrequest["editid"];
            string editPUBNUMBER = frmrequest["EditPUBNUMBER"];
            string editPUBNAME = frmrequest["EditPUBNAME"];

            string editPUBDATE = frmrequest["EditPUBDATE"];
            string editPUBREV = frmrequest["EditPUBREV"];
            if (editPUBREV == "")
            {
                // An empty revision is stored as "1". A field missing from the form is null and
                // skips this replacement.
                editPUBREV = "1";
            }
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connetionString);
            // All four values and the row id are bound as parameters. The date goes through as the
            // posted string, with no parsing here.
            SqlCommand cmdcrdnml = new SqlCommand("UPDATE PUBS SET PUBNUMBER=@pubnumber,PUBNAME=@pubname,PUBDATE=@pubdate,PUBREV=@pubrev where id=@id", cnn);
            cmdcrdnml.Parameters.AddWithValue("@pubnumber", editPUBNUMBER);
            cmdcrdnml.Parameters.AddWithValue("@pubname", editPUBNAME);
            cmdcrdnml.Parameters.AddWithValue("@pubdate", editPUBDATE);
            cmdcrdnml.Parameters.AddWithValue("@pubrev", editPUBREV);
            cmdcrdnml.Parameters.AddWithValue("@id", editid);
            cnn.Open();
            int result = cmdcrdnml.ExecuteNonQuery();
            cnn.Dispose();
            Response.Write("<script>alert('Publication Updated')</script>");
            Response.Write("<script>window.location.href='../CAT/Publications.aspx'</script>");
        }
    }

}
