/*
 * Answers with the mediaiku value of the lesson named by the lessid query string, written as bare
 * text with no separator.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;

namespace PELVOZA.SOITable
{
    public partial class getmediatype : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            var LESSID = Request.QueryString["lessid"];
            var cnstr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection lessons = new SqlConnection(cnstr);
            try
            {
                lessons.Open();
                SqlCommand getlessons = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                getlessons.Parameters.AddWithValue("@lessid", LESSID);
                getlessons.Connection = lessons;
                SqlDataReader lesson_reader = getlessons.ExecuteReader();
                // Each matching row is written straight after the previous one, and an unknown
                // lessid produces an empty body.
                while (lesson_reader.Read())
                {
                    var mediaiku = lesson_reader["mediaiku"].ToString();
                    Response.Write(mediaiku);
                }
            }
            finally
            {
                // The finally disposes the connection even when Open or the query throws.
                lessons.Dispose();
            }
        }
    }
}
