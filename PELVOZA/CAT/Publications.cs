/*
 * Fills two revision dropdowns and, for members whose catroles is "1", a row of editing buttons.
 * The REVIku table is read once into one options string that goes to both Label2 and Label3. The
 * Members row of the session user then decides whether Label4 receives the buttons.
 */
using System;
using System.Web.UI;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public class Publications : Page
    {
        protected Label Label4;
        protected Label Label2;
        protected Label Label3;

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
                string sqlp = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                string options = "";
                // The first option has an empty value, so submitting without a choice sends an
                // empty string.
                options += "<option value=''>Select Rev</option>";
                SqlConnection conn1 = new SqlConnection(sqlp);
                conn1.Open();
                SqlCommand rCmd = new SqlCommand("SELECT * from REVIku");
                rCmd.Connection = conn1;
                SqlDataReader dr = rCmd.ExecuteReader();
                while (dr.Read())
                {
                    string refid = dr["id"].ToString();
                    string rev = dr["REV"].ToString();
                    options += "<option value=" + refid + ">" + rev + "</option>";
                }
                conn1.Dispose();
                // Both labels get identical markup, listing revisions in the order the query
                // returns them.
                Label2.Text = options;
                Label3.Text = options;

                string stuff = "";
                string loggedon = Session["UserID"].ToString();
                SqlConnection myC = new SqlConnection(sqlp);
                myC.Open();
                SqlCommand iCmd = new SqlCommand("SELECT * from Members where id=@id");
                iCmd.Parameters.AddWithValue("@id", loggedon);
                iCmd.Connection = myC;
                SqlDataReader dr2 = iCmd.ExecuteReader();
                while (dr2.Read())
                {
                    string role = dr2["catroles"].ToString();
                    // Only role "1" gets the buttons. For any other role, or no Members row,
                    // Label4 is left untouched.
                    if (role == "1")
                    {
                        stuff += "<button class='button' onclick='addPUB()'>Add New</button>&nbsp;";
                        stuff += "<button class='button' onclick='editdata()'>Edit Row</button>&nbsp;";
                        stuff += "<button class='button' onclick='deletedata()'>Delete Row</button>&nbsp;";
                        stuff += "<button class='button' onclick='checkdups()'>Duplicates</button><br /><br />";
                        Label4.Text = stuff;
                    }
                }
                myC.Dispose();
            }
        }
    }
}
