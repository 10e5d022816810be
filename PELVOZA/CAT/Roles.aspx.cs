/*
 * Renders a member-role administration page and turns away a caller whose member row has a
 * catroles other than 1. After the session and role checks, it builds three things: a table of
 * members who hold a nonzero role, an option list of members without one, and an option list of
 * every CAT_Roles entry. Each result is placed in a label for the page markup. Every query opens
 * its own connection from the Database1.mdf connection string, and the member table opens one more
 * connection per row to look up the role's display name.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class Roles : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The check is on UserID because that value feeds the role query below.
            if (Session["UserID"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");     
                return;
            }

            string strUserID = Session["UserID"].ToString();

            #region Read role control env.
            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection Conn = new SqlConnection(CS);
            Conn.Open();
            SqlCommand read5 = new SqlCommand("SELECT * from MEMBERS where id=@id");
            read5.Parameters.AddWithValue("@id", strUserID);
            read5.Connection = Conn;
            SqlDataReader sdr5 = read5.ExecuteReader();

            // Denial happens only when a member row is found and its catroles is not "1". An id
            // with no matching row leaves the loop without redirecting, and the page goes on to
            // build its lists.
            while (sdr5.Read())
            {
                string strrole = sdr5["catroles"].ToString();

                if (strrole != "1")
                {
                    Response.Write("<script>alert('Access Denied!')</script>");
                    Response.Write("<script>window.location.href='../Default.aspx'</script>");
                    // The connection is disposed here because the return skips the Dispose after
                    // the loop.
                    Conn.Dispose();
                    return;
                }
            }
            Conn.Dispose();
            #endregion
            #region Populate MEMBERS
            string strlabel1 = "", strlabel2="";
            SqlConnection con = new SqlConnection(CS);
            con.Open();
            // Members with catroles NULL or 0 count as having no role and are left out of the
            // table.
            SqlCommand read = new SqlCommand("SELECT * from MEMBERS where catroles is not null and catroles != 0 order by lastname, firstname");
            read.Connection = con;
            SqlDataReader sdr = read.ExecuteReader();

            while (sdr.Read())
            {
                string id = sdr["id"].ToString();
                string firstname = sdr["firstname"].ToString();
                string lastname = sdr["lastname"].ToString();
                string username = sdr["username"].ToString();
                string catrole = sdr["catroles"].ToString();
                string display = "";
                string active = sdr["catrole_status"].ToString();
                // A blank or "1" catrole_status shows ACTIVE. Any other value, for example "0",
                // shows INACTIVE.
                if (active == "" || active == "1")
                {
                    active = "ACTIVE";
                }
                else
                {
                    active = "INACTIVE";
                }

                // A second connection is opened for each member because con cannot run another
                // command while its reader is open. If no CAT_Roles row matches, display stays
                // empty.
                SqlConnection Conn1 = new SqlConnection(CS);
                Conn1.Open();
                SqlCommand read1 = new SqlCommand("SELECT * from CAT_Roles where id=@id");
                read1.Parameters.AddWithValue("@id", catrole);
                read1.Connection = Conn1;
                SqlDataReader sdr1 = read1.ExecuteReader();
                while (sdr1.Read())
                {
                    display = sdr1["cat_role"].ToString();
                }
                Conn1.Dispose();

                // The last two cells hold the role id and the member id and are hidden with
                // display: none, so each row carries them without showing them.
                strlabel1 = strlabel1 + "<tr><td>" + Server.HtmlEncode(lastname) + ", " + Server.HtmlEncode(firstname) + " (" + Server.HtmlEncode(username) + ")</td><td>" + display + "</td><td>" + active + "</td><td style='display: none'>" + catrole + "</td><td style='display: none'>" + id + "</td></tr>";
            }
            con.Dispose();
            Label1.Text = strlabel1;

            #endregion
            #region Populate Role Options
            strlabel2 = @"<option value=''>Select Member</option>";
            SqlConnection con1 = new SqlConnection(CS);
            con1.Open();
            // All members are read here, and the role filter is applied in C# below.
            SqlCommand read2 = new SqlCommand("SELECT * from MEMBERS order by lastname, firstname");
            read2.Connection = con1;
            SqlDataReader sdr1db = read2.ExecuteReader();
            while (sdr1db.Read())
            {
                string ID = sdr1db["id"].ToString();
                string First = sdr1db["firstname"].ToString();
                string Last = sdr1db["lastname"].ToString();
                string Username = sdr1db["username"].ToString();
                string Role = sdr1db["catroles"].ToString();
                // A NULL catroles reads as "" through ToString, so members whose role is empty or
                // "0" are the ones offered in this list.
                if (Role == "0" || Role == "" || Role == null)
                {
                    // The option text is "Last,First (Username)" with each part HTML-encoded, and
                    // the value is the member id.
                    strlabel2 = strlabel2 + "<option value='" + ID + "'>" + Server.HtmlEncode(Last) +"," + Server.HtmlEncode(First) + " (" + Server.HtmlEncode(Username) + ")</option>";
                }
            }
            con1.Dispose();
            Label2.Text = strlabel2;
            #endregion
            #region Populate CAT Roles

            string strlabel3 = "";
            strlabel3 += "<option value=''>Select Role</option>";
            SqlConnection con2 = new SqlConnection(CS);
            con2.Open();
            // Roles are ordered by id, and the same option string fills both Label3 and Label5.
            SqlCommand read3 = new SqlCommand("SELECT * from CAT_Roles order by id");
            read3.Connection = con2;
            SqlDataReader sdr3 = read3.ExecuteReader();
            while (sdr3.Read())
            {
                string id = sdr3["id"].ToString();
                string display = sdr3["cat_role"].ToString();
                strlabel3 = strlabel3 +"<option value='" + id + "'>" + display + "</option>";
            }
            con2.Dispose();
            Label3.Text = strlabel3;
            Label5.Text = strlabel3;
            #endregion
        }
    }
}
