/*
 * Builds the SOI picker: it reads every SOI row ordered by title and writes the matching option
 * markup into Label3, with a first "Select SOI" option whose value is 0.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class newsoitable : System.Web.UI.Page
    {
        

        protected void Page_Load(object sender, EventArgs e)
        {
            string labeltag = "";

            labeltag = labeltag + "<option value='0'>Select SOI</option>";
            string conStr = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            System.Data.SqlClient.SqlConnection myconnect = new System.Data.SqlClient.SqlConnection(conStr);
            myconnect.Open();
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT * from SOI order by SOITitle");
            
            command.Connection = myconnect;
            System.Data.SqlClient.SqlDataReader dr = command.ExecuteReader();
            while (dr.Read())
            {
                string soiid = dr["SOIID"].ToString();
                string soititle = dr["SOITitle"].ToString();
                

                // Both the id and the title come from the database and are HTML-encoded, because
                // the markup is built by hand and assigned as raw label text.
                labeltag = labeltag + "<option value='" + HttpUtility.HtmlAttributeEncode(soiid) + "'>" + HttpUtility.HtmlEncode(soititle) + "</option>";
            }
            myconnect.Dispose();
            // Label3 receives the whole option list in one assignment, after the reader and
            // connection are finished.
            Label3.Text = labeltag;


        }
    }
}
