/*
 * Renders one calendar event, selected by the id query value, in two ways: a details table in
 * Label1 and the fields of an edit form in Label2. Dates are parsed from the stored values and
 * shown as long dates in the table and as MM/dd/yyyy text in the form. The creator's member id
 * and, when present, the last modifier's id are resolved to "first last (username)" through extra
 * MEMBERS queries, each on its own connection. Time Off events get a read-only title and a hidden
 * event type, while other types get an editable title and a select of fixed event types.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.calendar
{
    public partial class showeventdata : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request.QueryString["id"];
            // ht collects the details table and hf the edit form fields. Both stay empty when no
            // event matches, leaving both labels blank.
            string ht = "";
            string hf = "";
            string connectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connectionString);
            cnn.Open();
            SqlCommand command = new SqlCommand("SELECT * from CALEVENTS where id=@id");
            // A missing id is bound as NULL, which matches no row.
            command.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
            command.Connection = cnn;
            SqlDataReader reader = command.ExecuteReader();

            // Each matching row appends its own table and its own set of form fields.
            while (reader.Read()) {
                // Text fields are HTML-encoded once here, and both the table cells and the form's
                // value attributes use these encoded values.
                string title = HttpUtility.HtmlEncode(reader["title"].ToString());
                string description = HttpUtility.HtmlEncode(reader["description"].ToString());
                string eventtype = HttpUtility.HtmlEncode(reader["eventtype"].ToString());
                string startdate = reader["startdate"].ToString();
                // DateTime.Parse follows the current culture. A NULL column becomes empty text,
                // which cannot be parsed and throws here.
                DateTime startdate2 = DateTime.Parse(startdate);
                // MMMM d, yyyy gives the full month name, the day without a leading zero and a
                // four-digit year. startdate2 is kept so the form can reformat it later.
                startdate = startdate2.ToString("MMMM d, yyyy");
                string enddate = reader["enddate"].ToString();
                DateTime enddate2 = DateTime.Parse(enddate);
                enddate = enddate2.ToString("MMMM d, yyyy");
                string starttime = HttpUtility.HtmlEncode(reader["starttime"].ToString());
                string endtime = HttpUtility.HtmlEncode(reader["endtime"].ToString());
                // Holds the creator's member id until the lookup below replaces it with a display
                // name. If no member matches, the raw id is shown instead.
                string createdby = reader["createdby"].ToString();

                // A second connection is needed because reader is still open on cnn.
                SqlConnection cnn2 = new SqlConnection(connectionString);
                cnn2.Open();
                SqlCommand command2 = new SqlCommand("SELECT * from MEMBERS where id=@id");
                command2.Parameters.AddWithValue("@id", createdby);
                command2.Connection = cnn2;
                SqlDataReader reader2 = command2.ExecuteReader();
                while (reader2.Read())
                {
                    string lastname = reader2["lastname"].ToString();
                    string firstname = reader2["firstname"].ToString();
                    string user = reader2["username"].ToString();
                    // Left unencoded here because it is HTML-encoded when written into the table.
                    createdby = firstname + " " + lastname + " (" + user + ")";
                    
                }
                cnn2.Dispose();


                string createdon = reader["createdon"].ToString();
                DateTime createdon2 = DateTime.Parse(createdon);
                createdon = createdon2.ToString("MMMM d, yyyy");

                ht = ht + "<table style='border: solid 1px; width: 500px; background-color: navajowhite; padding: 5px;'>";
                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>Title:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + title + "</td>";
                ht = ht + "</tr>";

                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>Description:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + description + "</td>";
                ht = ht + "</tr>";

                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>Event Type:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + eventtype + "</td>";
                ht = ht + "</tr>";

                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>Start Date:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + startdate + "</td>";
                ht = ht + "</tr>";

                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>End Date:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + enddate + "</td>";
                ht = ht + "</tr>";

                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>Start Time:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + starttime + "</td>";
                ht = ht + "</tr>";

                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>End Time:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + endtime + "</td>";
                ht = ht + "</tr>";

                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>Created By:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + HttpUtility.HtmlEncode(createdby) + "</td>";
                ht = ht + "</tr>";

                ht = ht + "<tr>";
                ht = ht + "<td style='text-align:right; width: 150px;'><b>Creation Date:</b>&nbsp;</td>";
                ht = ht + "<td style='width: 350px;'>" + createdon + "</td>";
                ht = ht + "</tr>";

                // Empty text, as produced by a NULL column, means there is no modifier, so the
                // modification rows are omitted and modifiedon is never parsed.
                string modifiedby = reader["modifiedby"].ToString();
                if (modifiedby != "")
                {
                    // Parsed only inside this branch, so it must hold a valid date whenever
                    // modifiedby is non-empty.
                    string modifiedon = reader["modifiedon"].ToString();
                    DateTime modifiedon2 = DateTime.Parse(modifiedon);
                    modifiedon = modifiedon2.ToString("MMMM d, yyyy");

                    SqlConnection cnn3 = new SqlConnection(connectionString);
                    cnn3.Open();
                    SqlCommand command3 = new SqlCommand("SELECT * from MEMBERS where id=@id");
                    command3.Parameters.AddWithValue("@id", modifiedby);
                    command3.Connection = cnn3;
                    SqlDataReader reader3 = command3.ExecuteReader();
                    // Both modification rows are added inside this loop, so they are missing
                    // entirely when the modifier id matches no member.
                    while (reader3.Read())
                    {
                        string lastname = reader3["lastname"].ToString();
                        string firstname = reader3["firstname"].ToString();
                        string user = reader3["username"].ToString();
                        modifiedby = firstname + " " + lastname + " (" + user + ")";

                        ht = ht + "<tr>";
                        ht = ht + "<td style='text-align:right; width: 150px;'><b>Modified By:</b>&nbsp;</td>";
                        ht = ht + "<td style='width: 350px;'>" + HttpUtility.HtmlEncode(modifiedby) + "</td>";
                        ht = ht + "</tr>";

                        ht = ht + "<tr>";
                        ht = ht + "<td style='text-align:right; width: 150px;'><b>Modification Date:</b>&nbsp;</td>";
                        ht = ht + "<td style='width: 350px;'>" + modifiedon + "</td>";
                        ht = ht + "</tr>";
                    }
                    cnn3.Dispose();
                }
                

                ht = ht + "</table>";





                hf = hf + "<div class='form__field'>";
                // Posts the event id along with the edited values.
                hf = hf + "<input id='editid' name='editid' type='hidden' value='"+id+"' />";
                // Time Off titles are made readonly. The compared strings contain no characters
                // that HTML encoding changes, so comparing against the encoded eventtype still
                // works.
                if (eventtype == "Time Off") {
                    hf = hf + "<input id='title' name='title' type='text' placeholder='Event Title' value=\""+title+"\" style='color: white' required='required' readonly />";
                } else {
                    hf = hf + "<input id='title' name='title' type='text' placeholder='Event Title' value=\"" + title + "\" style='color: white' required='required' />";
                }
                hf = hf + "</div>";

                hf = hf + "<div class='form__field' style='color: black'>";
                hf = hf + "<input id='description' name='description' type='text' placeholder='Event Description' value=\"" + description + "\" style='color: white' required='required' />";
                hf = hf + "</div>";

                // Other events get a select listing Meeting, Conference and Holiday, with the
                // stored type marked selected. A stored type outside these three leaves the Event
                // Type placeholder as the first option.
                if (eventtype != "Time Off") {
                    hf = hf + "<div class='form__field' style='color: black'>";
                    hf = hf + "<select class='selectstyle' id='eventtype' name='eventtype'>";
                    hf = hf + "<option>Event Type</option>";
                    if (eventtype == "Meeting")
                    {
                        hf = hf + "<option selected>Meeting</option>";
                    }
                    else {
                        hf = hf + "<option>Meeting</option>";
                    }
                    if (eventtype == "Conference") {
                        hf = hf + "<option selected>Conference</option>";
                    } else {
                        hf = hf + "<option>Conference</option>";
                    }
                    if (eventtype == "Holiday")
                    {
                        hf = hf + "<option selected>Holiday</option>";
                    }
                    else
                    {
                        hf = hf + "<option>Holiday</option>";
                    }
                    hf = hf + "</select>";
                    hf = hf + "</div>";
                } else {
                    // For Time Off the type is posted unchanged through a hidden field instead of
                    // a select.
                    hf = hf + "<input id='eventtype' name='eventtype' type='hidden' value='"+eventtype+"' />";
                }

                
                // Reformatted from the parsed value into a two-digit month, two-digit day and
                // four-digit year for the text input.
                startdate = startdate2.ToString("MM/dd/yyyy");
                hf = hf + "<div class='form__field' style='color: black'>";
                hf = hf + "<input id='startdate' name='startdate' type='text' placeholder='Start Date' value='" + startdate + "' style='color: white' required='required' />";
                hf = hf + "</div>";

                hf = hf + "<div class='form__field' style='color: black'>";
                // Uses the same MM/dd/yyyy pattern as the start date, taken from enddate2.
                enddate = enddate2.ToString("MM/dd/yyyy");
                hf = hf + "<input id='enddate' name='enddate' type='text' placeholder='End Date' value='" + enddate + "' style='color: white' required='required' />";
                hf = hf + "</div>";

                hf = hf + "<div class='form__field' style='color: black'>";
                hf = hf + "<input id='starttime' name='starttime' type='text' placeholder='Start Time' value='"+starttime+"' style='color: white' />";
                hf = hf + "</div>";

                hf = hf + "<div class='form__field' style='color: black'>";
                hf = hf + "<input id='endtime' name='endtime' type='text' placeholder='End Time' value='" + endtime + "' style='color: white' />";
                hf = hf + "</div>";
                hf = hf + "<div class='form__field'>";
                
                hf = hf + "<input type='submit' value='Update Event' />";
                hf = hf + "</div>";

            }
            // Disposed only after all nested lookups, because reader uses this connection
            // throughout the loop.
            cnn.Dispose();
            Label1.Text = ht;
            Label2.Text = hf;
        }
    }
}
