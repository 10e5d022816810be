/*
 * Renders a page for one CTS record chosen by the id query value: its header cells, its MI item
 * rows, a dropdown of every CTS ordered by airframe, and edit controls shown only to members whose
 * catroles value is "1". Page_Load builds each part in turn from the same configured connection
 * string. Each query opens and disposes its own connection. The built HTML strings go into Label1
 * through Label5 for the markup to emit. A null session user name ends the request with a script
 * alert and redirect before any database work.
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
    public partial class CTS : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                // Returning here skips every query, so none of the labels is filled.
                return;
            }


            // A missing id falls back to "0", which the check below treats as no selection, so
            // only the dropdown and the role controls are built.
            string szselid = Request.QueryString["id"] ?? "0";

            //Connection string
            string conString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            if (szselid != "0")
            {

                string szData4 = "";

                //Connection string
                SqlConnection con4 = new SqlConnection(conString);
                con4.Open();

                SqlCommand cmd4;

                cmd4 = new SqlCommand("SELECT * from CTS where CTSID=@id");
                cmd4.Parameters.AddWithValue("@id", szselid);
                cmd4.Connection = con4;
                SqlDataReader rdr4 = cmd4.ExecuteReader();

                // Each pass overwrites szData4, so if several CTS rows share the id only the last
                // one's cells are shown; with no matching row it stays empty.
                while (rdr4.Read())
                {
                    string airframe = rdr4["CTSAIRFRAMEIku"].ToString();
                    string szCTSRELEASEDATE = rdr4["CTSRELEASEDATE"].ToString();

                    // A NULL column reads as an empty string, since DBNull prints as "", so it is
                    // left blank instead of reaching DateTime.Parse, which would throw.
                    if (szCTSRELEASEDATE != "")
                    {
                        // Reformats to two-digit month, two-digit day and four-digit year; parsing
                        // uses the server's current culture, so the stored text must match it.
                        szCTSRELEASEDATE = DateTime.Parse(szCTSRELEASEDATE).ToString("MM/dd/yyyy");
                    }


                    szData4 = "<td>" + HttpUtility.HtmlEncode(szselid) + "</td><td>" + airframe + "</td><td>" + szCTSRELEASEDATE + "</td>";

                }

                con4.Dispose();


                string szData5 = "";

                SqlConnection con5 = new SqlConnection(conString);
                con5.Open();

                SqlCommand cmd5;

                cmd5 = new SqlCommand("SELECT * from MI where CTSIDfk=@id");
                cmd5.Parameters.AddWithValue("@id", szselid);
                cmd5.Connection = con5;
                SqlDataReader rdr5 = cmd5.ExecuteReader();

                // Rows are appended, giving one table row per MI record whose CTSIDfk equals the
                // selected id; the third cell keeps the row id in the table without displaying it.
                while (rdr5.Read())
                {
                    string id = rdr5["id"].ToString();
                    string MIID = rdr5["MIID"].ToString();
                    string MIDESC = rdr5["MIDESC"].ToString();
                    szData5 = szData5 + "<tr><td>" + MIID + "</td><td>" + HttpUtility.HtmlEncode(MIDESC) + "</td><td style='display: none'>" + id + "</td></tr>";
                }

                con5.Dispose();



                // The labels are set only inside this branch, so with id "0" Label1 and Label2
                // keep whatever the markup gives them.
                Label1.Text = szData4; 
                Label2.Text = szData5;

                
            }



            string szSelect = "";

            // The placeholder's value 0 matches the default id used above for no selection.
            szSelect = szSelect + "<option value='0'>Select CTS</option>"; 



            //Connection string
            SqlConnection con2 = new SqlConnection(conString);
            con2.Open();

            SqlCommand cmd2;

            cmd2 = new SqlCommand("SELECT * from CTS order by CTSAIRFRAMEIku");
            cmd2.Connection = con2;
            SqlDataReader rdr2 = cmd2.ExecuteReader();

            while (rdr2.Read())
            {
                string CTSID = rdr2["CTSID"].ToString();
                string CTSAIRFRAMEIku = rdr2["CTSAIRFRAMEIku"].ToString();
                // Each option's value is the CTSID, the same key that the id query value is
                // matched against in the CTS query above.
                szSelect = szSelect + "<option value=" + CTSID + ">" + CTSAIRFRAMEIku + "</option>";
            }

            con2.Dispose();

            Label3.Text = szSelect;

            
            string szData3 = "";
            string szData6 = "";

            // Only UserName was checked at the top, so UserID must also be in the session;
            // ToString throws if it is null.
            string currMemID = Session["UserID"].ToString();

            SqlConnection cs = new SqlConnection(conString);

            SqlCommand cmds;


            cmds = new SqlCommand("SELECT * from Members where id=@id");
            cmds.Parameters.AddWithValue("@id", currMemID);
            cmds.Connection = cs;
            cs.Open();

            SqlDataReader rdrs = cmds.ExecuteReader();

            // Controls are added only for a matching member row with catroles "1"; with no row or
            // any other value, Label4 and Label5 are never set.
            while (rdrs.Read())
            {
                string catroles = rdrs["catroles"].ToString();

                if (catroles == "1")
                {
                    szData3 = szData3 + "<a id='editlink' href='../CAT/EditCTS.aspx'>(edit list)</a>";
                    Label4.Text = szData3;

                    szData6 = szData6 + "<button class='button' onclick='addMI()'>Add New</button>&nbsp;";
                    szData6 = szData6 + "<button class='button' onclick='editdata()'>Edit Row</button>&nbsp;";
                    szData6 = szData6 + "<button class='button' onclick='deletedata()'>Delete Row</button>&nbsp;";
                    szData6 = szData6 + "<button class='button' onclick='importdata()'>Import</button>";

                    Label5.Text = szData6;
                }

            }

            cs.Dispose();



        }
    }
}
