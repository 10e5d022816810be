/*
 * Writes the querytext of the ten newest SQLCommandData rows (highest id first) as plain text,
 * each followed by a "|" separator. An empty table gives an empty body; otherwise the body ends
 * with a trailing "|".
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//INCLUDE REFERENCES BELOW
using System.Configuration;
using System.Data.SqlClient;

namespace PELVOZA.admin.sqlcommand
{
    public partial class gethistory : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The content type is set before any write so that the list goes out as text/plain.
            Response.ContentType = "text/plain";
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cons = new SqlConnection(conners);

            cons.Open();
            SqlCommand coms = new SqlCommand("SELECT top 10 * from SQLCommandData order by id desc");
            coms.Connection = cons;
            SqlDataReader readers = coms.ExecuteReader();

            while (readers.Read())
            {
                string qt = readers["querytext"].ToString();
                // The text is written as stored, so a "|" inside a query cannot be told apart from
                // a separator.
                Response.Write(qt + "|");
            }

            cons.Dispose();
        }
    }
}
