/*
 * Writes the id and QUESTIONNUM of every QUESTION row whose objidfk equals the id query value, as
 * a flat comma list with a trailing comma. For example, ids 7 and 8 with numbers 1 and 2 give
 * "7,1,8,2,".
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public class loadquestions : Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string theid = Request.QueryString["id"];
            string sqlc = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conn = new SqlConnection(sqlc);
            conn.Open();
            SqlCommand dCmd = new SqlCommand("SELECT * from QUESTION where objidfk=@objid");
            // A missing id is sent as NULL, and objidfk = NULL is never true, so nothing is
            // written.
            dCmd.Parameters.AddWithValue("@objid", (object)theid ?? DBNull.Value);
            dCmd.Connection = conn;
            SqlDataReader dr = dCmd.ExecuteReader();
            while (dr.Read())
            {
                string idstr = dr["id"].ToString();
                string questiondesc = dr["QUESTIONDESC"].ToString();
                string questionnum = dr["QUESTIONNUM"].ToString();
                Response.Write(idstr + "," + questionnum + ",");
            }
            conn.Dispose();
        }
    }
}
