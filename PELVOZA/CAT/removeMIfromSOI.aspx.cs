/*
 * Detaches a comma-separated list of MIs, passed as id, from the SOI given by SOIID by deleting
 * their SOIMI rows. It then alerts and sends the browser back to viewMI.aspx for that SOI and
 * CTSID. An empty list produces a "No MIs selected" alert and the same redirect without touching
 * the database.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public partial class removeMIfromSOI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strcollectid = Request.QueryString["id"];
            string strsoiid = Request.QueryString["SOIID"];
            string strCTSID = Request.QueryString["CTSID"];

            // Empty entries are dropped, so "7,,9" removes two MIs. The id value must be present,
            // because Split is called on it directly.
            string[] coll_id = strcollectid.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (coll_id.Length != 0)
            {
                for (int i = 0; i < coll_id.Length; i++)
                {
                    string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                    SqlConnection Conn = new SqlConnection(CS);
                    Conn.Open();
                    SqlCommand read = new SqlCommand("SELECT * from SOIMI where MIIDFK=@MIID and SOIIDFK=@SOIID");
                    read.Parameters.AddWithValue("@MIID", coll_id[i]);
                    read.Parameters.AddWithValue("@SOIID", strsoiid);
                    read.Connection = Conn;
                    SqlDataReader sdr = read.ExecuteReader();
                    // The DELETE runs only when a SOIMI row exists, and it removes every row for
                    // that MI and SOI pair. It uses a separate connection because Conn's reader is
                    // still open.
                    if (sdr.HasRows)
                    {
                        SqlConnection consql = new SqlConnection(CS);
                        SqlCommand cmd = new SqlCommand("DELETE FROM SOIMI WHERE MIIDFK=@MIID and SOIIDFK=@SOIID", consql);
                        cmd.Parameters.AddWithValue("@MIID", coll_id[i]);
                        cmd.Parameters.AddWithValue("@SOIID", strsoiid);
                        consql.Open();
                        cmd.ExecuteNonQuery();
                        consql.Dispose();
                    }

                    Conn.Dispose();
                }
            }
            else
            {
                Response.Write("<script>alert('No MIs selected!')</script>");
                // SOIID and CTSID are URL-encoded, then JavaScript-string-encoded for the quoted
                // script, so viewMI reopens with the same SOI and CTS.
                Response.Write("<script>window.location.href='../CAT/viewMI.aspx?id=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(strsoiid)) + "&CTSID=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(strCTSID)) + "'</script>");
                return;
            }

            Response.Write("<script>alert('MI(s) removed from SOI')</script>");
            Response.Write("<script>window.location.href='../CAT/viewMI.aspx?id=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(strsoiid)) + "&CTSID=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(strCTSID)) + "'</script>");
        }
    }
}
