/*
 * Links a set of MIs to a lesson objective through SOIMI2OBJ rows. Each of the comma-separated MI
 * ids in the query string is resolved to the SOIMI rows that join it to the given SOI. Every such
 * SOIMI row that the objective does not yet reference gets a new SOIMI2OBJ row with the next
 * SOIMIOBJID. Each lookup and insert opens its own connection while the outer readers stay open.
 * The response alerts and returns to viewMItoObj.aspx with the lesson, objective and SOI ids.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class addMItoObj : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            String soiitems = Request.QueryString["id"];
            String lessid = Request.QueryString["lessid"];
            String soiid = Request.QueryString["SOIID"];
            String objid = Request.QueryString["OBJID"];

            // RemoveEmptyEntries drops blanks, so "12,,15," yields 12 and 15, while "," yields
            // nothing. A missing id parameter leaves soiitems null, and Split then throws.
            string[] split_soiitems = soiitems.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // An empty selection takes the else branch, which alerts and returns before the
            // success message.
            if (split_soiitems.Length > 0)
            {
                for (int i = 0; i < split_soiitems.Length; i++)
                {
                    String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                    System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
                    myConnection.Open();
                    // An MI with no SOIMI row for this SOI returns no rows here, so it is skipped
                    // without any message.
                    System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SELECT * from SOIMI where soiidfk=@soiid and MIIDFK=@miid");
                    myCommand.Parameters.AddWithValue("@soiid", soiid);
                    myCommand.Parameters.AddWithValue("@miid", split_soiitems[i]);
                    myCommand.Connection = myConnection;

                    System.Data.SqlClient.SqlDataReader myReader = myCommand.ExecuteReader();

                    while (myReader.Read())
                    {
                        String soimiiid = myReader["SOIMIID"].ToString();

                        // A new connection is needed because myReader still holds myConnection. A
                        // SqlConnection without multiple active result sets allows only one open
                        // reader.
                        System.Data.SqlClient.SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(connectionString);
                        myConnection2.Open();
                        System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("SELECT * from SOIMI2OBJ where OBJIDFK=@objid and SOIMIIDFK=@soimiid");
                        myCommand2.Parameters.AddWithValue("@objid", objid);
                        myCommand2.Parameters.AddWithValue("@soimiid", soimiiid);
                        myCommand2.Connection = myConnection2;

                        System.Data.SqlClient.SqlDataReader myReader2 = myCommand2.ExecuteReader();

                        // The insert runs only when this objective and SOIMI pair has no row yet,
                        // so resubmitting the same selection does not add it twice.
                        if (!myReader2.HasRows)
                        {
                            //GET CURRENT MAX SOIMIOBJID
                            int soimiobjid = 0;

                            System.Data.SqlClient.SqlConnection myConnection3 = new System.Data.SqlClient.SqlConnection(connectionString);
                            myConnection3.Open();
                            // SOIMIOBJID becomes one more than the value in the latest row by id,
                            // or 0 when the table is empty.
                            System.Data.SqlClient.SqlCommand myCommand3 = new System.Data.SqlClient.SqlCommand("SELECT top 1 * from SOIMI2OBJ order by id desc");
                            myCommand3.Connection = myConnection3;

                            System.Data.SqlClient.SqlDataReader myReader3 = myCommand3.ExecuteReader();

                            while (myReader3.Read())
                            {
                                String maxSOIMIOBJID = myReader3["SOIMIOBJID"].ToString();
                                soimiobjid = Int32.Parse(maxSOIMIOBJID);
                                soimiobjid++;
                            }

                            myConnection3.Dispose();

                            System.Data.SqlClient.SqlConnection myConnection4 = new System.Data.SqlClient.SqlConnection(connectionString);
                            // Example: with objective 4, SOIMI row 7 for SOI 2 and a latest
                            // SOIMIOBJID of 30, the stored row is (4, 31, 7, 2).
                            System.Data.SqlClient.SqlCommand myCommand4 = new System.Data.SqlClient.SqlCommand("insert into SOIMI2OBJ (OBJIDFK, SOIMIOBJID, SOIMIIDFK, SOIIDFK) values (@objid," + soimiobjid + ",@soimiid,@soiid)", myConnection4);
                            myCommand4.Parameters.AddWithValue("@objid", objid);
                            myCommand4.Parameters.AddWithValue("@soimiid", soimiiid);
                            myCommand4.Parameters.AddWithValue("@soiid", soiid);
                            myConnection4.Open();
                            myCommand4.ExecuteNonQuery();
                            myConnection4.Dispose();
                        }
                        // Closed here for every SOIMI row, whether or not an insert ran.
                        myConnection2.Dispose();
                    }

                    myConnection.Dispose();
                }
            }
            else
            {
                Response.Write("<script>alert('No MIs selected!')</script>");
                Response.Write("<script>window.location.href='../CAT/viewMItoObj.aspx?lessid=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=" + HttpUtility.JavaScriptStringEncode(objid) + "&soiid=" + HttpUtility.JavaScriptStringEncode(soiid) + "'</script>");
                return;
            }

            // This message appears whenever at least one id was given, even if every selected MI
            // was skipped.
            Response.Write("<script>alert('MI(s) added to Objective')</script>");
            Response.Write("<script>window.location.href='../CAT/viewMItoObj.aspx?lessid=" + HttpUtility.JavaScriptStringEncode(lessid) + "&objid=" + HttpUtility.JavaScriptStringEncode(objid) + "&soiid=" + HttpUtility.JavaScriptStringEncode(soiid) + "'</script>");
        }
    }
}
