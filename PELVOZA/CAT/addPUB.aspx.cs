/*
 * Inserts one publication from the posted form into PUBS, then uses script to alert and redirect
 * the browser to the Publications list. The new PUBID is derived from the newest existing row on a
 * separate connection before the insert runs.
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
    public partial class addPUB : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            System.Collections.Specialized.NameValueCollection collect;

            collect = Request.Form;

            string PUBNumber = (collect["PUBNUMBER"]);
            string PUBName = (collect["PUBNAME"]);
            string PUBDate = (collect["PUBDATE"]);
            string PUBRev = (collect["PUBREV"]);

            // An empty revision defaults to "1"; a field absent from the post stays null and
            // becomes "" at its parameter below.
            if (PUBRev == "")
            {
                PUBRev = "1";
            }


            // An empty PUBS table yields PUBID 1; otherwise it is the highest-id row's PUBID plus
            // one, e.g. 17 becomes 18.
            int iDt = 1;

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            con.Open();

            SqlCommand cmdN;

            cmdN = new SqlCommand("SELECT top 1 * from PUBS order by id desc");
            cmdN.Connection = con;
            SqlDataReader rdrN = cmdN.ExecuteReader();

            while (rdrN.Read())
            {
                string szA = rdrN["PUBID"].ToString();
                iDt = int.Parse(szA);
                iDt++;
            }

            con.Dispose();

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmd;


            string sTmp = "insert into PUBS (PUBID, PUBNUMBER, PUBNAME, PUBDATE, PUBREV) values (@pubid, @pubnumber, @pubname, @pubdate, @pubrev)";
            cmd = new SqlCommand(sTmp, cs);
            cmd.Parameters.AddWithValue("@pubid", iDt);
            cmd.Parameters.AddWithValue("@pubnumber", PUBNumber);
            cmd.Parameters.AddWithValue("@pubname", PUBName);
            // Date and revision are coalesced to empty strings so an absent field still yields a
            // value; number and name are passed exactly as read.
            cmd.Parameters.AddWithValue("@pubdate", PUBDate ?? "");
            cmd.Parameters.AddWithValue("@pubrev", PUBRev ?? "");
            cs.Open();
            cmd.ExecuteNonQuery();

            cs.Dispose();

            Response.Write("<script>alert('Publication Added')</script>");
            Response.Write("<script>window.location.href='../CAT/Publications.aspx'</script>");






        }
    }
}
