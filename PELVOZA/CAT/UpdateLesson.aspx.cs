/*
 * Handles a posted lesson edit form. It reads the caller's catroles, builds an UPDATE of the
 * LESSON row named by the posted lessonid with a SET list that depends on that role, runs it, then
 * alerts and redirects. Each placeholder added to the SET clause gets its matching SqlParameter in
 * the same step, while airframe columns are written as literals. After the update the row is read
 * again to get its lessid. That value is used in the redirect when the query string id is
 * "lesson"; any other id redirects to the lesson editing list.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PELVOZA.CAT
{
    public partial class UpdateLesson : System.Web.UI.Page
    {
        /// <summary>
        /// Turns a missing or empty form value into DBNull so the column becomes NULL rather than
        /// an empty string. The cast to object lets both branches of the conditional share one
        /// type.
        /// </summary>
        private static object NullIfEmpty(string value)
        {
            return string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            #region Read Roles
            string role = "";
            string strid = Session["UserID"].ToString();
            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection conns = new SqlConnection(CS);
            conns.Open();
            SqlCommand reads = new SqlCommand("SELECT catroles from Members where id=@id");
            reads.Parameters.AddWithValue("@id", strid);
            reads.Connection = conns;
            SqlDataReader sdrs = reads.ExecuteReader();

            // Only the first row is read. An unknown user leaves role empty and is rejected below.
            if (sdrs.Read())
            {
                role = sdrs["catroles"].ToString();
            }
            conns.Dispose();

            // Roles other than 1, 2, 3, 4, 5 and 7 get the same timeout message and redirect as a
            // missing session, and nothing is updated.
            if (role != "1" && role != "2" && role != "3" && role != "4" && role != "5" && role != "7")
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            #endregion
            #region Populate textfield
            string id2 = Request.QueryString["id"];
            DbToWeb db = new DbToWeb();       
            NameValueCollection nvc = Request.Form;
            string lessonid = nvc["lessonid"];                       
            string LESSNUMBER = nvc["LESSNUMBER"];            
            string LESSTITLE = nvc["LESSTITLE"];
            string REV = nvc["REV"];            
            string REVDATE = nvc["REVDATE"];            
            string MEDIATYPE = nvc["MEDIATYPE"];            
            string SUBTYPE = nvc["SUBTYPE"];            
            string FEADATE = nvc["FEADATE"];            
            string STATUS = nvc["STATUS"];            
            string CLASSIFICATION = nvc["CLASSIFICATION"];            
            string ICWL = nvc["ICWL"];            
            string LESSNOTE = nvc["LESSNOTE"];
            string MESL = nvc["MESL"];
            string MP = nvc["MP"];            
            string PRIMARYINSTRUCTOR = nvc["PRIMARYINSTRUCTOR"];
            string ALTERNATEINSTRUCTOR = nvc["ALTERNATEINSTRUCTOR"];            

            List<string> lid = new List<string> { };
            List<SqlParameter> prms = new List<SqlParameter>();

            // Role 1 enters every branch below and so sets every column. Each other role sets only
            // its own subset. For example, role 3 sets revision, revision date, ICWL,
            // classification, note and airframes, but leaves number, title and the instructors
            // unchanged.
            if (role == "1")
            {
                lid.Add("LESSNUMBER=@LESSNUMBER, LESSTITLE=@LESSTITLE, MEDIAIku=@MEDIATYPE");
                // LESSNUMBER, LESSTITLE, MESL and LESSNOTE become empty strings when not posted,
                // while the other fields become NULL through NullIfEmpty.
                prms.Add(new SqlParameter("@LESSNUMBER", LESSNUMBER ?? ""));
                prms.Add(new SqlParameter("@LESSTITLE", LESSTITLE ?? ""));
                // The posted MEDIATYPE value is written to the MEDIAIku column.
                prms.Add(new SqlParameter("@MEDIATYPE", NullIfEmpty(MEDIATYPE)));
                lid.Add("SUBTYPE=@SUBTYPE");
                prms.Add(new SqlParameter("@SUBTYPE", NullIfEmpty(SUBTYPE)));
                lid.Add("FEADATE=@FEADATE");
                prms.Add(new SqlParameter("@FEADATE", NullIfEmpty(FEADATE)));
                lid.Add("STATUS=@STATUS, MESL=@MESL");
                prms.Add(new SqlParameter("@STATUS", NullIfEmpty(STATUS)));
                prms.Add(new SqlParameter("@MESL", MESL ?? ""));
                lid.Add("MP=@MP");
                prms.Add(new SqlParameter("@MP", NullIfEmpty(MP)));
            }
            if (role == "1" || role == "3")
            {
                lid.Add("LESSREV=@REV");
                prms.Add(new SqlParameter("@REV", NullIfEmpty(REV)));
                lid.Add("REVDATE=@REVDATE");
                prms.Add(new SqlParameter("@REVDATE", NullIfEmpty(REVDATE)));
                lid.Add("ICWL=@ICWL");
                prms.Add(new SqlParameter("@ICWL", NullIfEmpty(ICWL)));
            }
            if (role == "1" || role == "2" || role == "3")
            {
                lid.Add("CLASSIFICATION=@CLASSIFICATION");
                prms.Add(new SqlParameter("@CLASSIFICATION", NullIfEmpty(CLASSIFICATION)));
                lid.Add("LESSNOTE=@LESSNOTE");
                prms.Add(new SqlParameter("@LESSNOTE", LESSNOTE ?? ""));

                // Each airframe name maps to a LESSON column. A checkbox posted as "on" under
                // "FORM" plus that column name sets the column to True and ORs the airframe's flag
                // into airframes. An unchecked or missing box sets the column to False.
                string[] airframeNames = db.getAirframeNames(CS);
                UInt32 airframes = 0;

                foreach (var afName in airframeNames) {
                    string col = db.getAirframeColumnName(afName);
                    if (nvc["FORM"+col] == "on") {
                        airframes |= db.getAirframeFlagValue(afName, "");
                        // AC130J gets no True or False column assignment, but its flag still
                        // counts toward airframes when checked.
                        if (col != "AC130J") {
                            lid.Add(col + "='True'");
                        }
                    } else {
                        if (col != "AC130J") {
                            lid.Add(col + "='False'");
                        }
                    }
                }
                // The combined bitmask is written as a number. For example, if the checked
                // airframes' flags were 1 and 4, this adds airframes=5.
                lid.Add("airframes=" + airframes.ToString());
            }
            // Roles 1, 4, 5 and 7 set the primary and alternate instructors, and a blank choice
            // becomes NULL.
            if (role == "1" || role == "4" || role == "5" || role == "7")
            {
                lid.Add("PRIMARY_INSTRUCTOR=@PRIMARYINSTRUCTOR");
                prms.Add(new SqlParameter("@PRIMARYINSTRUCTOR", NullIfEmpty(PRIMARYINSTRUCTOR)));
                lid.Add("ALTERNATE_INSTRUCTOR=@ALTERNATEINSTRUCTOR");
                prms.Add(new SqlParameter("@ALTERNATEINSTRUCTOR", NullIfEmpty(ALTERNATEINSTRUCTOR)));
            }

            SqlConnection con = new SqlConnection(CS);
            // Every role that passed the check enters at least one branch above, so the SET list
            // is never empty when this runs.
            SqlCommand cmd = new SqlCommand("UPDATE LESSON SET " + String.Join(", ", lid.ToArray()) + " where id=@lessonid", con);
            cmd.Parameters.AddRange(prms.ToArray());
            cmd.Parameters.AddWithValue("@lessonid", lessonid);
            con.Open();
            cmd.ExecuteNonQuery();
            con.Dispose();
            #endregion
            #region Read lesson id
            // les stays empty if no LESSON row matches, which leaves the id blank in the redirect
            // URL.
            string les = "";
            SqlConnection Conn5 = new SqlConnection(CS);
            Conn5.Open();
            SqlCommand read5 = new SqlCommand("SELECT * from LESSON where id=@lessonid");
            read5.Parameters.AddWithValue("@lessonid", lessonid);
            read5.Connection = Conn5;
            SqlDataReader sdr5 = read5.ExecuteReader();
            while (sdr5.Read())
            {
                les = sdr5["lessid"].ToString();
            }
            Conn5.Dispose();
            #endregion
            // Both branches show the same alert; only the destination differs.
            if (id2 == "lesson")
            {
                Response.Write("<script>alert('Lesson Updated')</script>");
                Response.Write("<script>window.location.href='../CAT/Lesson.aspx?id=" + les + "&objid=0&questionid=0'</script>");
            }
            else
            {
                Response.Write("<script>alert('Lesson Updated')</script>");
                Response.Write("<script>window.location.href='../CAT/EditLessons.aspx'</script>");
            }
        }
    }
}
