/*
 * Deletes one publication, given by the selid query-string value, unless a lesson still refers to
 * it. It reads the publication's pubid from PUBS and checks PUBLESS for rows whose publessidfk
 * equals that value. If any exist, it reports the link and stops. Otherwise it deletes the PUBS
 * row by id. Both outcomes end with a script redirect to the publications page.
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
    public partial class deletePUB : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string selrow = Request.QueryString["selid"];
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            string puben = "";
            SqlConnection cnn = new SqlConnection(connetionString);
            cnn.Open();
            SqlCommand cmdcrdnml = new SqlCommand("SELECT * from PUBS where id=@id");
            cmdcrdnml.Parameters.AddWithValue("@id", selrow);
            cmdcrdnml.Connection = cnn;
            SqlDataReader readercrdnml = cmdcrdnml.ExecuteReader();

            while (readercrdnml.Read())
            {
                // The link check below uses the publication's pubid column, not its row id.
                puben = readercrdnml["pubid"].ToString();

            }
            cnn.Dispose();

            SqlConnection cnn2 = new SqlConnection(connetionString);
            cnn2.Open();
            SqlCommand cmdcrdnml2 = new SqlCommand("SELECT * from PUBLESS where publessidfk=@pubid");
            cmdcrdnml2.Parameters.AddWithValue("@pubid", puben);
            cmdcrdnml2.Connection = cnn2;
            SqlDataReader readercrdnml2 = cmdcrdnml2.ExecuteReader();
            // The matching rows are never read: a single linked lesson is enough to block the
            // delete.
            if (readercrdnml2.HasRows)
            {
                Response.Write("<script>alert('Error: Publication is associated to at least one lesson.')</script>");
                Response.Write("<script>window.location.href='../CAT/Publications.aspx'</script>");
                cnn2.Dispose();
                return;
            }
            else
            {
                // The check's connection is released before the delete opens a new one.
                cnn2.Dispose();


                SqlConnection cnn3 = new SqlConnection(connetionString);
                SqlCommand cmdcrdnml3 = new SqlCommand("DELETE FROM PUBS WHERE ID=@id", cnn3);
                // The delete targets the row id from the query string, the same value used for the
                // lookup above.
                cmdcrdnml3.Parameters.AddWithValue("@id", selrow);
                cnn3.Open();
                int result = cmdcrdnml3.ExecuteNonQuery();
                cnn3.Dispose();
                Response.Write("<script>alert('Publication Deleted')</script>");
                Response.Write("<script>window.location.href='../CAT/Publications.aspx'</script>");
            }
        }
    }

}
