/*
 * Shows the title of the SOI a build belongs to: it reads the build's SOIID from Builds by the
 * buildid query value, then that SOI's title, and puts it in Label1.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELVOZA.SOITable
{
    public partial class editsoitable_old : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string buildid = Request.QueryString["buildid"];
            string editsoi = "";

            string connectionstring;
            connectionstring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            using (SqlConnection connection = new SqlConnection(connectionstring))
            {
                connection.Open();

                SqlCommand command = new SqlCommand("SELECT * from Builds where id=@id");
                command.Parameters.AddWithValue("@id", buildid);
                command.Connection = connection;

                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var soiid = reader["SOIID"].ToString();

                    // The inner lookup opens its own connection while the outer reader is still
                    // open; when several SOI rows match, the last title read is kept.
                    using (SqlConnection connection2 = new SqlConnection(connectionstring))
                    {
                        connection2.Open();
                        SqlCommand command2 = new SqlCommand("SELECT * from SOI where soiid=@soiid");
                        command2.Parameters.AddWithValue("@soiid", soiid);
                        command2.Connection = connection2;
                        SqlDataReader reader2 = command2.ExecuteReader();
                        while (reader2.Read())
                        {
                            editsoi = reader2["SOITITLE"].ToString();
                        }
                        connection2.Dispose();
                    };
                }

                connection.Dispose();
            }

            // The title stays empty when the build or its SOI is not found.
            Label1.Text = editsoi;
        }
    } 
}
