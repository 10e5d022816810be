/*
 * Links the selected MIs to an SOI by adding SOIMI rows. Each of the comma-separated MI ids from
 * the query string is checked against SOIMI for the given SOI. Only missing pairs are inserted,
 * each with the next SOIMIID. The response alerts and returns to viewMI.aspx with the SOI and CTS
 * ids.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class addMItoSOI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            String mimem = Request.QueryString["id"];
            String soiid = Request.QueryString["SOIID"];
            String ctsid = Request.QueryString["CTSID"];

            // Empty entries are removed, so "5,,8" gives two ids. If the id parameter is absent,
            // mimem is null and Split throws.
            string[] splitmis = mimem.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (splitmis.Length > 0)
            {
                for (int i = 0; i < splitmis.Length; i++)
                {
                    String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                    // A connection and reader are created for each MI id and disposed at the end
                    // of that pass.
                    System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
                    myConnection.Open();
                    System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT * from SOIMI where MIIDFK=@miid and SOIIDFK=@soiid");
                    myCommand.Parameters.AddWithValue("@miid", splitmis[i]);
                    myCommand.Parameters.AddWithValue("@soiid", soiid);
                    myCommand.Connection = myConnection;

                    System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

                    // Only MI ids not yet linked to this SOI are inserted; an existing pair is
                    // skipped, so repeating a selection creates no duplicate.
                    if (!myReader.HasRows)
                    {
                        //GET CURRENT MAX SOIMIID
                        int soimiid = 0;

                        // myReader still keeps myConnection busy, so the max-id lookup and the
                        // insert each use a connection of their own.
                        System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
                        myConnection2.Open();
                        // SOIMIID becomes the latest row's value plus one, or 0 for an empty
                        // table. Example: a latest value of 55 gives 56. A second new MI in the
                        // same request then reads 56 and gets 57, because each insert finishes
                        // before the next lookup.
                        System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("SELECT top 1 * from SOIMI order by id desc");
                        myCommand2.Connection = myConnection2;

                        System.Data.SqlClient.SqlDataReader myReader2 = myCommand2.ExecuteReader();

                        while (myReader2.Read())
                        {
                            String maxsoimiid = myReader2["SOIMIID"].ToString();
                            soimiid = Int32.Parse(maxsoimiid);
                            soimiid++;
                        }

                        myConnection2.Dispose();

                        System.Data.SqlClient.SqlConnection myConnection3 = new System.Data.SqlClient.SqlConnection(connectionString);
                        System.Data.SqlClient.SqlCommand myCommand3 = new System.Data.SqlClient.SqlCommand("insert into SOIMI (SOIMIID, SOIIDFK, MIIDFK) values (" + soimiid + ",@soiid,@miid)", myConnection3);
                        myCommand3.Parameters.AddWithValue("@soiid", soiid);
                        myCommand3.Parameters.AddWithValue("@miid", splitmis[i]);
                        myConnection3.Open();
                        myCommand3.ExecuteNonQuery();
                        myConnection3.Dispose();
                    }

                    myConnection.Dispose();
                }
            }
            else
            {
                // With nothing selected, the page alerts and returns without touching the
                // database.
                Response.Write("<script>alert('No MIs selected!')</script>");
                Response.Write("<script>window.location.href='../CAT/viewMI.aspx?id=" + HttpUtility.JavaScriptStringEncode(soiid) + "&CTSID=" + HttpUtility.JavaScriptStringEncode(ctsid) + "'</script>");
                return;
            }
            // Shown whenever at least one id was given, even if every one was already linked.
            Response.Write("<script>alert('MI(s) added to SOI')</script>");
            Response.Write("<script>window.location.href='../CAT/viewMI.aspx?id=" + HttpUtility.JavaScriptStringEncode(soiid) + "&CTSID=" + HttpUtility.JavaScriptStringEncode(ctsid) + "'</script>");
        }
    }
}
