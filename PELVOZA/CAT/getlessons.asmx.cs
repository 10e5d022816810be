/*
 * Provides a script-callable web method that writes every Lesson row as JSON. Each row carries
 * both raw ids and their display text. Id-to-text lookups go through six dictionaries: each one
 * loads its whole table on the first non-empty key and is reused for later rows of the same
 * service instance. Airframe applicability comes from an integer "airframes" column decoded by
 * DbToWeb when that column exists and reads cleanly; otherwise it comes from one column per
 * airframe. Either way, the same per-lesson fields and an HTML strip of ballot-box characters are
 * filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using System.Configuration;

namespace PELVOZA.CAT
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class getlessons : System.Web.Services.WebService
    {
        /// <summary>
        /// Each cache maps an id, as text, to its display text. An empty dictionary means "not
        /// loaded yet" to doLookup.
        /// </summary>
        private Dictionary<string, string> revCache = new Dictionary<string, string>();
        private Dictionary<string, string> mediaCache = new Dictionary<string, string>();
        private Dictionary<string, string> subtypeCache = new Dictionary<string, string>();
        private Dictionary<string, string> statusCache = new Dictionary<string, string>();
        private Dictionary<string, string> classCache = new Dictionary<string, string>();
        private Dictionary<string, string> mpCache = new Dictionary<string, string>();

        /// <summary>
        /// Loads the col1→col2 pairs of a whole table into dict. The table and column names come
        /// from the fixed literals in the get*Name helpers. Dictionary.Add throws on a repeated
        /// col1 value, so col1 must be unique in the table.
        /// </summary>
        private void buildSimpleDictionary(Dictionary<string, string> dict, string cs,
            string tableName, string col1, string col2)
        {
            SqlConnection con = new SqlConnection(cs);
            con.Open();

            SqlCommand cmd = new SqlCommand("SELECT " + col1 + ", " + col2 + " from " + tableName);
            cmd.Connection = con;

            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                dict.Add(dr[col1].ToString(), dr[col2].ToString());
            }
            con.Dispose();
        }

        /// <summary>
        /// Returns "" for a null or empty key without touching the database. Otherwise it fills the
        /// cache on first use and returns the mapped text, or "" for an unknown key. A table with
        /// no rows leaves the cache empty, so each later lookup queries that table again.
        /// </summary>
        private string doLookup(string key, Dictionary<string, string> dict, string cs,
            string tableName, string col1, string col2)
        {
            string result = "";
            if (!string.IsNullOrEmpty(key))
            {
                if (dict.Count == 0)
                {
                    buildSimpleDictionary(dict, cs, tableName, col1, col2);
                }
                if (dict.ContainsKey(key))
                {
                    result = dict[key];
                }
            }
            return result;
        }

        private string getRevName(string revId, string cs)
        {
            return doLookup(revId, revCache, cs, "REVIku", "Id", "REV");
        }

        private string getMediaName(string mediaId, string cs)
        {
            return doLookup(mediaId, mediaCache, cs, "MEDIAIku", "Id", "MEDIA");
        }

        private string getSubtypeName(string typeId, string cs)
        {
            return doLookup(typeId, subtypeCache, cs, "Subtypes", "Id", "subtype");
        }

        private string getStatusName(string statId, string cs)
        {
            return doLookup(statId, statusCache, cs, "STATUSIku", "Id", "STATUS");
        }

        private string getClassificationName(string clsId, string cs)
        {
            return doLookup(clsId, classCache, cs, "CLASSIFICATION", "Id", "CLASSIFICATION");
        }

        private string getMpName(string mpId, string cs)
        {
            return doLookup(mpId, mpCache, cs, "MP", "Id", "MP");
        }

        /// <summary>
        /// Copies value into the lesson field that matches the airframe name. "Ft Rucker" (with a
        /// space) maps to FTRUCKER. A name not listed here is ignored.
        /// </summary>
        private void setLessonAirframeField(lessons lesson, string name, string value)
        {
            switch (name)
            {
                case "AC130J":
                    lesson.AC130J = value;
                    break;
                case "HC130J":
                    lesson.HC130J = value;
                    break;
                case "MC130J":
                    lesson.MC130J = value;
                    break;
                case "UH1N":
                    lesson.UH1N = value;
                    break;
                case "HH60":
                    lesson.HH60 = value;
                    break;
                case "CV22":
                    lesson.CV22 = value;
                    break;
                case "Ft Rucker":
                    lesson.FTRUCKER = value;
                    break;
            }
        }

        /// <summary>
        /// Builds one entry of the airframe strip. "AC130J" gets no leading spacing; every other
        /// name is preceded by four non-breaking spaces. For example, ("Ft Rucker", "True") gives
        /// four &amp;nbsp;, then the checked ballot box &amp;#x2611;, then
        /// &amp;nbsp;Ft&amp;nbsp;Rucker. Any value other than "True" gives the empty box
        /// &amp;#x2610;.
        /// </summary>
        private string getAirframeApplicabilityHtml(string name, string value)
        {
            string result = "";
            if (name != "AC130J")
            {
                result = "&nbsp;&nbsp;&nbsp;&nbsp;";
            }
            result += (value == "True") ? "&#x2611;" : "&#x2610;";
            result += "&nbsp;" + name.Replace(" ", "&nbsp;");
            return result;

        }


        [WebMethod]
        public void GetLessons()
        {
            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            DbToWeb dbtow = new DbToWeb();
            // The airframe names come from DbToWeb and drive both the field mapping and the HTML,
            // in the order they are returned.
            string[] airframeNames = dbtow.getAirframeNames(cs);

            List<lessons> jsonObj = new List<lessons>();
            using (SqlConnection con = new SqlConnection(cs))
            {
                // There is no ORDER BY, so the lessons arrive in whatever order the server returns
                // them.
                SqlCommand cmd = new SqlCommand("SELECT * from Lesson");
                cmd.Connection = con;
                con.Open();

                SqlDataReader dr = cmd.ExecuteReader();

                int airframesOrdinal = -1;
                try
                {
                    // GetOrdinal throws IndexOutOfRangeException when the column is absent. The
                    // ordinal then stays -1, which makes the read at the bitmask step fail and
                    // fall back to per-airframe columns.
                    airframesOrdinal = dr.GetOrdinal("airframes");
                }
                catch (IndexOutOfRangeException)
                {
                    // Column not found, use old-fashioned method
                }

                while (dr.Read())
                {
                    lessons s = new lessons();
                    s.Id = Convert.ToInt32(dr["ID"]);
                    s.LESSID = Convert.ToInt32(dr["LESSID"]);
                    s.LESSNUMBER = dr["LESSNUMBER"].ToString();
                    s.LESSTITLE = dr["LESSTITLE"].ToString();
                    string revNumber = dr["LESSREV"].ToString();
                    // A LESSREV of 0 is treated as "no revision", so both REVNUMBER and REV become
                    // "" and no lookup runs.
                    if (revNumber == "0") {
                        revNumber = "";
                    }
                    s.REVNUMBER = revNumber;
                    s.REV = getRevName(revNumber, cs);
                    s.REVDATE = dbtow.interpretDate(dr["REVDATE"].ToString());
					string mediaId = dr["MEDIAIku"].ToString();
					s.MEDIANUMBER = mediaId;
					// The media id is passed as it is; only an empty id skips the lookup.
					s.MEDIA = getMediaName(mediaId, cs);
					string subtypeId = dr["SUBTYPE"].ToString();
					// Subtype, classification, MP and both instructor ids apply the same rule: 0
					// becomes "" before the lookup.
					if (subtypeId == "0") {
						subtypeId = "";
					}
					s.SUBTYPENUMBER = subtypeId;
					s.SUBTYPE = getSubtypeName(subtypeId, cs);
                    s.FEADATE = dbtow.interpretDate(dr["FEADATE"].ToString());
                    string statusNumber = dr["STATUS"].ToString();
                    s.STATUSNUMBER = statusNumber;
                    s.LESS_STATUS = getStatusName(statusNumber, cs);
                    string classNumber = dr["CLASSIFICATION"].ToString();
                    if (classNumber == "0") {
                        classNumber = "";
                    }
                    s.CLASSNUMBER = classNumber;
					s.LESS_CLASSIFICATION = getClassificationName(classNumber, cs);
					string icwl = dr["ICWL"].ToString();
					// An ICWL of 0 is sent as an empty string.
					s.ICWL = icwl == "0" ? "" : icwl;
                    string mpNumber = dr["MP"].ToString();
                    if (mpNumber == "0")
                    {
                        mpNumber = "";
                    }
                    s.MPNUMBER = mpNumber;
                    s.MP = getMpName(mpNumber, cs);
					s.LESSNOTE = dr["LESSNOTE"].ToString();
					s.MESL = dr["MESL"].ToString();
					List<string> afHtml = new List<string>();

					afHtml.Add("<div style='display:inline-block;'>");
					try
					{
						// The signed column value is reinterpreted as an unsigned bit set for
						// DbToWeb.isApplicableAirframe. Any exception in this block, such as the
						// -1 ordinal or a NULL value, switches to the per-column path in the
						// catch.
						uint af = (uint)dr.GetInt32(airframesOrdinal);
						foreach (string name in airframeNames)
						{
                            // Applicable airframes get the text "True" and the others get "",
                            // matching the values the per-column path reads.
                            string value = dbtow.isApplicableAirframe(name, af, "") ? "True" : "";
							setLessonAirframeField(s, name, value);
							afHtml.Add(getAirframeApplicabilityHtml(name, value));
						}
					}
					catch
					{
						foreach (string name in airframeNames)
						{
							string colName = dbtow.getAirframeColumnName(name);
							string value = "";
							try
							{
								// Reading a column that does not exist throws
								// IndexOutOfRangeException. The airframe is then shown unchecked
								// with an empty value.
								value = dr[colName].ToString();
							}
							catch (IndexOutOfRangeException)
							{
								// Column not found, stay with the empty string
							}
							setLessonAirframeField(s, name, value);
							afHtml.Add(getAirframeApplicabilityHtml(name, value));
						}
					}
					afHtml.Add("</div>");
					// The entries are concatenated with no separator, because each one except the
					// first already carries its own leading spacing.
					s.Airframes = string.Join("", afHtml.ToArray());
					                  
                    string primaryId = dr["PRIMARY_INSTRUCTOR"].ToString();
                    if (primaryId == "0") {
                        primaryId = "";
                    }
					s.PRIMARY_INSTRUCTOR_NUMBER = primaryId;
					// An empty id is passed when the column was NULL or 0; the resulting text
					// comes from DbToWeb.identifyMember.
					s.PRIMARY_INSTRUCTOR = dbtow.identifyMember(primaryId, cs);
                    string alternateId = dr["ALTERNATE_INSTRUCTOR"].ToString();
                    if (alternateId == "0") {
                        alternateId = "";
                    }
					s.ALTERNATE_INSTRUCTOR_NUMBER = alternateId;
					s.ALTERNATE_INSTRUCTOR = dbtow.identifyMember(alternateId, cs);
                    jsonObj.Add(s);
                }
                con.Dispose();
            }

            var serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = Int32.MaxValue;
            // The JSON is written into the response directly, with the same raised length limit as
            // the other list services.
            Context.Response.Write(serializer.Serialize(jsonObj));
        }
    }
}
