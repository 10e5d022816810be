/*
 * Reads every Lesson row in id order and writes it as one plain-text response: fields are joined
 * by '|' and records by '~'. For each row, the revision, media, status and classification ids are
 * turned into display text. Each of these lookups runs as its own query on its own connection
 * while the outer reader stays open. Dates are rewritten as MM/dd/yyyy. The six airframe flags
 * become a strip of read-only checkboxes. The raw lookup ids and the row id go at the end of each
 * record, so the client gets both the display text and the keys.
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
    public class getLessonData : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string result = "";
            // The same connection string is reused for the outer query and for every nested lookup
            // connection below.
            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            SqlConnection con = new SqlConnection(cs);
            con.Open();

            // The ORDER BY fixes the order of the '~'-separated records that the client receives.
            SqlCommand cmd = new SqlCommand("SELECT * from Lesson order by id");
            cmd.Connection = con;

            SqlDataReader dr = cmd.ExecuteReader();
   
            while (dr.Read())
            {
                string id = dr["id"].ToString();
                string lessid = dr["LESSID"].ToString();
                string lessnumber = dr["LESSNUMBER"].ToString();
                string lessontitle = dr["LESSTITLE"].ToString();
                string revid = dr["LESSREV"].ToString();
                 // The default is an empty string, so a NULL or empty LESSREV (DBNull.ToString()
                 // gives "") skips the lookup and leaves an empty revision field.
                 string rev = "";
                if (revid != "")
                {
                    // The outer reader dr still holds con, so the lookup opens a second
                    // connection. If several REVIku rows match, the last one read wins; if none
                    // match, rev stays "".
                    SqlConnection con2 = new SqlConnection(cs);
                    con2.Open();

                    SqlCommand cmd2 = new SqlCommand("SELECT * from REVIku where id=@id");
                    cmd2.Parameters.AddWithValue("@id", revid);
                    cmd2.Connection = con2;

                    SqlDataReader dr2 = cmd2.ExecuteReader();
                    while (dr2.Read())
                    {
                        rev = dr2["REV"].ToString();
                      
                    }
                    con2.Dispose();
                }
                string revdate = dr["REVDATE"].ToString();
                if (revdate != "")
                {
                    // DateTime.Parse uses the server's current culture. For example, "3/5/2021
                    // 12:00:00 AM" becomes "03/05/2021". Text that cannot be parsed throws and
                    // ends the whole response.
                    DateTime start_date = DateTime.Parse(revdate);
                    revdate = start_date.ToString("MM/dd/yyyy");
                }

                string mediaid = dr["MEDIAIku"].ToString();
                string media = "";
                if (mediaid != "")
                {
                    // The media lookup follows the same pattern as the revision lookup: a separate
                    // connection, the last matching row wins, and "" when nothing matches.
                    SqlConnection con3 = new SqlConnection(cs);
                    con3.Open();

                    SqlCommand cmd3 = new SqlCommand("SELECT * from MEDIAIku where id=@id");
                    cmd3.Parameters.AddWithValue("@id", mediaid);
                    cmd3.Connection = con3;

                    SqlDataReader dr3 = cmd3.ExecuteReader();
                    while (dr3.Read())
                    {
                        media = dr3["MEDIA"].ToString();
                      
                    }
                    con3.Dispose();
                }

                string feadate = dr["FEADATE"].ToString();
                if (feadate != "")
                {
                    // Reformatted in the same way as REVDATE; an empty value stays empty.
                    feadate = DateTime.Parse(feadate).ToString("MM/dd/yyyy");
                }

                string statusid = dr["STATUS"].ToString();
                string status = "";
                if (statusid != "")
                {
                    // The status id is resolved through STATUSIku on its own connection; the text
                    // of the last matching row is kept.
                    SqlConnection con4 = new SqlConnection(cs);
                    con4.Open();

                    SqlCommand cmd4 = new SqlCommand("SELECT * from STATUSIku where id=@id");
                    cmd4.Parameters.AddWithValue("@id", statusid);
                    cmd4.Connection = con4;

                    SqlDataReader dr4 = cmd4.ExecuteReader();
                    while (dr4.Read())
                    {
                        status = dr4["STATUS"].ToString();
                      
                    }
                    con4.Dispose();
                }


                string classificationid = dr["CLASSIFICATION"].ToString();
                string classification = "";
                if (classificationid != "")
                {
                    // The classification id is resolved through the CLASSIFICATION table; the
                    // table and its text column share a name.
                    SqlConnection con5 = new SqlConnection(cs);
                    con5.Open();

                    SqlCommand cmd5 = new SqlCommand("SELECT * from CLASSIFICATION where id=@id");
                    cmd5.Parameters.AddWithValue("@id", classificationid);
                    cmd5.Connection = con5;

                    SqlDataReader dr5 = cmd5.ExecuteReader();
                    while (dr5.Read())
                    {
                        classification = dr5["CLASSIFICATION"].ToString();
                      
                    }
                    con5.Dispose();
                }

                string icwl = dr["ICWL"].ToString();
                // An ICWL of 0 is sent as a blank field rather than the digit.
                if (icwl == "0") {
                    icwl = "";
                }
                string duration = dr["LESS_DURATION"].ToString();
                string note = dr["LESSNOTE"].ToString();
                string mesl = dr["MESL"].ToString();
                // af collects the checkbox HTML for all six airframe columns in a fixed order.
                // Each box has onclick='return false;', so the user cannot toggle it and it only
                // shows the stored value.
                string af = "";
                 
                string hc130j = dr["HC130J"].ToString();
                // A SQL bit read through the reader converts to "True" or "False", and NULL
                // converts to "". Only "True" renders a checked box; every other value renders an
                // unchecked one.
                if (hc130j == "True")
                {
                   af += "<input type='checkbox' id='HC130J' name='HC130J' onclick='return false;' checked><label for='HC130J'>&nbsp;HC130J</label>";
                 
                }
                else
                {
                   af += "<input type='checkbox' id='HC130J' name='HC130J' onclick='return false;' ><label for='HC130J'>&nbsp;HC130J</label>";
                 
                 }

                string mc130j = dr["MC130J"].ToString();
                if (mc130j == "True")
                {
                    // Every airframe after the first is preceded by four non-breaking spaces to
                    // separate the boxes visually.
                    af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='MC130J' name='MC130J' onclick='return false;' checked><label for='MC130J'>&nbsp;MC130J</label>";
                 }
                else
                {
                    af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='MC130J' name='MC130J' onclick='return false;' ><label for='MC130J'>&nbsp;MC130J</label>";
                 }
                string uh1n = dr["UH1N"].ToString();
                if (uh1n == "True")
                {
                   af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='UH1N' name='UH1N' onclick='return false;' checked><label for='UH1N'>&nbsp;UH1N</label>";
                }
                else
                {
                  af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='UH1N' name='UH1N' onclick='return false;' ><label for='UH1N'>&nbsp;UH1N</label>";
                }
                string hh60 = dr["HH60"].ToString();
                if (hh60 == "True")
                {
                   af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='HH60' name='HH60' onclick='return false;' checked><label for='HH60'>&nbsp;HH60</label>";
                 }
                else
                {
                   af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='HH60' name='HH60' onclick='return false;' ><label for='HH60'>&nbsp;HH60</label>";
                  }
                string cv22 = dr["CV22"].ToString();
                if (cv22 == "True")
                {
                   af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='CV22' name='CV22' onclick='return false;' checked><label for='CV22'>&nbsp;CV22</label>";
                 }
                else
                {
                   af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='CV22' name='CV22' onclick='return false;' ><label for='CV22'>&nbsp;CV22</label>";
             }
                string ftrucker = dr["FTRUCKER"].ToString();
                if (ftrucker == "True")
                {
                af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='FTRUCKER' name='FTRUCKER' onclick='return false;' checked><label for='FTRUCKER'>&nbsp;FT RUCKER</label>";
                 }
                else
                {
                af += "&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='FTRUCKER' name='FTRUCKER' onclick='return false;' ><label for='FTRUCKER'>&nbsp;FT RUCKER</label>";
                 }

                // Each record has 25 fields in this order: display fields at indexes 0–13, the six
                // raw airframe flags at 14–19, the four lookup ids at 20–23 and the row id at 24.
                // A client that splits on '|' depends on this position order.
                result = result + lessid + "|" + lessnumber + "|" + lessontitle + "|" + rev + "|" + revdate + "|" + media
				    + "|" + feadate + "|" + status + "|" + classification + "|" + icwl + "|" + duration + "|" + note
				    + "|" + mesl + "|" + af + "|" + hc130j + "|" + mc130j + "|" + uh1n + "|" + hh60 + "|" + cv22 + "|" + ftrucker
				    + "|" + revid + "|" + mediaid + "|" + statusid + "|" + classificationid + "|" + id + "~";
            }
            // Removes the trailing '~' so splitting does not produce an empty last record. When
            // there are no rows, the response is an empty string.
            result = result.TrimEnd('~');
            Response.Write(result);
            con.Dispose();





        }
    }
}
