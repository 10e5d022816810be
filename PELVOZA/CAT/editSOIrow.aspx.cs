/*
 * Applies a posted SOI edit to the SOI row whose id matches the posted editid, then sends the
 * browser back to EditSOI.aspx. That page rebuilds its table from the database, so the saved
 * change shows on return.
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
    public partial class editSOIrow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection forminfo = Request.Form;

            string editrowid = forminfo["editid"];
            string soititle = forminfo["EditSOITitle"];
            string soidate = forminfo["EditSOIDate"];
            string soinote = forminfo["EditSOINote"];
            string soistatus = forminfo["EditSOIStatus"];
            string soiairframe = forminfo["EditAirframe"];

            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(cs);

            // SOIID is not in the update, so only title, date, status, airframe and note change
            // for the matched row.
            SqlCommand com = new SqlCommand("UPDATE SOI SET SOITITLE=@title,SOIDATE=@date,SOISTATUS=@status,SOIAIRFRAMEIku=@airframe,SOINOTE=@note where id=@id", con);
            // Missing title or date fields are sent as empty strings; status, airframe, note and
            // id go in as posted.
            com.Parameters.AddWithValue("@title", soititle ?? "");
            com.Parameters.AddWithValue("@date", soidate ?? "");
            com.Parameters.AddWithValue("@status", soistatus);
            com.Parameters.AddWithValue("@airframe", soiairframe);
            com.Parameters.AddWithValue("@note", soinote);
            com.Parameters.AddWithValue("@id", editrowid);
            con.Open();
            com.ExecuteNonQuery();
            con.Dispose();


            Response.Write("<script>alert('SOI Updated')</script>");
            Response.Write("<script>window.location.href='../CAT/EditSOI.aspx'</script>");
        }
    }
}
