/*
 * Attaches a lesson to an SOI by inserting a SOILESS row. It reads the latest SOILESS row to
 * derive the next SOILESSID. It then inserts lessid, that id and soiid on a second connection,
 * alerts, and redirects to SOI.aspx for the same soiid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class addLesson : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            String soiid = coll["soiid"];
            String lessid = coll["LESSID"];

            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            // Remains 0 for an empty SOILESS table; otherwise it is the latest row's SOILESSID
            // plus one, so 9 gives 10. A non-numeric stored value makes Int32.Parse throw.
            int maxsoilessid = 0;

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT top 1 * from SOILESS order by id desc");
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                String maxsoilessid2 = myReader["SOILESSID"].ToString();
                maxsoilessid = Int32.Parse(maxsoilessid2);
                maxsoilessid++;
            }

            myConnection.Dispose();

            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            // Column order here puts LESSIDfk first, then the computed SOILESSID, then SOIIDfk;
            // the values list follows the same order.
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("insert into SOILESS (LESSIDfk, SOILESSID, SOIIDfk) values (@lessid," + maxsoilessid + ",@soiid)", myConnection2);
            myCommand2.Parameters.AddWithValue("@lessid", lessid);
            myCommand2.Parameters.AddWithValue("@soiid", soiid);
            myConnection2.Open();
            myCommand2.ExecuteNonQuery();
            myConnection2.Dispose();

            Response.Write("<script>alert('Lesson Added')</script>");
            // Returns the browser to the SOI page for the posted soiid, escaped for the script
            // string.
            Response.Write("<script>window.location.href='../CAT/SOI.aspx?id=" + HttpUtility.JavaScriptStringEncode(soiid) + "'</script>");
        }
    }
}
