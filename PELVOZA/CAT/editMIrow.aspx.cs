/*
 * Updates the MIID and MIDESC of one MI row from a posted form, then returns to the CTS page for
 * that item's parent. It reads the row's CTSIDfk before the update so the redirect can target the
 * right CTS.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Collections.Specialized;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class editMIrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection frmrequest = Request.Form;
            string editid = frmrequest["editid"];
            string editCATseries = frmrequest["EditMIID"];

            string editDesc = frmrequest["EditDesc"];


            string filterby = "";
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn3 = new SqlConnection(connetionString);
            cnn3.Open();
            SqlCommand cmdcrdnml3 = new SqlCommand("SELECT * from MI where id=@id");
            cmdcrdnml3.Parameters.AddWithValue("@id", editid);
            cmdcrdnml3.Connection = cnn3;
            SqlDataReader readercrdnml3 = cmdcrdnml3.ExecuteReader();

            // If no MI row has that id, filterby stays empty and the redirect carries an empty id.
            while (readercrdnml3.Read())
            {
                filterby = readercrdnml3["CTSIDfk"].ToString();
            }
            cnn3.Dispose();
            SqlConnection cnn = new SqlConnection(connetionString);
            // The form field EditMIID supplies MIID, and EditDesc supplies MIDESC.
            SqlCommand cmdcrdnml = new SqlCommand("UPDATE MI SET MIID=@miid,MIDESC=@desc where id=@id", cnn);
            cmdcrdnml.Parameters.AddWithValue("@miid", editCATseries);
            cmdcrdnml.Parameters.AddWithValue("@desc", editDesc);
            cmdcrdnml.Parameters.AddWithValue("@id", editid);
            cnn.Open();
            int result = cmdcrdnml.ExecuteNonQuery();
            cnn.Dispose();
            Response.Write("<script>alert('Item Updated')</script>");
            // The parent id read earlier selects the CTS page. For example, a CTSIDfk of 7 leads
            // to CTS.aspx?id=7.
            Response.Write("<script>window.location.href='../CAT/CTS.aspx?id=" + filterby + "'</script>");
        }
    }

}
