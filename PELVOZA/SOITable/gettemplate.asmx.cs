/*
 * Serves the template schedule of one SOI as a JSON array of template objects. GetTemplate reads
 * the Builds_templates rows for the soiid in row_number order. For each row it copies the values,
 * marks day numbers that break the running sequence and fetches the lesson name. It also turns
 * each role's prerequisite id list into HTML, pink where the lesson does not occur earlier in the
 * same template. Each lookup opens its own connection while the outer reader stays open, and
 * previous carries the last day from row to row; the list is serialized once at the end.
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
    public class gettemplate : System.Web.Services.WebService
    {

        [WebMethod]
        public void GetTemplate()
        {
            // The soiid comes from the current request's query string, since the method takes no
            // parameters; it filters both the main query and each earlier-row check.
            string SOI = HttpContext.Current.Request.QueryString["soiid"];
            // Starting previous at 0 means a first row of day 0 or 1 is plain, while a first row
            // of day 2 or higher is marked pink.
            int previous = 0;

            var cnstr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            List<template> GetTemplate = new List<template>();

            using (SqlConnection soi = new SqlConnection(cnstr))
            {


                // row_number order is required: the day test compares neighbouring rows, and the
                // prerequisite test looks for smaller row numbers.
                SqlCommand gettemplate = new SqlCommand("SELECT * from Builds_templates where soiid=@soiid order by row_number");
                gettemplate.Parameters.AddWithValue("@soiid", SOI);
                gettemplate.Connection = soi;

                soi.Open();
                SqlDataReader template_reader = gettemplate.ExecuteReader();
                while (template_reader.Read())
                {
                    template temp = new template();

                    // A NULL in ID, ROW_NUMBER or DAY makes Convert.ToInt32 throw and ends the
                    // request before anything is written.
                    temp.ID = Convert.ToInt32(template_reader["ID"]);
                    temp.ROW = Convert.ToInt32(template_reader["ROW_NUMBER"]);
                    // row1 is this row's position; the prerequisite queries only count template
                    // rows strictly before it.
                    int row1 = Convert.ToInt32(template_reader["ROW_NUMBER"]);

                    int dayshow = Convert.ToInt32(template_reader["DAY"]);
                    string daystring = template_reader["DAY"].ToString();
                    // Trace with previous 2: day 2 or 3 stays plain; day 5 trips only the second
                    // test and gets one pink wrapper; day 1 trips both and is wrapped twice.
                    if (dayshow < previous)
                    {
                        daystring = "<div style='background-color: pink'>" + daystring + "</div>";
                    }
                    if ((dayshow != previous + 1) && (dayshow != previous))
                    {
                        daystring = "<div style='background-color: pink'>" + daystring + "</div>";
                    }
                    // previous takes this day even when it was marked, so in 1, 4, 5 only the 4 is
                    // flagged.
                    previous = dayshow;
                    temp.DAYSTRING = daystring;
                    var lessid = template_reader["LESSID"].ToString();

                    //lesson section
                    SqlConnection SOI2 = new SqlConnection(cnstr);
                    // Without MARS a SqlClient connection serves one open reader at a time, so the
                    // name lookup opens its own connection while template_reader holds soi.
                    SqlCommand lessonnamesql = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                    lessonnamesql.Parameters.AddWithValue("@lessid", lessid);
                    lessonnamesql.Connection = SOI2;
                    SOI2.Open();
                    SqlDataReader lesson_name_reader = lessonnamesql.ExecuteReader();
                    // The last matching lesson row sets LESSON; with no match the field keeps the
                    // template object's initial value.
                    while (lesson_name_reader.Read())
                    {
                        string LESSNUMBER = lesson_name_reader["LESSNUMBER"].ToString();
                        string LESSTITLE = lesson_name_reader["LESSTITLE"].ToString();
                        string LESSON = LESSNUMBER + " | " + LESSTITLE;

                        temp.LESSON = LESSON;

                    }
                    SOI2.Dispose();

                    //duration, prebrief, postbrief, num_missions
                    temp.DURATION = template_reader["DURATION"].ToString();
                    // These columns are passed on as text, so a NULL becomes an empty string in
                    // the JSON.
                    temp.PREBRIEF = template_reader["PREBRIEF"].ToString();
                    temp.POSTBRIEF = template_reader["POSTBRIEF"].ToString();
                    temp.NUM_MISSIONS = template_reader["NUM_MISSIONS"].ToString();

                    //Conversions
                    temp.PILOT = template_reader["PILOT"].ToString();

                    //pre-reqs
                    var pilot_prereqs = template_reader["PILOT_PREREQS"].ToString();
                    // The stored value is None or a comma-separated list of lesson ids; each id
                    // that matches a lesson adds one HTML fragment here.
                    var pilot_prereqs_string = "";
                    // Only the exact word None skips the lookups; an empty stored value is split
                    // into one empty token and queried like any other.
                    if (pilot_prereqs != "None")
                    {
                        string[] tokens = pilot_prereqs.Split(',');
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            //lessons
                            SqlConnection pilot = new SqlConnection(cnstr);
                            // Each token runs one lesson query, plus one earlier-row query per
                            // matching lesson, each on a new connection: two prerequisites mean
                            // four extra connections for this role.
                            SqlCommand pilotlesson = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            pilotlesson.Parameters.AddWithValue("@lessid", tokens[i]);
                            pilotlesson.Connection = pilot;

                            pilot.Open();
                            SqlDataReader pilot_lesson_reader = pilotlesson.ExecuteReader();
                            // An id with no lesson row contributes nothing, so it is absent from
                            // the displayed list.
                            while (pilot_lesson_reader.Read())
                            {
                                // HTML-encoding keeps characters such as < or & in a number or
                                // title from being taken as markup when the client renders the
                                // fragment.
                                var LESSNUMBER = HttpUtility.HtmlEncode(pilot_lesson_reader["LESSNUMBER"].ToString());
                                var LESSTITLE = HttpUtility.HtmlEncode(pilot_lesson_reader["LESSTITLE"].ToString());

                                var temp_string = "";
                                //check date
                                SqlConnection date1 = new SqlConnection(cnstr);
                                // Only whether a row exists is checked: the prerequisite lesson
                                // must sit in this SOI's template at a smaller row_number.
                                SqlCommand dateid1 = new SqlCommand("SELECT * from builds_templates where soiid=@soiid and lessid=@lessid and row_number<@row");
                                dateid1.Parameters.AddWithValue("@soiid", SOI);
                                dateid1.Parameters.AddWithValue("@lessid", tokens[i]);
                                dateid1.Parameters.AddWithValue("@row", row1);
                                dateid1.Connection = date1;

                                date1.Open();
                                SqlDataReader date_reader1 = dateid1.ExecuteReader();
                                // Example: at row 8 with prerequisites 3,9, lesson 3 at row 1 is
                                // printed plainly, while lesson 9 placed at row 10, or absent, is
                                // printed in pink.
                                if (date_reader1.HasRows == true)
                                {
                                    // A plain entry needs <br/> to end its line, while the pink
                                    // div breaks as a block on its own.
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
                        // A None list is displayed as the word None, with no lookups.
                        pilot_prereqs_string = "None";
                    }

                    temp.PILOT_PREREQS = pilot_prereqs_string;

                    // The CSO, SMA and LM sections follow the pilot steps unchanged apart from the
                    // column read and the field set.
                    temp.CSO = template_reader["CSO"].ToString();
                    var cso_prereqs = template_reader["CSO_PREREQS"].ToString();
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
                                SqlCommand dateid1 = new SqlCommand("SELECT * from builds_templates where soiid=@soiid and lessid=@lessid and row_number<@row");
                                dateid1.Parameters.AddWithValue("@soiid", SOI);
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
                                    temp_string = "<div style='background-color: pink;'>" + LESSNUMBER +" | " +LESSTITLE + "</div>";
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

                    temp.SMA = template_reader["SMA"].ToString();
                    var sma_prereqs = template_reader["SMA_PREREQS"].ToString();
                    var sma_prereqs_string = "";
                    if (sma_prereqs != "None")
                    {
                        // The earlier-row query does not look at role, so a lesson placed earlier
                        // satisfies the prerequisite for any role that lists it.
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
                                SqlCommand dateid1 = new SqlCommand("SELECT * from builds_templates where soiid=@soiid and lessid=@lessid and row_number<@row");
                                dateid1.Parameters.AddWithValue("@soiid", SOI);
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

                    temp.LM = template_reader["LM"].ToString();
                    var lm_prereqs = template_reader["LM_PREREQS"].ToString();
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
                                SqlCommand dateid1 = new SqlCommand("SELECT * from builds_templates where soiid=@soiid and lessid=@lessid and row_number<@row");
                                dateid1.Parameters.AddWithValue("@soiid", SOI);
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
                    
                    // The raw lists are kept alongside the HTML, so the client gets both the
                    // stored ids (or None) and the markup to display.
                    temp.PILOT_PREREQ_LIST = pilot_prereqs;
                    temp.CSO_PREREQ_LIST = cso_prereqs;
                    temp.SMA_PREREQ_LIST = sma_prereqs;
                    temp.LM_PREREQ_LIST = lm_prereqs;
                    // REVIEW and DAY go out as integers next to DAYSTRING, which may hold the pink
                    // wrapper.
                    temp.REVIEW = Convert.ToInt32(template_reader["Review"]);
                    temp.DAY = Convert.ToInt32(template_reader["DAY"]);

                    // Objects are added in row_number order, so the array follows the template's
                    // schedule order.
                    GetTemplate.Add(temp);

                }
                soi.Dispose();
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // JavaScriptSerializer throws once output passes MaxJsonLength, which defaults to
            // 2,097,152 characters; Int32.MaxValue lets long templates with many fragments
            // serialize.
            serializer.MaxJsonLength = Int32.MaxValue;

            // The JSON text goes straight into the response body instead of being returned, so the
            // caller reads the raw array.
            Context.Response.Write(serializer.Serialize(GetTemplate));

        }
    }
}
