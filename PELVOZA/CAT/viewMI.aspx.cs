/*
 * Shows which MIs of a chosen CTS apply to an SOI. When an SOI id is given and CTSID is not "0",
 * it lists every MI of that CTS and marks those that have a SOIMI row for the SOI. Whatever the
 * CTSID, it fills a CTS dropdown and the SOI title heading. A missing or empty id alerts and
 * redirects to the default page before any query runs.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.CAT
{
    public partial class viewMI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request.QueryString["id"];
            string ctsid = Request.QueryString["CTSID"];
            if (string.IsNullOrEmpty(id))
            {
                Response.Write("<script>alert('Error: SOI ID unknown!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            #region If CTS must be chosen
            // A missing CTSID, or "0", which is the dropdown placeholder's value, skips the MI
            // table and leaves Label1 unset.
            if (ctsid != null && ctsid != "0")
            {
                string lbl1 = "";
                SqlConnection Conn = new SqlConnection(CS);
                Conn.Open();
                SqlCommand read1 = new SqlCommand("SELECT * from MI where CTSIDfk=@CTSID");
                read1.Parameters.AddWithValue("@CTSID", ctsid);
                read1.Connection = Conn;
                SqlDataReader sdr1 = read1.ExecuteReader();
                while (sdr1.Read())
                {
                    string ID = sdr1["id"].ToString();
                    string MIID = sdr1["MIID"].ToString();
                    string MIDESC = sdr1["MIDESC"].ToString();
                    string SOIMIID = "";
                    string SOIMIIDSTR = "";

                    // A separate connection is used because Conn's reader is still open during
                    // this per-MI lookup.
                    SqlConnection Conn1 = new SqlConnection(CS);
                    Conn1.Open();
                    // SOIMI links are matched on the MI's MIID column, not on its id.
                    SqlCommand read2 = new SqlCommand("SELECT * from SOIMI where SOIIDFK=@SOIID and MIIDFK=@MIID");
                    read2.Parameters.AddWithValue("@SOIID", id);
                    read2.Parameters.AddWithValue("@MIID", MIID);
                    read2.Connection = Conn1;
                    SqlDataReader sdr2 = read2.ExecuteReader();
                    // If several SOIMI rows match, the last one's SOIMIID is shown, and any
                    // non-empty one sets the Yes marker.
                    while (sdr2.Read())
                    {
                        SOIMIID = sdr2["SOIMIID"].ToString();
                        if (SOIMIID != "")
                        {
                            SOIMIIDSTR = "<div id='doesapply'>Yes</div>";
                        }
                    }
                    Conn1.Dispose();

                    // The visible cells are MIID, the description, the Yes marker and the SOIMIID,
                    // and the MI row id sits in a hidden cell.
                    lbl1 = lbl1 + "<tr><td>" + Server.HtmlEncode(MIID) + "</td><td>" + Server.HtmlEncode(MIDESC) + "</td><td>" + SOIMIIDSTR + "</td><td>" + Server.HtmlEncode(SOIMIID) + "</td><td style='display: none'>" + Server.HtmlEncode(ID) + "</td></tr>";
                }
                Conn.Dispose();
                Label1.Text = lbl1;
            }
            #endregion
            #region Populate CTS
            string drpdwn1 = "";
            // The placeholder's value '0' matches the check above, so choosing it shows no MI
            // table.
            drpdwn1 += "<option value='0'>Select CTS</option>";
            SqlConnection Conn3 = new SqlConnection(CS);
            Conn3.Open();
            // CTS entries are ordered and labelled by CTSAIRFRAMEIku, and CTSID is the option
            // value.
            SqlCommand read3 = new SqlCommand("SELECT * from CTS order by CTSAIRFRAMEIku");
            read3.Connection = Conn3;
            SqlDataReader sdr3 = read3.ExecuteReader();
            while (sdr3.Read())
            {
                string CTSID = sdr3["CTSID"].ToString();
                string CTAIRFRAME = sdr3["CTSAIRFRAMEIku"].ToString();
                drpdwn1 = drpdwn1 + "<option value='" + Server.HtmlEncode(CTSID) + "'>" + Server.HtmlEncode(CTAIRFRAME) + "</option>";
            }
            Conn3.Dispose();
            Label2.Text = drpdwn1;
            #endregion
            #region Populate Label3
            string lbl2 = "";
            SqlConnection Conn4 = new SqlConnection(CS);
            Conn4.Open();
            SqlCommand read4 = new SqlCommand("SELECT * from SOI where soiid=@SOIID");
            read4.Parameters.AddWithValue("@SOIID", id);
            read4.Connection = Conn4;
            SqlDataReader sdr4 = read4.ExecuteReader();
            // An id that matches no SOI leaves the heading empty.
            while (sdr4.Read())
            {
                string SOITITLE = sdr4["SOITITLE"].ToString();
                lbl2 = lbl2 + "<h2 style='text-align: center;'><u>SOI:</u>&nbsp;<i>" + Server.HtmlEncode(SOITITLE) + "</i></h2>";
            }
            Conn4.Dispose();
            Label3.Text = lbl2;
            #endregion
        }
    }
}
