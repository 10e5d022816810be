/*
 * Writes, as plain text, the OBJID of the Objectives row whose id equals the "selid" query-string
 * value. When selid is absent, the parameter is sent as DBNull. The comparison id = NULL then
 * matches no rows, so the response is empty. Several matching rows would be written back to back
 * with no separator.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;


namespace PELVOZA.CAT
{
    public class getobjid : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string lessid = Request.QueryString["lessid"];
			string qid = Request.QueryString["selid"];

            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            
            SqlConnection con = new SqlConnection(cs);
            con.Open();
          
            SqlCommand cmd = new SqlCommand("SELECT * from Objectives where id=@id");
            cmd.Parameters.AddWithValue("@id", (object)qid ?? DBNull.Value);
            cmd.Connection = con;

            SqlDataReader dr = cmd.ExecuteReader();
   
            while (dr.Read())
            {
                string questionid = dr["OBJID"].ToString();
                Response.Write(questionid);
            }
            con.Dispose();
        }
    }
}
