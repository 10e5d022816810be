/*
 * Links a lesson to a topic by adding a TOPICLESS row. Three steps run on separate connections.
 * First the posted TOPIC value is looked up by id in TOPICS to get its TOPICID, then the latest
 * Topicless row supplies the next TOPICLESSID, and finally the insert stores the lesson and topic
 * pair. The response then alerts and reopens Lesson.aspx for the posted lesson and objective.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class addCategory : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            String topic = coll["TOPIC"];
            String objid = coll["objid4"];
            String lessid = coll["lessid4"];

            // Stays empty if no TOPICS row has the posted id, and that empty string is then
            // inserted as TOPICIDfkLESS.
            String topicid = "";

            //GET TOPICID OF SELECTED TOPIC
            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT * from TOPICS where id=@id");
            myCommand.Parameters.AddWithValue("@id", topic);
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            // If several rows matched, the TOPICID of the last one read is kept.
            while (myReader.Read())
            {
                topicid = myReader["TOPICID"].ToString();
            }

            myConnection.Dispose();

            //GET MAX TOPICLESS ID
            int topiclessid = 0;

            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection2.Open();
            // topiclessid stays 0 when the table is empty; otherwise it becomes the TOPICLESSID of
            // the row with the highest id plus one, so 17 becomes 18.
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("SELECT top 1 * from Topicless order by id desc");
            myCommand2.Connection = myConnection2;

            System.Data.SqlClient.SqlDataReader myReader2 = myCommand2.ExecuteReader();

            while (myReader2.Read())
            {
                String maxtopiclessid = myReader2["TOPICLESSID"].ToString();
                topiclessid = Int32.Parse(maxtopiclessid);
                topiclessid++;
            }

            myConnection2.Dispose();

            //INSERT TOPICLESS
            System.Data.SqlClient.SqlConnection myConnection3 = new System.Data.SqlClient.SqlConnection(connectionString);
            // The computed id is concatenated as a number; lessid and topicid go in as parameters.
            System.Data.SqlClient.SqlCommand myCommand3 = new System.Data.SqlClient.SqlCommand("insert into TOPICLESS (TOPICLESSID, LESSIDfkTOPIC, TOPICIDfkLESS) values (" + topiclessid + ",@lessid,@topicid)", myConnection3);
            myCommand3.Parameters.AddWithValue("@lessid", lessid);
            myCommand3.Parameters.AddWithValue("@topicid", topicid);
            myConnection3.Open();
            myCommand3.ExecuteNonQuery();
            myConnection3.Dispose();

            Response.Write("<script>alert('Category Added')</script>");
            // questionid=1 and tabid=5 are fixed. The posted ids pass through
            // JavaScriptStringEncode so that they sit inside the single-quoted script string.
            Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=" + HttpUtility.JavaScriptStringEncode(objid) + "&questionid=1&tabid=5'</script>");
        }
    }
}
