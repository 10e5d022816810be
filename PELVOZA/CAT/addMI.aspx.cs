/*
 * Adds an MI row under a CTS from the posted CTSID and Desc. The latest MI row, by id, gives the
 * next MIID. The insert then runs on a fresh connection, and the response alerts and reopens
 * CTS.aspx for that CTSID.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class addMI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            String ctsid = coll["CTSID"];
            String desc = coll["Desc"];

            // Kept at 0 when MI has no rows; otherwise it is the latest row's MIID plus one, so an
            // MIID of 120 leads to 121.
            int maxmiid = 0;
            //GET CURRENT MAX MIID
            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT top 1 * from MI order by id desc");
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                // Reads MIID from the latest row; Int32.Parse throws if that value is empty or not
                // numeric.
                String maxsoiid = myReader["MIID"].ToString();
                maxmiid = Int32.Parse(maxsoiid);
                maxmiid++;
            }

            myConnection.Dispose();

            //ADD NEW MIID
            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("insert into MI (MIID, MIDESC, CTSIDfk) values (" + maxmiid + ",@desc,@ctsid)", myConnection2);
            // Desc falls back to an empty string when missing; ctsid is passed as read.
            myCommand2.Parameters.AddWithValue("@desc", desc ?? String.Empty);
            myCommand2.Parameters.AddWithValue("@ctsid", ctsid);
            myConnection2.Open();
            myCommand2.ExecuteNonQuery();
            myConnection2.Dispose();

            Response.Write("<script>alert('Item Added')</script>");
            // Sends the user back to the CTS whose item was just added, with ctsid escaped for the
            // script string.
            Response.Write("<script>window.location.href='../CAT/CTS.aspx?id=" + HttpUtility.JavaScriptStringEncode(ctsid) + "'</script>");
        }
    }
}
