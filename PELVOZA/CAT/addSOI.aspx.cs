/*
 * Adds one SOI record from a posted form, but only for a signed-in member whose catroles value is
 * "1". Page_Load first resolves that role from MEMBERS, then derives the next SOIID from the
 * newest SOI row, inserts the form values under that number, and finally writes script that shows
 * an alert and sends the browser to EditSOI.aspx. Each step opens and disposes its own connection.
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
    public partial class addSOI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string catroles = "";
            if (Session["UserID"] != null)
            {
                SqlConnection conrole = new SqlConnection(ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString);
                SqlCommand comrole = new SqlCommand("SELECT catroles from MEMBERS where id=@id", conrole);
                comrole.Parameters.AddWithValue("@id", Session["UserID"].ToString());
                conrole.Open();
                // Convert.ToString turns a missing MEMBERS row or a NULL column into an empty
                // string, so such users fall into the denied branch below.
                catroles = Convert.ToString(comrole.ExecuteScalar());
                conrole.Dispose();
            }
            // A missing session also leaves catroles empty, so anonymous visitors are denied too;
            // the return keeps the insert from running after the denial script.
            if (catroles != "1")
            {
                Response.Write("<script>alert('Access Denied!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }


            System.Collections.Specialized.NameValueCollection collect;

            collect = Request.Form;


            string title = (collect["SOITitle"]);
            string note = (collect["SOINote"]);
            string date = (collect["SOIDate"]);
            string status = (collect["SOIStatus"]);
            string Frame = (collect["Airframe"]);


            // Starting at 1 means an empty SOI table yields SOIID 1, because the loop below never
            // runs.
            int iDt = 1;

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            con.Open();

            SqlCommand cmdN;

            // The next number comes from the row with the highest id, not the highest SOIID: if
            // that row holds SOIID 41, iDt becomes 42.
            cmdN = new SqlCommand("SELECT top 1 * from SOI order by id desc");
            cmdN.Connection = con;
            SqlDataReader rdrN = cmdN.ExecuteReader();

            while (rdrN.Read())
            {
                string szA = rdrN["SOIID"].ToString();
                iDt = int.Parse(szA);
                iDt++;
            }

            con.Dispose();

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmd;


            string sTmp = "insert into SOI (SOIID, SOITITLE, SOIDATE, SOISTATUS, SOIAIRFRAMEIku, SOINOTE) values (@soiid, @title, @date, @status, @airframe, @note)";
            cmd = new SqlCommand(sTmp, cs);
            cmd.Parameters.AddWithValue("@soiid", iDt);
            // Missing title or date fields are stored as empty strings.
            cmd.Parameters.AddWithValue("@title", title ?? "");
            cmd.Parameters.AddWithValue("@date", date ?? "");
            cmd.Parameters.AddWithValue("@status", status);
            cmd.Parameters.AddWithValue("@airframe", Frame);
            cmd.Parameters.AddWithValue("@note", note);
            cs.Open();
            cmd.ExecuteNonQuery();

            cs.Dispose();

            Response.Write("<script>alert('SOI Added')</script>");
            Response.Write("<script>window.location.href='../CAT/EditSOI.aspx'</script>");






        }
    }
}
