/*
 * Handles a posted form that adds a topic. It first reads the signed-in member's catroles value
 * and turns away anyone whose value is not "1". It then takes the next topic number from the
 * TOPICS row with the highest id and inserts the posted TOPIC text under that number. Each
 * database step opens and disposes its own connection. The outcome is reported by writing script
 * that shows an alert and then moves the browser to another page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class addCAT : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Stays empty when no one is signed in, so a missing session falls through to the same
            // denial as a role other than "1".
            string catroles = "";
            if (Session["UserID"] != null)
            {
                System.Data.SqlClient.SqlConnection conrole = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString);
                System.Data.SqlClient.SqlCommand comrole = new System.Data.SqlClient.SqlCommand("SELECT catroles from MEMBERS where id=@id", conrole);
                comrole.Parameters.AddWithValue("@id", Session["UserID"].ToString());
                conrole.Open();
                // Convert.ToString turns a missing row or a NULL column into an empty string
                // instead of throwing.
                catroles = Convert.ToString(comrole.ExecuteScalar());
                conrole.Dispose();
            }
            if (catroles != "1")
            {
                Response.Write("<script>alert('Access Denied!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                // The return stops the handler here, and the script written above performs the
                // redirect on the client.
                return;
            }

            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            String topic = coll["TOPIC"];

            // The value 1 is kept when TOPICS has no rows. Otherwise it becomes the TOPICID of the
            // row with the highest id plus one, so a TOPICID of 7 gives 8. The row is picked by
            // id, not by TOPICID.
            int topicid = 1;
            //GET CURRENT MAX TOPICID
            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            myConnection.Open();
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT top 1 * from TOPICS order by id desc");
            myCommand.Connection = myConnection;

            System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                String maxtopicid = myReader["TOPICID"].ToString();
                // Int32.Parse throws if the stored TOPICID is not a number.
                topicid = Int32.Parse(maxtopicid);
                topicid++;
            }

            myConnection.Dispose();

            //ADD NEW TOPICID
            System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("insert into TOPICS (TOPICID, TOPIC) values (" + topicid + ",@topic)", myConnection2);
            // A missing TOPIC field is stored as an empty string rather than NULL.
            myCommand2.Parameters.AddWithValue("@topic", topic ?? String.Empty);
            myConnection2.Open();
            myCommand2.ExecuteNonQuery();
            myConnection2.Dispose();

            Response.Write("<script>alert('Category Added')</script>");
            Response.Write("<script>window.location.href='../CAT/Categories.aspx'</script>");
        }
    }
}
