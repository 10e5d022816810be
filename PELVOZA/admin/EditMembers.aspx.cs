/*
 * Lists every member for the admin edit screen, sorted by last name and then first name, after the
 * same session and role "1" checks used by the other admin pages. Each member becomes one HTML
 * table row whose cells are HTML-encoded. The rows are joined into one string and assigned to
 * Label1.Text.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin
{
    public partial class EditMembers : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            // Read only after the UserName check. Calling ToString on a missing UserRole entry
            // would throw a NullReferenceException.
            string userrole = Session["UserRole"].ToString();
            if (userrole != "1") {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

                    string ht = "";

                    string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                    SqlConnection cnn = new SqlConnection(connectionString);
                    cnn.Open();
                    SqlCommand command = new SqlCommand("SELECT * from MEMBERS order by lastname, firstname");
                    command.Connection = cnn;
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        string id = reader["id"].ToString();
                        string firstname = reader["firstname"].ToString();
                        string lastname = reader["lastname"].ToString();
                        string username = reader["username"].ToString();
                        string email = reader["email"].ToString();

                        // The member id goes into a fifth cell styled display: none, so it is in
                        // the markup but not shown.
                        ht = ht + "<tr><td>" + HttpUtility.HtmlEncode(lastname) + "</td><td>" + HttpUtility.HtmlEncode(firstname) + "</td><td>" + HttpUtility.HtmlEncode(username) + "</td><td>" + HttpUtility.HtmlEncode(email) + "</td><td style='display: none'>" + HttpUtility.HtmlEncode(id) + "</td></tr>";
                    }
                    cnn.Dispose();
                    
                    Label1.Text = ht;




        }
    }
}
