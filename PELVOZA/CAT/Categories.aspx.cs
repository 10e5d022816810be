/*
 * Lists every TOPICS row, ordered by id, as HTML table rows in Label1. For members whose catroles
 * value is "1", it also puts add, edit and delete buttons in Label2. A null session user name ends
 * the request with a script alert and redirect before any query runs. Each query opens and
 * disposes its own connection around its reader.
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
    public partial class Categories : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }


            string szData = "";

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            con.Open();

            SqlCommand cmd;

            cmd = new SqlCommand("SELECT * from TOPICS order by id");
            cmd.Connection = con;
            SqlDataReader rdr = cmd.ExecuteReader();

            while (rdr.Read())
            {
                string id = rdr["id"].ToString();
                string TOPICID = rdr["TOPICID"].ToString();
                string Topic = rdr["TOPIC"].ToString();
                // Each topic becomes one row; TOPICID is shown, while the hidden third cell holds
                // the row id, the same column the list is ordered by.
                szData = szData + "<tr><td>" + TOPICID + "</td><td>" + Topic + "</td><td style='display: none'>" + id + "</td></tr>";
            }

            con.Dispose();

            Label1.Text = szData;


            string szData2 = "";

      

            // Only UserName was checked above, so UserID must also be set; ToString throws on a
            // null entry.
            string currMemID = Session["UserID"].ToString();

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmds;


            cmds = new SqlCommand("SELECT * from Members where id=@id");
            cmds.Parameters.AddWithValue("@id", currMemID);
            cmds.Connection = cs;
            cs.Open();

            SqlDataReader rdrs = cmds.ExecuteReader();

            while (rdrs.Read())
            {
                string catroles = rdrs["catroles"].ToString();

                // Only the exact string "1" grants the buttons; any other value, or no member row,
                // leaves Label2 unset.
                if (catroles == "1")
                {
                    szData2 = szData2 + "<button class='button' onclick='addCAT()'>Add New</button>&nbsp;";
                    szData2 = szData2 + "<button class='button' onclick='editdata()'>Edit Row</button>&nbsp;";
                    szData2 = szData2 + "<button class='button' onclick='deletedata()'>Delete Row</button><br /><br />";
                    
                    Label2.Text = szData2;

                }

            }

            cs.Dispose();



        }
    }
}
