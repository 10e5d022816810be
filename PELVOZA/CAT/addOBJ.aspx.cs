/*
 * Handles a posted form that adds one objective to a lesson. It reads Desc, RPL and lessid,
 * derives a new OBJID and a per-lesson OBJNUMBER, and inserts the row into OBJECTIVES. A script
 * then alerts and sends the browser back to EditObjectives for that lesson. The three queries run
 * one after another, each on its own connection, so both derived numbers exist before the insert
 * uses them.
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
    public partial class addOBJ : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            System.Collections.Specialized.NameValueCollection collect;

            collect = Request.Form;

            string Desc = (collect["Desc"]);
            string RPL = (collect["RPL"]);
            string objid = (collect["lessid"]);

            // An empty RPL becomes "5"; a field absent from the post is null, not "", and is not
            // replaced here.
            if (RPL == "")
            {
                RPL = "5";
            }

            // An empty table leaves OBJID at 1; otherwise it is one more than the OBJID of the
            // highest-id row, e.g. a last OBJID of 41 gives 42.
            int iDt = 1;

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            con.Open();

            SqlCommand cmdN;

            cmdN = new SqlCommand("SELECT top 1 * from OBJECTIVES order by id desc");
            cmdN.Connection = con;
            SqlDataReader rdrN = cmdN.ExecuteReader();

            while (rdrN.Read())
            {
                string szA = rdrN["OBJID"].ToString();
                // int.Parse throws if OBJID is NULL or not numeric, since DBNull prints as an
                // empty string.
                iDt = int.Parse(szA);
                iDt++;
            }

            con.Dispose();


            int iDtN;
            iDtN = 0;

            //Connection string
            SqlConnection con2 = new SqlConnection(conString);
            con2.Open();

            SqlCommand cmdN2;

            // COUNT(*) always returns one row, so OBJNUMBER is the lesson's objective count plus
            // one, e.g. 3 existing objectives give 4 and an empty lesson gives 1.
            cmdN2 = new SqlCommand("SELECT count(*) as totalobj from OBJECTIVES where lessidfk=@lessid");
            cmdN2.Parameters.AddWithValue("@lessid", objid);
            cmdN2.Connection = con2;
            SqlDataReader rdrN2 = cmdN2.ExecuteReader();

            while (rdrN2.Read())
            {
                string szB = rdrN2["totalobj"].ToString();
                iDtN = int.Parse(szB);
                iDtN++;
            }

            con2.Dispose();

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmd;


            string sTmp = "insert into OBJECTIVES (OBJID, OBJDESC, RPL, LESSIDfk, OBJNUMBER) values (@objid, @desc, @rpl, @lessid, @objnumber)";
            cmd = new SqlCommand(sTmp, cs);
            cmd.Parameters.AddWithValue("@objid", iDt);
            cmd.Parameters.AddWithValue("@desc", Desc);
            cmd.Parameters.AddWithValue("@rpl", RPL);
            cmd.Parameters.AddWithValue("@lessid", objid);
            cmd.Parameters.AddWithValue("@objnumber", iDtN);
            cs.Open();
            cmd.ExecuteNonQuery();

            cs.Dispose();

            Response.Write("<script>alert('Objective Added')</script>");
            // lessid is URL-encoded, then JavaScript-string-encoded, so it stays inside the quoted
            // location literal.
            Response.Write("<script>window.location.href='../CAT/EditObjectives.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objid)) + "'</script>");




        }
    }
}
