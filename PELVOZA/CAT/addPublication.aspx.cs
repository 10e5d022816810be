/*
 * Links an existing publication to a lesson. The posted PUBID is looked up by row id in Pubs to
 * get its PUBID value. A new PUBLESSID is then derived from the newest Publess row, and a PUBLESS
 * row joining the publication and the lesson is inserted. Finally a script alerts and opens the
 * lesson page with its objective and tab 4 selected.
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
    public partial class addPublication : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            System.Collections.Specialized.NameValueCollection collect;

            collect = Request.Form;

            // The posted PUBID field carries the Pubs row id, not the PUBID column; the query
            // below translates one into the other.
            string pubId = (collect["PUBID"]);

            string objid = (collect["objid3"]);

            string lessid = (collect["lessid3"]);

            string szPub = "";


            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            con.Open();

            SqlCommand cmdR;

            SqlDataReader rdrR;

            cmdR = new SqlCommand("SELECT * from Pubs where id=@id");
            cmdR.Parameters.AddWithValue("@id", pubId);
            cmdR.Connection = con;
            rdrR = cmdR.ExecuteReader();

            // If no row matches, szPub stays empty and that empty string is inserted as the
            // publication key.
            while (rdrR.Read())
            {
                szPub = rdrR["PUBID"].ToString();
            }

            con.Dispose();


            // The counter starts at 0 here, so an empty Publess table yields PUBLESSID 0;
            // otherwise it is the last PUBLESSID plus one.
            int iDt = 0;

        
            SqlConnection con2 = new SqlConnection(conString);
            con2.Open();

            SqlCommand cmdN;

            cmdN = new SqlCommand("SELECT top 1 * from Publess order by id desc");
            cmdN.Connection = con2;
            SqlDataReader rdrN = cmdN.ExecuteReader();

            while (rdrN.Read())
            {
                string szA = rdrN["PUBLESSID"].ToString();
                iDt = int.Parse(szA);
                iDt++;
            }

            con2.Dispose();

        
            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmd;


            string sTmp = "insert into PUBLESS (PUBLESSID, PUBLESSIDfk, LESSPUBIDfk) values (@publessid, @pubid, @lessid)";
            cmd = new SqlCommand(sTmp, cs);
            cmd.Parameters.AddWithValue("@publessid", iDt);
            cmd.Parameters.AddWithValue("@pubid", szPub);
            cmd.Parameters.AddWithValue("@lessid", lessid);
            cs.Open();
            cmd.ExecuteNonQuery();

            cs.Dispose();

            Response.Write("<script>alert('Publication Added')</script>");
            // questionid=1 and tabid=4 are fixed values; lessid and objid are URL-encoded and then
            // script-encoded to fit the quoted literal.
            Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(lessid)) + "&objid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objid)) + "&questionid=1&tabid=4'</script>");


        }
    }
}
