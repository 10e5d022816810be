/*
 * Serves one build's schedule as a JSON array of builds objects. GetBuilds reads the builds_list
 * rows for the requested buildid in row_number order. For each row it copies the values, marks day
 * numbers that break the running sequence and looks up the lesson name. It also turns each role's
 * comma-separated prerequisite ids into HTML, coloured pink where the prerequisite does not occur
 * earlier in the same build. Every lookup opens its own connection while the outer reader stays
 * open, and previous is the only state carried from one row to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Configuration;
using System.Web.Services;
using System.Data.SqlClient;
using System.Web.Script.Services;
using System.Web.Script.Serialization;

namespace PELVOZA.SOITable
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class getbuilds : System.Web.Services.WebService
    {

        [WebMethod]
        public void GetBuilds()
        {
            // The method takes no parameters, so the id is read from the current request; it
            // filters the main query and every earlier-row check below.
            string BUILDID = HttpContext.Current.Request.QueryString["buildid"];
            // previous holds the day of the row before; starting at 0 lets a first row of day 0 or
            // 1 pass unmarked, while a first row of day 2 or more is marked.
            int previous = 0;

            var cnstr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            List<builds> GetBuild = new List<builds>();

            using (SqlConnection soi = new SqlConnection(cnstr))
            {


                // Both the day check and the prerequisite check depend on this order: one compares
                // each row with the one before, the other asks for a smaller row_number.
                SqlCommand getbuild = new SqlCommand("SELECT * from Builds_list where buildid=@buildid order by row_number");
                getbuild.Parameters.AddWithValue("@buildid", BUILDID);
                getbuild.Connection = soi;

                soi.Open();
                SqlDataReader build_reader = getbuild.ExecuteReader();
                while (build_reader.Read())
                {
                    builds temp = new builds();

                    // Convert.ToInt32 throws on a NULL ID, ROW_NUMBER or DAY, which ends the whole
                    // request with no JSON written.
                    temp.ID = Convert.ToInt32(build_reader["ID"]);
                    temp.ROW = Convert.ToInt32(build_reader["ROW_NUMBER"]);
                    // row1 keeps this row's position for the prerequisite queries, which look only
                    // at rows strictly before it.
                    int row1 = Convert.ToInt32(build_reader["ROW_NUMBER"]);

                    int dayshow = Convert.ToInt32(build_reader["DAY"]);
                    string daystring = build_reader["DAY"].ToString();
                    // Trace with previous 3: day 3 or 4 stays plain; day 6 fails the second test
                    // and gets one pink wrapper; day 1 meets both tests and is wrapped twice,
                    // still showing pink.
                    if (dayshow < previous)
                    {
                        daystring = "<div style='background-color: pink'>" + daystring + "</div>";
                    }
                    if ((dayshow != previous + 1) && (dayshow != previous))
                    {
                        daystring = "<div style='background-color: pink'>" + daystring + "</div>";
                    }
                    // previous moves to this row's day even when the day was marked, so in 2, 5, 6
                    // only the 5 is marked.
                    previous = dayshow;
                    temp.DAYSTRING = daystring;
                    var lessid = build_reader["LESSID"].ToString();

                    //lesson section
                    SqlConnection SOI2 = new SqlConnection(cnstr);
                    // SqlClient allows one open reader per connection unless MARS is enabled, so
                    // the lookup uses a second connection while build_reader still holds soi.
                    SqlCommand lessonnamesql = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                    lessonnamesql.Parameters.AddWithValue("@lessid", lessid);
                    lessonnamesql.Connection = SOI2;
                    SOI2.Open();
                    SqlDataReader lesson_name_reader = lessonnamesql.ExecuteReader();
                    // If several lesson rows share the lessid, the last one wins; if none match,
                    // LESSON keeps whatever value the new builds object had.
                    while (lesson_name_reader.Read())
                    {
                        string LESSNUMBER = lesson_name_reader["LESSNUMBER"].ToString();
                        string LESSTITLE = lesson_name_reader["LESSTITLE"].ToString();
                        string LESSON = LESSNUMBER + " | " + LESSTITLE;

                        temp.LESSON = LESSON;

                    }
                    SOI2.Dispose();

                    //duration, prebrief, postbrief, num_missions
                    temp.DURATION = build_reader["DURATION"].ToString();
                    // These columns are copied as text, so a NULL reaches the client as an empty
                    // string.
                    temp.PREBRIEF = build_reader["PREBRIEF"].ToString();
                    temp.POSTBRIEF = build_reader["POSTBRIEF"].ToString();
                    temp.NUM_MISSIONS = build_reader["NUM_MISSIONS"].ToString();

                    //Conversions
                    temp.PILOT = build_reader["PILOT"].ToString();

                    //pre-reqs
                    var pilot_prereqs = build_reader["PILOT_PREREQS"].ToString();
                    // The stored list is either the word None or lesson ids separated by commas;
                    // the loop appends one HTML fragment for each id that names a lesson.
                    var pilot_prereqs_string = "";
                    // Only the exact text None skips the lookups; an empty value still goes
                    // through Split and yields one empty token.
                    if (pilot_prereqs != "None")
                    {
                        string[] tokens = pilot_prereqs.Split(',');
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            //lessons
                            SqlConnection pilot = new SqlConnection(cnstr);
                            // Each token costs one lesson query plus one earlier-row query per
                            // match, each on a fresh connection, so a row with three pilot
                            // prerequisites opens six extra connections.
                            SqlCommand pilotlesson = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            pilotlesson.Parameters.AddWithValue("@lessid", tokens[i]);
                            pilotlesson.Connection = pilot;

                            pilot.Open();
                            SqlDataReader pilot_lesson_reader = pilotlesson.ExecuteReader();
                            // A token with no lesson row adds nothing, so that id simply does not
                            // appear in the displayed list.
                            while (pilot_lesson_reader.Read())
                            {
                                // Encoding stops characters such as < or & in a number or title
                                // from being read as markup inside the HTML built below.
                                var LESSNUMBER = HttpUtility.HtmlEncode(pilot_lesson_reader["LESSNUMBER"].ToString());
                                var LESSTITLE = HttpUtility.HtmlEncode(pilot_lesson_reader["LESSTITLE"].ToString());

                                var temp_string = "";
                                //check date
                                SqlConnection date1 = new SqlConnection(cnstr);
                                // Only whether a row exists matters: the prerequisite lesson must
                                // appear in this build at a smaller row_number, and the rows
                                // themselves are never read.
                                SqlCommand dateid1 = new SqlCommand("SELECT * from builds_list where buildid=@buildid and lessid=@lessid and row_number<@row");
                                dateid1.Parameters.AddWithValue("@buildid", BUILDID);
                                dateid1.Parameters.AddWithValue("@lessid", tokens[i]);
                                dateid1.Parameters.AddWithValue("@row", row1);
                                dateid1.Connection = date1;

                                date1.Open();
                                SqlDataReader date_reader1 = dateid1.ExecuteReader();
                                // Example: at row 5 with prerequisites 12,40, lesson 12 found at
                                // row 2 prints as a plain line, while lesson 40 found only at row
                                // 7, or not at all, gets a pink block.
                                if (date_reader1.HasRows == true)
                                {
                                    // Plain entries need <br/> to break the line; the pink div is
                                    // a block and breaks on its own.
                                    temp_string = LESSNUMBER + " | " + LESSTITLE + "<br/>";
                                }
                                else
                                {
                                    temp_string = "<div style='background-color: pink;'>"
                                        + LESSNUMBER + " | " + LESSTITLE +
                                        "</div>";
                                }
                                date1.Dispose();
                                pilot_prereqs_string = pilot_prereqs_string + temp_string;
                            }
                            pilot.Dispose();
                        }

                    }
                    else
                    {
                        // A None list is shown as the word None, and no lookups are run.
                        pilot_prereqs_string = "None";
                    }

                    temp.PILOT_PREREQS = pilot_prereqs_string;

                    // The CSO, SMA and LM sections repeat the pilot steps, differing only in the
                    // column read and the field filled.
                    temp.CSO = build_reader["CSO"].ToString();
                    var cso_prereqs = build_reader["CSO_PREREQS"].ToString();
                    var cso_prereqs_string = "";
                    if (cso_prereqs != "None")
                    {
                        string[] tokens = cso_prereqs.Split(',');
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            //lessons
                            SqlConnection cso = new SqlConnection(cnstr);
                            SqlCommand cso_lesson = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            cso_lesson.Parameters.AddWithValue("@lessid", tokens[i]);
                            cso_lesson.Connection = cso;

                            cso.Open();
                            SqlDataReader cso_lesson_reader = cso_lesson.ExecuteReader();
                            while (cso_lesson_reader.Read())
                            {
                                var LESSNUMBER = HttpUtility.HtmlEncode(cso_lesson_reader["LESSNUMBER"].ToString());
                                var LESSTITLE = HttpUtility.HtmlEncode(cso_lesson_reader["LESSTITLE"].ToString());
                                var temp_string = "";
                                //check date
                                SqlConnection date1 = new SqlConnection(cnstr);
                                SqlCommand dateid1 = new SqlCommand("SELECT * from builds_list where buildid=@buildid and lessid=@lessid and row_number<@row");
                                dateid1.Parameters.AddWithValue("@buildid", BUILDID);
                                dateid1.Parameters.AddWithValue("@lessid", tokens[i]);
                                dateid1.Parameters.AddWithValue("@row", row1);
                                dateid1.Connection = date1;

                                date1.Open();
                                SqlDataReader date_reader1 = dateid1.ExecuteReader();
                                if (date_reader1.HasRows == true)
                                {
                                    temp_string = LESSNUMBER + " | " + LESSTITLE + "<br/>";
                                }
                                else
                                {
                                    temp_string = "<div style='background-color: pink;'>" + LESSNUMBER + " | " + LESSTITLE + "</div>";
                                }
                                date1.Dispose();
                                cso_prereqs_string = cso_prereqs_string + temp_string;
                            }
                            cso.Dispose();
                        }

                    }
                    else
                    {
                        cso_prereqs_string = "None";
                    }

                    temp.CSO_PREREQS = cso_prereqs_string;

                    temp.SMA = build_reader["SMA"].ToString();
                    var sma_prereqs = build_reader["SMA_PREREQS"].ToString();
                    var sma_prereqs_string = "";
                    if (sma_prereqs != "None")
                    {
                        // The earlier-row check filters on build and row only, not on role, so a
                        // lesson scheduled earlier counts as done for every role that lists it.
                        string[] tokens = sma_prereqs.Split(',');
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            //lessons
                            SqlConnection sma = new SqlConnection(cnstr);
                            SqlCommand sma_lesson = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            sma_lesson.Parameters.AddWithValue("@lessid", tokens[i]);
                            sma_lesson.Connection = sma;

                            sma.Open();
                            SqlDataReader sma_lesson_reader = sma_lesson.ExecuteReader();
                            while (sma_lesson_reader.Read())
                            {
                                var LESSNUMBER = HttpUtility.HtmlEncode(sma_lesson_reader["LESSNUMBER"].ToString());
                                var LESSTITLE = HttpUtility.HtmlEncode(sma_lesson_reader["LESSTITLE"].ToString());
                                var temp_string = "";
                                //check date
                                SqlConnection date1 = new SqlConnection(cnstr);
                                SqlCommand dateid1 = new SqlCommand("SELECT * from builds_list where buildid=@buildid and lessid=@lessid and row_number<@row");
                                dateid1.Parameters.AddWithValue("@buildid", BUILDID);
                                dateid1.Parameters.AddWithValue("@lessid", tokens[i]);
                                dateid1.Parameters.AddWithValue("@row", row1);
                                dateid1.Connection = date1;

                                date1.Open();
                                SqlDataReader date_reader1 = dateid1.ExecuteReader();
                                if (date_reader1.HasRows == true)
                                {
                                    temp_string = LESSNUMBER + " | " + LESSTITLE + "<br/>";
                                }
                                else
                                {
                                    temp_string = "<div style='background-color: pink;'>" + LESSNUMBER + " | " + LESSTITLE + "</div>";
                                }
                                date1.Dispose();
                                sma_prereqs_string = sma_prereqs_string + temp_string;
                            }
                            sma.Dispose();
                        }

                    }
                    else
                    {
                        sma_prereqs_string = "None";
                    }

                    temp.SMA_PREREQS = sma_prereqs_string;

                    temp.LM = build_reader["LM"].ToString();
                    var lm_prereqs = build_reader["LM_PREREQS"].ToString();
                    var lm_prereqs_string = "";
                    if (lm_prereqs != "None")
                    {
                        string[] tokens = lm_prereqs.Split(',');
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            //lessons
                            SqlConnection lm = new SqlConnection(cnstr);
                            SqlCommand lm_lesson = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            lm_lesson.Parameters.AddWithValue("@lessid", tokens[i]);
                            lm_lesson.Connection = lm;

                            lm.Open();
                            SqlDataReader lm_lesson_reader = lm_lesson.ExecuteReader();
                            while (lm_lesson_reader.Read())
                            {
                                var LESSNUMBER = HttpUtility.HtmlEncode(lm_lesson_reader["LESSNUMBER"].ToString());
                                var LESSTITLE = HttpUtility.HtmlEncode(lm_lesson_reader["LESSTITLE"].ToString());
                                var temp_string = "";
                                //check date
                                SqlConnection date1 = new SqlConnection(cnstr);
                                SqlCommand dateid1 = new SqlCommand("SELECT * from builds_list where buildid=@buildid and lessid=@lessid and row_number<@row");
                                dateid1.Parameters.AddWithValue("@buildid", BUILDID);
                                dateid1.Parameters.AddWithValue("@lessid", tokens[i]);
                                dateid1.Parameters.AddWithValue("@row", row1);
                                dateid1.Connection = date1;

                                date1.Open();
                                SqlDataReader date_reader1 = dateid1.ExecuteReader();
                                if (date_reader1.HasRows == true)
                                {
                                    temp_string = LESSNUMBER + " | " + LESSTITLE + "<br/>";
                                }
                                else
                                {
                                    temp_string = "<div style='background-color: pink;'>" + LESSNUMBER + " | " + LESSTITLE + "</div>";
                                }
                                date1.Dispose();
                                lm_prereqs_string = lm_prereqs_string + temp_string;
                            }
                            lm.Dispose();
                        }

                    }
                    else
                    {
                        lm_prereqs_string = "None";
                    }

                    temp.LM_PREREQS = lm_prereqs_string;
                    temp.LESSID = lessid;

                    // The raw lists travel next to the HTML versions, so the client receives both
                    // the original ids (or None) and the display markup.
                    temp.PILOT_PREREQ_LIST = pilot_prereqs;
                    temp.CSO_PREREQ_LIST = cso_prereqs;
                    temp.SMA_PREREQ_LIST = sma_prereqs;
                    temp.LM_PREREQ_LIST = lm_prereqs;

                    // Review and DAY are sent as plain integers alongside DAYSTRING, which may
                    // carry the pink markup.
                    temp.REVIEW = Convert.ToInt32(build_reader["Review"]);
                    temp.DAY = Convert.ToInt32(build_reader["DAY"]);

                    // Rows are added in row_number order, so the array order is the schedule
                    // order.
                    GetBuild.Add(temp);

                }
                soi.Dispose();
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // JavaScriptSerializer throws when the output exceeds MaxJsonLength, whose default is
            // 2,097,152 characters; raising it lets large builds full of HTML fragments serialize.
            serializer.MaxJsonLength = Int32.MaxValue;

            // The JSON is written straight to the response body rather than returned, so the
            // caller reads the raw array text.
            Context.Response.Write(serializer.Serialize(GetBuild));

        }
    }
}
