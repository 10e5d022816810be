/*
 * Removes the links between one objective and a set of MIs within an SOI. The id query string
 * holds comma-separated MI ids. For each id, the SOIMI rows for that SOI and MI are found, and any
 * SOIMI2OBJ row joining one of those SOIMI ids to OBJID is deleted. The page then alerts and
 * redirects back to viewMItoObj.aspx with the lesson, objective and SOI ids. When no ids are
 * given, it alerts that none were selected and redirects there without deleting anything.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;

namespace PELVOZA.CAT
{
    public partial class removeMIfromObj : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id value must be present, because Split is called on it directly.
            string strcollectid = Request.QueryString["id"];
            string strlessid = Request.QueryString["lessid"];
            string strsoiid = Request.QueryString["SOIID"];
            string strobjid = Request.QueryString["OBJID"];

            string id = "";

                // RemoveEmptyEntries means "3,,5," yields two MI ids, while a value of only commas
                // yields none and takes the no-selection branch.
                string[] coll_id = strcollectid.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                if (coll_id.Length != 0)
                {
                    for (int i = 0; i < coll_id.Length; i++)
                    {
                        string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                        SqlConnection Conn = new SqlConnection(CS);
                        Conn.Open();
                        SqlCommand readMI = new SqlCommand("SELECT * from SOIMI where soiidfk=@SOIID and MIIDFK=@MIID");
                        readMI.Parameters.AddWithValue("@SOIID", strsoiid);
                        readMI.Parameters.AddWithValue("@MIID", coll_id[i]);
                        readMI.Connection = Conn;
                        SqlDataReader sdrSOIMI = readMI.ExecuteReader();
                        // An MI can match more than one SOIMI row for the SOI, and each one's
                        // objective links are handled in turn. Each gets a new connection because
                        // Conn's reader is still open.
                        while (sdrSOIMI.Read())
                        {
                            id = sdrSOIMI["SOIMIID"].ToString();
                            SqlConnection Conn1 = new SqlConnection(CS);
                            Conn1.Open();
                            SqlCommand read = new SqlCommand("SELECT * from SOIMI2OBJ where OBJIDFK=@OBJID and SOIMIIDFK=@SOIMIID");
                            read.Parameters.AddWithValue("@OBJID", strobjid);
                            read.Parameters.AddWithValue("@SOIMIID", id);
                            read.Connection = Conn1;
                            SqlDataReader sdr = read.ExecuteReader();
                            // The existence check only decides whether to issue the DELETE, and
                            // the DELETE removes every link row matching the objective and SOIMI
                            // id.
                            if (sdr.HasRows)
                            {
                                SqlConnection consql = new SqlConnection(CS);
                                SqlCommand cmd = new SqlCommand("DELETE FROM SOIMI2OBJ WHERE OBJIDFK=@OBJID and SOIMIIDFK=@SOIMIID", consql);
                                cmd.Parameters.AddWithValue("@OBJID", strobjid);
                                cmd.Parameters.AddWithValue("@SOIMIID", id);
                                consql.Open();
                                cmd.ExecuteNonQuery();
                                consql.Dispose();
                            }

                            Conn1.Dispose();
                        }

                        Conn.Dispose();
                    }
                }
                else
                {
                    Response.Write("<script>alert('No MIs selected!')</script>");
                    // Each value is URL-encoded for the link and then JavaScript-string-encoded,
                    // because it sits inside a quoted script string.
                    Response.Write("<script>window.location.href='../CAT/viewMItoObj.aspx?lessid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strlessid)) + "&objid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strobjid)) + "&soiid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strsoiid)) + "'</script>");
                    return;
                }
            Response.Write("<script>alert('MI(s) removed from Objective')</script>");
            Response.Write("<script>window.location.href='../CAT/viewMItoObj.aspx?lessid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strlessid)) + "&objid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strobjid)) + "&soiid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strsoiid)) + "'</script>");         
        }
    }
}
