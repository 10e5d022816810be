/*
 * Shows one SOI selected by the id query string, the lessons linked to it, and a dropdown of
 * lessons not yet linked. For any id it also builds a dropdown of all SOIs, and it adds edit
 * controls for users whose catroles is "1". When id is missing it defaults to "0", and only the
 * SOI dropdown and the role controls are built. Lesson rows come from a chain of lookups: SOILESS
 * to LESSON, then REVIku for the revision text and STATUSIKU for the status text. Each lookup uses
 * its own connection while the outer reader stays open, and every result is written as HTML into a
 * label.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PELVOZA.CAT
{
    public partial class SOI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            // A missing id becomes "0", which the check below treats as no SOI selected.
            string id2 = Request.QueryString["id"] ?? "0";

            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            #region Display SOI
            if (id2 != "0")
            {
                string strlabel1 = "";
                SqlConnection conn = new SqlConnection(CS);
                conn.Open();
                SqlCommand read = new SqlCommand("SELECT * from SOI where SOIID=@SOIID");
                read.Parameters.AddWithValue("@SOIID", id2);
                read.Connection = conn;
                SqlDataReader sdr = read.ExecuteReader();

                // strlabel1 is reassigned rather than appended, so if several rows matched only
                // the last one would remain. A non-empty SOIDate is parsed with DateTime.Parse and
                // rewritten as MM/dd/yyyy, and an empty one stays blank.
                while (sdr.Read())
                {
                    string soititle = sdr["SOITitle"].ToString();
                    string soidate = sdr["SOIDate"].ToString();
                    if (soidate != "")
                    {
                        DateTime dt = DateTime.Parse(soidate);
                        soidate = dt.ToString("MM/dd/yyyy");
                    }
                    strlabel1 = "<td>" + id2 + "</td><td>" + HttpUtility.HtmlEncode(soititle) + "</td><td>" + soidate + "</td>";
                }

                conn.Dispose();
                Label1.Text = strlabel1;
                #endregion
                #region Display SOI Lesson

                string strlabel2 = "";
                SqlConnection conn1 = new SqlConnection(CS);
                conn1.Open();
                // Each SOILESS row links this SOI to one lesson through LESSIDFK.
                SqlCommand read1 = new SqlCommand("SELECT * from SOILESS where SOIIDfk=@SOIID");
                read1.Parameters.AddWithValue("@SOIID", id2);
                read1.Connection = conn1;
                SqlDataReader sdr1 = read1.ExecuteReader();

                while (sdr1.Read())
                {
                    string SOILessID = sdr1["id"].ToString();
                    string lessonid = sdr1["LESSIDFK"].ToString();
                    // A blank LESSIDFK is sent as "0", so that link can only find a LESSON row
                    // whose LESSID is 0.
                    if (lessonid == "")
                    {
                        lessonid = "0";
                    }

                    // A new connection is needed here because conn1's reader is still open.
                    SqlConnection conn2 = new SqlConnection(CS);
                    conn2.Open();
                    SqlCommand read2 = new SqlCommand("SELECT * from LESSON where LESSID=@LESSID");
                    read2.Parameters.AddWithValue("@LESSID", lessonid);
                    read2.Connection = conn2;
                    SqlDataReader sdr2 = read2.ExecuteReader();

                    while (sdr2.Read())
                    {
                        string lessnum = sdr2["LESSNUMBER"].ToString();
                        string lesstitle = sdr2["LESSTITLE"].ToString();
                        string lessrev = sdr2["LESSREV"].ToString();
                        // A blank LESSREV is looked up as id "1". When REVIku has a matching row,
                        // its REV text replaces the id; otherwise the id itself is shown. For
                        // example, LESSREV 3 with no REVIku row 3 displays "3".
                        if (lessrev == "")
                        {
                            lessrev = "1";
                        }

                        SqlConnection conn3 = new SqlConnection(CS);
                        conn3.Open();
                        SqlCommand read3 = new SqlCommand("SELECT * from REVIku where id=@id");
                        read3.Parameters.AddWithValue("@id", lessrev);
                        read3.Connection = conn3;
                        SqlDataReader sdr3 = read3.ExecuteReader();
                        while (sdr3.Read())
                        {
                            lessrev = sdr3["REV"].ToString();
                        }
                        conn3.Dispose();

                        string lessdate = sdr2["REVDATE"].ToString();
                        if (lessdate != "")
                        {
                            lessdate = DateTime.Parse(lessdate).ToString("MM/dd/yyyy");
                        }

                        // The status works like the revision: the STATUS id is replaced by
                        // STATUSIKU.STATUS when a row matches. A blank status is shown blank and
                        // no lookup is made.
                        string lessstatus = sdr2["STATUS"].ToString();
                        if (lessstatus != "")
                        {
                            SqlConnection conn4 = new SqlConnection(CS);
                            conn4.Open();
                            SqlCommand read4 = new SqlCommand("SELECT * from STATUSIKU where id=@id");
                            read4.Parameters.AddWithValue("@id", lessstatus);
                            read4.Connection = conn4;
                            SqlDataReader sdr4 = read4.ExecuteReader();
                            while (sdr4.Read())
                            {
                                lessstatus = sdr4["STATUS"].ToString();
                            }
                            conn4.Dispose();
                        }


                        // The hidden last cell holds the SOILESS row id, not the lesson id, so
                        // each row identifies the link itself.
                        strlabel2 = strlabel2 + "<tr><td>" + HttpUtility.HtmlEncode(lessnum) + "</td><td>" + HttpUtility.HtmlEncode(lesstitle) + "</td><td>" + lessrev + "</td><td>" + lessdate + "</td><td>" + lessstatus + "</td><td style='display: none'>" + SOILessID + "</td></tr>";
                    }

                    conn2.Dispose();
                }

                conn1.Dispose();
                Label2.Text = strlabel2;
                #endregion
                #region Populate Lesson
                string strlabel3 = "";
                strlabel3 += "<option value='0'>Select Lesson</option>";

                SqlConnection Conn3 = new SqlConnection(CS);
                Conn3.Open();
                // All lessons are read without a filter. The per-lesson query below removes those
                // already linked to this SOI.
                SqlCommand read36 = new SqlCommand("SELECT * from Lesson");
                read36.Connection = Conn3;
                SqlDataReader sdr36 = read36.ExecuteReader();

                while (sdr36.Read())
                {
                    string id = sdr36["id"].ToString();
                    string lessonID = sdr36["lessid"].ToString();
                    string LESSNUM = sdr36["LESSNUMBER"].ToString();
                    string LESSTITLE = sdr36["LESSTITLE"].ToString();

                    SqlConnection Conn4 = new SqlConnection(CS);
                    Conn4.Open();
                    // One query runs per lesson, because the outer reader holds Conn3.
                    SqlCommand read37 = new SqlCommand("SELECT * from SOILESS where SOIIDfk=@SOIID and LESSIDfk=@LESSID");
                    read37.Parameters.AddWithValue("@SOIID", id2);
                    read37.Parameters.AddWithValue("@LESSID", lessonID);
                    read37.Connection = Conn4;
                    SqlDataReader sdr37 = read37.ExecuteReader();

                    // Only the presence of a SOILESS link matters, so its rows are never read.
                    // Lessons with no link to this SOI become options.
                    if (!sdr37.HasRows)
                    {
                        // The option value is lessid, the same value compared against LESSIDfk
                        // above.
                        strlabel3 = strlabel3 + "<option value=" + lessonID + ">" + HttpUtility.HtmlEncode(LESSNUM) + " | " + HttpUtility.HtmlEncode(LESSTITLE) + "</option>";
                    }
                    Conn4.Dispose();
                }
                Conn3.Dispose();
                Label4.Text = strlabel3;
                #endregion
            }
            #region Populate SOI
            // This dropdown is built whether or not an SOI was displayed above, so the SOI chooser
            // is always available after the session check.
            string strlabel4 = "";
            strlabel4 += "<option value='0'>Select SOI</option>";

            SqlConnection Conn9 = new SqlConnection(CS);
            Conn9.Open();
            SqlCommand read9 = new SqlCommand("SELECT * from SOI order by SOITitle");
            read9.Connection = Conn9;
            SqlDataReader sdr9 = read9.ExecuteReader();

            while (sdr9.Read())
            {
                string SOIID = sdr9["SOIID"].ToString();
                string SOITITLE = sdr9["SOITitle"].ToString();

                // The option value is SOIID, and the visible text is the HTML-encoded title.
                strlabel4 = strlabel4 + "<option value=" + SOIID + ">" + HttpUtility.HtmlEncode(SOITITLE) + "</option>";
            }
            Conn9.Dispose();
            Label3.Text = strlabel4;
            #endregion
            #region Read Roles
            string divstr = "";
            string divstr2 = "";
            string divstr3 = "";
            // UserID is expected in session alongside the UserName checked at the top.
            string strid = Session["UserID"].ToString();
            SqlConnection conns = new SqlConnection(CS);
            conns.Open();
            SqlCommand reads = new SqlCommand("SELECT * from Members where id=@id");
            reads.Parameters.AddWithValue("@id", strid);
            reads.Connection = conns;
            SqlDataReader sdrs = reads.ExecuteReader();

            while (sdrs.Read())
            {
                string role = sdrs["catroles"].ToString();
                // Only catroles "1" gets the edit-list link, the MI button and the Add Lesson and
                // Dissociate buttons. For any other role, Label5, Label6 and Label7 keep their
                // markup defaults.
                if (role == "1")
                {
                    divstr = divstr + "<a class='editlink' href='../CAT/EditSOI.aspx'>(edit list)</a>";
                    divstr2 = divstr2 + "<br /><br /><button class='button' onclick='viewMI()'>Add / View MIs</button><br /><br />";
                    Label5.Text = divstr;
                    Label6.Text = divstr2;
                    divstr3 = divstr3 + "<button class='button' onclick='addLesson()'>Add Lesson</button>&nbsp;";
                    divstr3 = divstr3 + "<button class='button' onclick='deletedata()'>Dissociate</button><br /><br />";
                    Label7.Text = divstr3;
                }
            }
            conns.Dispose();
            #endregion
        }
    }
}
