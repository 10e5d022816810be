/*
 * Adds a CTS row from the posted Desc and RelDate values. It first reads the row with the highest
 * id to work out the next CTSID and closes that connection. It then inserts the new row on a
 * second connection and writes script that alerts and returns the browser to EditCTS.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class addCTS : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            String desc = coll["Desc"];
            String reldate = coll["RelDate"];

            // Starts at 1, so an empty CTS table gives the first row CTSID 1.
            int maxmiid = 1;
            //GET CURRENT MAX CTSID
            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            // Orders by the id column but reads CTSID from that row, so the new number is one more
            // than the CTSID of the latest row by id. Example: a latest CTSID of 41 leads to an
            // insert with 42.
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT top 1 * from CTS order by id desc");
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                String maxctsid = myReader["CTSID"].ToString();
                // Int32.Parse throws FormatException if the stored CTSID is empty or not a whole
                // number.
                maxmiid = Int32.Parse(maxctsid);
                maxmiid++;
            }

            myConnection.Dispose();

            //ADD NEW CTSID
            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            // The computed int is concatenated into the statement text, while the two posted
            // strings go in as parameters; missing values become empty strings.
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("insert into CTS (CTSID, CTSAIRFRAMEIku, CTSRELEASEDATE) values (" + maxmiid + ",@desc,@reldate)", myConnection2);
            myCommand2.Parameters.AddWithValue("@desc", desc ?? String.Empty);
            myCommand2.Parameters.AddWithValue("@reldate", reldate ?? String.Empty);
            myConnection2.Open();
            myCommand2.ExecuteNonQuery();
            myConnection2.Dispose();

            Response.Write("<script>alert('CTS Added')</script>");
            Response.Write("<script>window.location.href='../CAT/EditCTS.aspx'</script>");
        }
    }
}
