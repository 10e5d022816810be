/*
 * Deletes one SOI record, chosen by the selid query-string value, together with its dependent
 * rows. It reads that record's SOIID and removes the rows keyed on it from SOILESS, SOIMI and
 * SOIMI2OBJ. It then deletes the SOI row itself by row id and redirects to the SOI edit page with
 * a script.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class deleteSOI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string selrow = Request.QueryString["selid"];
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection cnn = new SqlConnection(connetionString);
            cnn.Open();
            SqlCommand cmdcrdnml = new SqlCommand("SELECT * from SOI where ID=@id");
            cmdcrdnml.Parameters.AddWithValue("@id", selrow);
            cmdcrdnml.Connection = cnn;
            SqlDataReader readercrdnml = cmdcrdnml.ExecuteReader();

            // The child tables are keyed on the SOIID value rather than on the row id. That value
            // therefore has to be read before the parent row is gone.
            while (readercrdnml.Read())
            {
                string soiidin = readercrdnml["SOIID"].ToString();



                //soilesson
                SqlConnection cnn2 = new SqlConnection(connetionString);
                // Each child delete gets its own new connection, because the reader on cnn is
                // still open while the loop runs.
                SqlCommand cmdcrdnml2 = new SqlCommand("DELETE FROM SOILESS WHERE SOIIDfk=@soiid", cnn2);
                cmdcrdnml2.Parameters.AddWithValue("@soiid", soiidin);
                cnn2.Open();
                int result2 = cmdcrdnml2.ExecuteNonQuery();
                cnn2.Dispose();

                SqlConnection cnn3 = new SqlConnection(connetionString);
                SqlCommand cmdcrdnml3 = new SqlCommand("DELETE FROM SOIMI WHERE SOIIDfk=@soiid", cnn3);
                cmdcrdnml3.Parameters.AddWithValue("@soiid", soiidin);
                cnn3.Open();
                int result3 = cmdcrdnml3.ExecuteNonQuery();
                cnn3.Dispose();


                SqlConnection cnn4 = new SqlConnection(connetionString);
                SqlCommand cmdcrdnml4 = new SqlCommand("DELETE FROM SOIMI2OBJ WHERE SOIIDfk=@soiid", cnn4);
                cmdcrdnml4.Parameters.AddWithValue("@soiid", soiidin);
                cnn4.Open();
                int result4 = cmdcrdnml4.ExecuteNonQuery();
                cnn4.Dispose();

            }
            cnn.Dispose();

            //main soi table


            SqlConnection cnn5 = new SqlConnection(connetionString);
            // The parent row is deleted last, after all dependent deletes have run. If no SOI row
            // matched selid, the loop did nothing and this delete affects no rows.
            SqlCommand cmdcrdnml5 = new SqlCommand("DELETE FROM SOI WHERE ID=@id", cnn5);
            cmdcrdnml5.Parameters.AddWithValue("@id", selrow);
            cnn5.Open();
            int result5 = cmdcrdnml5.ExecuteNonQuery();
            cnn5.Dispose();
            Response.Write("<script>alert('SOI Deleted')</script>");
            Response.Write("<script>window.location.href='../CAT/EditSOI.aspx'</script>");
        }
    }

}
