/*
 * Lists lessons whose mediaiku is 4 and whose title contains "Mission Planning" as an HTML table,
 * then sets mediaiku to 3 on the same rows. Because the update follows the listing, a second load
 * shows an empty table unless new matching rows have appeared.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELVOZA
{
    public class querytest : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string listOfCourses;
            listOfCourses = "";
            listOfCourses = listOfCourses + "<table>";

            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            // The query text is fixed and has no parameters. Both statements use the same filter,
            // so the update touches the rows just listed unless the data changes in between.
            SqlCommand cmd = new SqlCommand("select * from lesson where mediaiku=4 and lesstitle like \'%Mission Planning%\'");
            cmd.Connection = connection;
            SqlDataReader reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                string LESSNUMBER = reader["LESSNUMBER"].ToString();
                string LESSTITLE = reader["LESSTITLE"].ToString();
                listOfCourses = listOfCourses + "<tr>";
                listOfCourses = listOfCourses + "<td>" + LESSNUMBER + "</td><td>" + LESSTITLE + "</td>";
                listOfCourses = listOfCourses + "</tr>";
            }
            connection.Dispose();

            listOfCourses = listOfCourses + "</table>";
            // The table is written to the response before the update runs, so the listed rows are
            // the ones still at mediaiku 4.
            Response.Write(listOfCourses);

            string connectionString2 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection2 = new SqlConnection(connectionString2);
            SqlCommand cmd2 = new SqlCommand("UPDATE lesson set mediaiku=3 where (mediaiku=4 and lesstitle like \'%Mission Planning%\')", connection2);
            connection2.Open();
            cmd2.ExecuteNonQuery();
            connection2.Dispose();
        }
    }
}
