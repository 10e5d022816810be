/*
 * Lists every build whose statusid is 1 as HTML table rows placed in Label1, after sending users
 * without a session user name back to the start page. For each build row, two extra queries on
 * their own connections fetch the SOI title and the creator's display name. The page also makes
 * sure the session has a form token, which archivesoi.aspx compares with the posted token before
 * it archives a build.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;

namespace PELVOZA.SOITable
{
    public class activesoibuilds : System.Web.UI.Page
    {
        protected Label Label1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            // The token is created once per session and then reused, so every page load posts the
            // same value until the session ends.
            if (Session["FormToken"] == null) Session["FormToken"] = Guid.NewGuid().ToString("N");
            String table = "";
            string conn = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con1 = new SqlConnection(conn);
            con1.Open();
            SqlCommand command = new SqlCommand("SELECT * from Builds where statusid=1 order by id");
            command.Connection = con1;
            SqlDataReader read = command.ExecuteReader();
            while (read.Read())
            {
                //BUILDID
                string idvalue = read["id"].ToString();
                //SOIID
                string soiid = read["soiid"].ToString();
                // This stays empty when no soi row matches, and when several rows match the last
                // one read wins.
                string soititle = "";
                //GETTING SOI TITLE VIA SOIID
                SqlConnection con4 = new SqlConnection(conn);
                // A separate connection is opened because con1 is still busy with the open reader
                // that the outer loop is walking.
                con4.Open();
                SqlCommand command1 = new SqlCommand("SELECT * from soi where soiid=@soiid");
                command1.Parameters.AddWithValue("@soiid", soiid);
                command1.Connection = con4;
                SqlDataReader read3 = command1.ExecuteReader();
                while (read3.Read())
                {
                    soititle = read3["soititle"].ToString();


                }
                con4.Close();
                //GETTING USERID FOR CREATED BY TO GET USERFIRSTNAME,LASTNAME,USERNAME
                string createdby = read["created_by"].ToString();
                // This stays empty when no member matches the created_by id.
                string createdbyname = "";
                SqlConnection con3 = new SqlConnection(conn);
                con3.Open();
                SqlCommand command3 = new SqlCommand("SELECT * from members where id=@createdby");
                command3.Parameters.AddWithValue("@createdby", createdby);
                command3.Connection = con3;
                SqlDataReader read2 = command3.ExecuteReader();
                while (read2.Read())
                {

                    String username = read2["username"].ToString();
                    String userfirstname = read2["firstname"].ToString();
                    String userlastname = read2["lastname"].ToString();
                    // For example, firstname Ann, lastname Lee and username alee give "Ann Lee
                    // (alee)".
                    createdbyname = userfirstname + " " + userlastname + " (" + username + ")";
                }
                con3.Close();
                //GETTING CREATION DATE
                string createdate = read["creation_date"].ToString();
                // The title and creator name are HTML-encoded here, and the id is written twice,
                // the second time in a hidden cell.
                table = table + "<tr><td>" + idvalue + "</td><td>" + HttpUtility.HtmlEncode(soititle) + "</td><td>" + HttpUtility.HtmlEncode(createdbyname) + "</td><td>" + createdate + "</td><td style='display: none'>" + idvalue + "</td></tr>";

            }
            con1.Close();
            // This holds only row markup and is an empty string when no build is active.
            Label1.Text = table;

        }
    }
}
