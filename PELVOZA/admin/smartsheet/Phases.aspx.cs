/*
 * Lists the Smartsheet_Phases rows as HTML table rows in Label1, behind the same session check as
 * the other admin lists. A missing UserName leads to a timeout alert and redirect, and a UserRole
 * other than "1" leads to an access-denied alert and redirect. Each record's phasename and id are
 * HTML-encoded and concatenated in id order. The id sits in a hidden cell.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin.smartsheet
{
    public partial class Phases : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;

            }
            else
            {
                // This throws if UserName is set but UserRole is not.
                string UserRole = Session["UserRole"].ToString();
                if (UserRole != "1")
                {

                    Response.Write("<script>alert('Access Denied')</script>");
                    Response.Write("<script>window.location.href='../Default.aspx'</script>");
                    return;
                }
            }


           
            string varservices = "";



            string strcon = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(strcon);
            myConnection.Open();
            SqlCommand cmd = new SqlCommand("SELECT * from Smartsheet_Phases order by id");
            cmd.Connection = myConnection;
            SqlDataReader myReader = cmd.ExecuteReader();
            while (myReader.Read())
            {


                string id = myReader["id"].ToString();
                string phasename = myReader["phasename"].ToString();



                // HtmlEncode turns characters such as `<` and `&` into entities, so a phase named
                // "A<B" is shown as text rather than read as markup.
                varservices = varservices + "<tr><td>" + HttpUtility.HtmlEncode(phasename) + "</td><td style='display: none'>" + HttpUtility.HtmlEncode(id) + "</td></tr>";

            }
            myConnection.Dispose();


            // With no phases, Label1 is set to an empty string.
            Label1.Text = varservices;
        }
    }
}
