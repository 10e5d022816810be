/*
 * Adds a question under an objective from the posted form, deriving QUESTIONID from the newest
 * QUESTION row. The insert takes one of two shapes, depending on whether a question number was
 * posted. Afterwards a script alerts and redirects to the lesson page on tab 2.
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
    public partial class addQuestion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            System.Collections.Specialized.NameValueCollection collect;

            collect = Request.Form;

            string QNumber = (collect["QNumber"]);
            string Desc = (collect["Desc"]);
            string objid = (collect["objid"]);
            // qlessid is the lesson id and is used only for the redirect; objid is the objective
            // the question is stored under.
            string qobjid = (collect["qlessid"]);

            // An empty QUESTION table yields 0; otherwise it is the highest-id row's QUESTIONID
            // plus one, e.g. 9 gives 10.
            int iDt = 0;

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            con.Open();

            SqlCommand cmdN;

            cmdN = new SqlCommand("SELECT top 1 * from QUESTION order by id desc");
            cmdN.Connection = con;
            SqlDataReader rdrN = cmdN.ExecuteReader();

            while (rdrN.Read())
            {
                string szA = rdrN["QUESTIONID"].ToString();
                iDt = int.Parse(szA);
                iDt++;
            }

            con.Dispose();
            

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmd;


            // An empty QNumber leaves QUESTIONNUM out of the insert, so that column gets its
            // default or NULL; a null QNumber, from an unposted field, is not equal to "" and
            // takes the else branch.
            if (QNumber == "")
            {
                string sTmp = "insert into QUESTION (OBJIDfk, QUESTIONID, QUESTIONDESC) values (@objid, @questionid, @desc)";
                cmd = new SqlCommand(sTmp, cs);
                cmd.Parameters.AddWithValue("@objid", objid);
                cmd.Parameters.AddWithValue("@questionid", iDt);
                cmd.Parameters.AddWithValue("@desc", Desc);
                cs.Open();
                cmd.ExecuteNonQuery();

                cs.Dispose();
            }
            else
            {
                string sTmp = "insert into QUESTION (OBJIDfk, QUESTIONID, QUESTIONNUM, QUESTIONDESC) values (@objid, @questionid, @qnumber, @desc)";
                cmd = new SqlCommand(sTmp, cs);
                cmd.Parameters.AddWithValue("@objid", objid);
                cmd.Parameters.AddWithValue("@questionid", iDt);
                cmd.Parameters.AddWithValue("@qnumber", QNumber);
                cmd.Parameters.AddWithValue("@desc", Desc);
                cs.Open();
                cmd.ExecuteNonQuery();

                cs.Dispose();
            }
            

            Response.Write("<script>alert('Question Added')</script>");
            // Both ids are URL-encoded and then script-encoded before going into the quoted
            // location string.
            Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(qobjid)) + "&objid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objid)) + "&questionid=1&tabid=2'</script>");


        }
    }
}
