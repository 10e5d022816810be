/*
 * Inserts one new row into LESSON from posted form fields, but only for a logged-in member whose
 * catroles value is "1". The session is checked first, then the role, then the next LESSID is
 * derived, and then one parameterized INSERT is built whose value list grows in step with a fixed
 * column list. Each database step opens and disposes its own connection. Airframe checkboxes
 * become one True/False column each and are also combined into a bitmask stored in AIRFRAMES.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PELVOZA.CAT
{
    public class NewLesson : Page
    {
        protected HtmlForm form1;

        /// <summary>
        /// Used for optional fields where an empty box should store NULL. The `?? ""` and `??
        /// DBNull.Value` forms further down treat "" differently.
        /// </summary>
        private static object OrNull(string value)
        {
            return string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The redirect is done by script in the browser. The return only ends this method, so
            // the rest of the page still renders.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            else
            {
                string role = "";
                string loggedon = Session["UserID"].ToString();
                string sql = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection myC = new SqlConnection(sql);
                myC.Open();
                SqlCommand rCmd = new SqlCommand("SELECT catroles from Members where id=@id");
                rCmd.Parameters.AddWithValue("@id", loggedon);
                rCmd.Connection = myC;
                SqlDataReader dr = rCmd.ExecuteReader();
                if (dr.Read())
                {
                    role = dr["catroles"].ToString();
                }
                myC.Dispose();
                // A member with no Members row leaves role as "" and is refused here, the same as
                // any role other than "1".
                if (role != "1")
                {
                    Response.Write("<script>alert('Sorry')</script>");
                    Response.Write("<script>window.location.href='../Default.aspx'</script>");
                    return;
                }

                DbToWeb dbHandler = new DbToWeb();
                // Fields are read from Request.Form by name. A field that was not posted comes
                // back null and is handled per parameter below.
                NameValueCollection nvc = Request.Form;
                string ln = nvc["LESSNUMBER"];
                string lt = nvc["LESSTITLE"];
                string rev = nvc["REV"];
                string rd = nvc["REVDATE"];
                string mt = nvc["MEDIATYPE"];
                string st = nvc["SUBTYPE"];
                string fd = nvc["FEADATE"];
                string ls = nvc["STATUS"];
                string lc = nvc["CLASSIFICATION"];
                string ic = nvc["ICWL"];
                string ln2 = nvc["LESSNOTE"];
                string ml = nvc["MESL"];
                string mp = nvc["MP"];
                string pri = nvc["PRIMARYINSTRUCTOR"];
                string alt = nvc["ALTERNATEINSTRUCTOR"];

                // The new LESSID is one more than the LESSID of the row with the highest id, not
                // the highest LESSID. With an empty LESSON table it stays 1. Example: if the
                // newest row by id has LESSID 41, the new lesson gets 42.
                int lessid = 1;
                SqlConnection myC2 = new SqlConnection(sql);
                myC2.Open();
                SqlCommand lessidCmd = new SqlCommand("SELECT top 1 LESSID from LESSON order by id desc");
                lessidCmd.Connection = myC2;
                SqlDataReader lessidr = lessidCmd.ExecuteReader();
                if (lessidr.Read())
                {
                    lessid = lessidr.GetInt32(0) + 1;
                }
                myC2.Dispose();

                SqlCommand cmd = new SqlCommand();
                List<String> values = new List<string>();
                // lessid is an int formatted into the SQL text, while every form value goes
                // through a parameter. Entries in values must match the column list below position
                // for position.
                values.Add(String.Format("{0},@LESSNUMBER,@LESSTITLE", lessid));
                cmd.Parameters.AddWithValue("@LESSNUMBER", ln ?? "");
                cmd.Parameters.AddWithValue("@LESSTITLE", lt ?? "");

                values.Add("@LESSREV");
                cmd.Parameters.AddWithValue("@LESSREV", OrNull(rev));
                values.Add("@REVDATE");
                cmd.Parameters.AddWithValue("@REVDATE", OrNull(rd));
                values.Add("@FEADATE");
                cmd.Parameters.AddWithValue("@FEADATE", OrNull(fd));
                values.Add("@STATUS,@LESSNOTE,@MEDIA");
                // Unlike OrNull, these keep an empty string as "" and turn only a missing field
                // into NULL.
                cmd.Parameters.AddWithValue("@STATUS", (object)ls ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@LESSNOTE", ln2 ?? "");
                cmd.Parameters.AddWithValue("@MEDIA", (object)mt ?? DBNull.Value);
                values.Add("@SUBTYPE");
                cmd.Parameters.AddWithValue("@SUBTYPE", OrNull(st));

                // The True/False entries from this loop must line up with the HC130J, MC130J,
                // UH1N, HH60, CV22 and FTRUCKER columns. So the names must yield exactly those six
                // (plus AC130J) in that order.
                string[] anames = dbHandler.getAirframeNames(sql);
                uint afb = 0;
                foreach (string name in anames)
                {
                    string col = dbHandler.getAirframeColumnName(name);
                    // Browsers post "on" for a checked checkbox without a value attribute.
                    // Anything else, including null for an unchecked box, counts as unchecked.
                    if (nvc["FORM" + col] == "on")
                    {
                        // Every checked airframe, AC130J included, ORs its flag into the mask.
                        // Example: if two checked airframes return flags 1 and 4, afb ends as 5.
                        afb |= dbHandler.getAirframeFlagValue(name, "");
                        // AC130J gets no True/False entry because the column list has no AC130J
                        // column. It is recorded only through the mask.
                        if (col != "AC130J") { values.Add("'True'"); }
                    }
                    else
                    {
                        if(col != "AC130J") { values.Add("'False'"); }
                    }
                }
                values.Add(String.Format("{0}", afb));
                values.Add("@MESL");
                cmd.Parameters.AddWithValue("@MESL", ml ?? "");
                values.Add("@CLASSIFICATION");
                cmd.Parameters.AddWithValue("@CLASSIFICATION", OrNull(lc));
                values.Add("@ICWL");
                cmd.Parameters.AddWithValue("@ICWL", OrNull(ic));
                values.Add("@MP");
                cmd.Parameters.AddWithValue("@MP", OrNull(mp));
                values.Add("@PRIMARY_INSTRUCTOR");
                cmd.Parameters.AddWithValue("@PRIMARY_INSTRUCTOR", OrNull(pri));
                values.Add("@ALTERNATE_INSTRUCTOR");
                cmd.Parameters.AddWithValue("@ALTERNATE_INSTRUCTOR", OrNull(alt));

                // The column order here fixes the required order of values. Adding or removing a
                // column means changing both in step.
                string[] lines = new string[] {
                    "insert into LESSON (",
                    "LESSID, LESSNUMBER, LESSTITLE, LESSREV, REVDATE, FEADATE, STATUS, LESSNOTE, MEDIAIku, SUBTYPE, ",
                    "HC130J, MC130J, UH1N, HH60, CV22, FTRUCKER, AIRFRAMES, MESL, CLASSIFICATION, ICWL, MP, ",
                    "PRIMARY_INSTRUCTOR, ALTERNATE_INSTRUCTOR",
                    ") values (",
                    String.Join(",", values.ToArray()),
                    ")"
                };

                SqlConnection conn = new SqlConnection(sql);
                cmd.CommandText = String.Join("", lines);
                cmd.Connection = conn;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Dispose();

                Response.Write("<script>alert('New Lesson Added')</script>");
                Response.Write("<script>window.location.href='../CAT/EditLessons.aspx'</script>");
            }
        }
    }
}
