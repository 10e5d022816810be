/*
 * Renders the SOI maintenance page for users whose MEMBERS row has catroles "1". It first checks
 * the session and the role, then builds an HTML table of every SOI row, plus two identical sets of
 * option lists: one for statuses and one for airframes. Each SOI row's status id and airframe id
 * are turned into display names by a separate query per row against STATUSIku and AIRFRAMEIku. All
 * markup is built as strings and assigned to the Label controls, so the page relies on those
 * labels emitting their Text as HTML. editSOIrow sends the browser back here after saving, so each
 * reload shows the current table.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using System.Web.Security;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.WebControls.WebParts;
using System.Security;
using System.Security.Permissions;


namespace PELVOZA.CAT
{
    public partial class EditSOI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string TableContent = "";
            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // Without a UserID in session the page writes an alert and a client-side redirect and
            // stops, so no database query runs.
            if (Session["UserID"] == null)
            {
                Response.Write("<script>alert('Access Denied!')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            string session = Session["UserID"].ToString();
            SqlConnection con1 = new SqlConnection(cs);
            con1.Open();
            // The session value is sent as a parameter, so the stored id is compared as data
            // rather than spliced into the SQL text.
            SqlCommand com5 = new SqlCommand("SELECT * from MEMBERS where id=@id");
            com5.Parameters.AddWithValue("@id", session);
            com5.Connection = con1;
            SqlDataReader reader1 = com5.ExecuteReader();
            while (reader1.Read())
            {
                string catroles = reader1["catroles"].ToString();

                // Any role value other than the exact text "1" denies access. A NULL column reads
                // back as DBNull, whose ToString is "", so it is denied too.
                if (catroles != "1")
                {
                    Response.Write("<script>alert('Access Denied!')</script>");
                    Response.Write("<script>window.location.href='../Default.aspx'</script>");
                    // The connection is disposed here because this early return skips the Dispose
                    // call after the loop.
                    con1.Dispose();
                    return;
                }
            }
            con1.Dispose();

            SqlConnection con = new SqlConnection(cs);
            con.Open();
            // Rows are read in id order, so the table lists SOIs in that order.
            SqlCommand com = new SqlCommand("SELECT * from SOI order by id");
            com.Connection = con;
            SqlDataReader reader = com.ExecuteReader();
            while (reader.Read())
            {
                string id = reader["id"].ToString();
                string sid = reader["SOIID"].ToString();
                string title = reader["SOITITLE"].ToString();
                string status = reader["SOISTATUS"].ToString();
                string statusname = "";
                // An empty status means the column was blank or NULL; no lookup runs and the
                // Status cell stays empty.
                if (status != "")
                {
                    // A fresh connection is opened for the lookup because the outer reader still
                    // holds con. A connection without multiple active result sets allows only one
                    // open reader.
                    SqlConnection con1x = new SqlConnection(cs);
                    con1x.Open();
                    SqlCommand com1x = new SqlCommand("SELECT * from STATUSIku where id=@id");
                    com1x.Parameters.AddWithValue("@id", status);
                    com1x.Connection = con1x;
                    SqlDataReader reader1x = com1x.ExecuteReader();
                    // If several STATUSIku rows share the id, the last one read wins; if none
                    // match, statusname stays empty.
                    while (reader1x.Read())
                    {
                        statusname = reader1x["STATUS"].ToString();
                    }

                    con1x.Dispose();
                }
                string soidate = reader["SOIDATE"].ToString();
                if (soidate != "")
                {
                    // DateTime.Parse follows the server's current culture and throws on text it
                    // cannot read. The result is rewritten as month/day/four-digit year.
                    soidate = (DateTime.Parse(soidate)).ToString("MM/dd/yyyy");
                }
                string airframe = reader["SOIAIRFRAMEIku"].ToString();
                string airframename = "";
                if (airframe != "")
                {
                    SqlConnection con1x = new SqlConnection(cs);
                    con1x.Open();
                    SqlCommand com1x = new SqlCommand("SELECT * from AIRFRAMEIku where AIRFRAMEID=@airframeid");
                    com1x.Parameters.AddWithValue("@airframeid", airframe);
                    com1x.Connection = con1x;
                    SqlDataReader reader1x = com1x.ExecuteReader();
                    while (reader1x.Read())
                    {
                        airframename = reader1x["AIRFRAME"].ToString();
                    }

                    con1x.Dispose();
                }
                string note = reader["SOINOTE"].ToString();

                // Each row gets nine cells: six visible, then three hidden cells holding the raw
                // status id, airframe id and row id, so those ids travel with the row without
                // being shown.
                TableContent = TableContent + "<tr><td>" + HttpUtility.HtmlEncode(sid) + "</td><td>" + HttpUtility.HtmlEncode(title) + "</td><td>" + soidate + "</td><td>" + HttpUtility.HtmlEncode(statusname) + "</td><td>" + HttpUtility.HtmlEncode(airframename) + "</td><td>" + HttpUtility.HtmlEncode(note) + "</td><td style='display: none'>" + status + "</td><td style='display: none'>" + airframe + "</td><td style='display: none'>" + id + "</td></tr>";


            }
            con.Dispose();

            // The table body is assigned once after the loop; with no SOI rows the label gets an
            // empty string.
            Label1.Text = TableContent;

            string selectstatus = "";
            // The leading option has an empty value, so a form posting it unchanged sends an empty
            // string.
            selectstatus += "<option value=''>Select Status</option>";
            SqlConnection con2 = new SqlConnection(cs);
            con2.Open();
            SqlCommand com2 = new SqlCommand("SELECT * from STATUSIku");
            com2.Connection = con2;
            SqlDataReader reader2 = com2.ExecuteReader();
            while (reader2.Read())
            {
                string statusid1 = reader2["id"].ToString();
                string statusdesc = reader2["STATUS"].ToString();

                // Each status becomes one option whose value is the STATUSIku id and whose text is
                // its description.
                selectstatus = selectstatus + "<option value=" + statusid1 + ">" + statusdesc + "</option>";


            }

            con2.Dispose();


            // The same status markup goes into two labels, so two places on the page offer
            // identical choices.
            Label2.Text = selectstatus;
            Label4.Text = selectstatus;


            string selectairframe = "";
            selectairframe += "<option value=''>Select Airframe</option>";
            SqlConnection con3 = new SqlConnection(cs);
            con3.Open();
            SqlCommand com3 = new SqlCommand("SELECT * from AIRFRAMEIku");
            com3.Connection = con3;
            SqlDataReader reader3 = com3.ExecuteReader();
            while (reader3.Read())
            {
                string airframeid = reader3["AIRFRAMEID"].ToString();
                string airframedesc = reader3["AIRFRAME"].ToString();

                selectairframe = selectairframe + "<option value=" + airframeid + ">" + airframedesc + "</option>";


            }

            con3.Dispose();


            // As with statuses, one airframe option list feeds two labels.
            Label3.Text = selectairframe;
            Label5.Text = selectairframe;
        }
    }
}
