/*
 * Provides a script-callable web method that returns every Feedback row, in id order, as a JSON
 * array. The array is written straight into the HTTP response instead of being returned. Each row
 * is enriched with three extra values: the lesson number and title (looked up by lessid), the
 * feedback type text (looked up in Feedback_Types), and a Yes/No form of the tcp flag. Each lookup
 * opens its own connection because the outer reader keeps the main one busy. Dates are normalised
 * to MM/dd/yyyy, and the 1900-01-01 placeholder becomes blank.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Configuration;

namespace PELVOZA.CAT
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class getfeedback : System.Web.Services.WebService
    {

        /// <summary>
        /// The method returns void, so the JSON written below is the whole body of the response.
        /// </summary>
        [WebMethod]
        public void GetFeedback()
        {
            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            List<feedback> jsonObj = new List<feedback>();

            using (SqlConnection con = new SqlConnection(cs))
            {

                SqlCommand cmd = new SqlCommand("SELECT * from Feedback order by id");
                cmd.Connection = con;
                con.Open();

                SqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    feedback s = new feedback();
                    // Convert.ToInt32 throws on DBNull. ID, lessid, feedback_type and tcp must
                    // therefore be non-NULL, or the whole request fails.
                    s.Id = Convert.ToInt32(dr["ID"]);
                string lessid = dr["lessid"].ToString();
                s.lessid = Convert.ToInt32(dr["lessid"]);
                  
                 string lessname = "";
                SqlConnection con1 = new SqlConnection(cs);
                con1.Open();
                // Matches on the lesson's lessid column, not its id. If several lessons match, the
                // last one sets both lessname and mediaIKU; if none match, lessname stays "".
                SqlCommand cmd1 = new SqlCommand("SELECT * from lesson where lessid=@lessid"); 
                cmd1.Parameters.AddWithValue("@lessid", lessid);
                cmd1.Connection = con1;
                SqlDataReader dr1 = cmd1.ExecuteReader();
   
                while (dr1.Read())
                {
                    string lessnumber = dr1["lessnumber"].ToString();                 
                    string lesstitle = dr1["lesstitle"].ToString();
                    // Joins the two parts with " | ", for example "101" and "Intro" give "101 |
                    // Intro".
                    lessname = lessnumber + " | " + lesstitle;
                    s.mediaIKU = dr1["MEDIAIku"].ToString();                 
                }   
            
                  con1.Dispose();
                    s.lessname = lessname;
                
                string feedback_date = dr["feedback_date"].ToString();
                   // This literal is how midnight on 1900-01-01 prints under a US-style culture.
                   // The value is treated as "no date". In any other culture the literal does not
                   // match, and the date is reformatted instead.
                   if (feedback_date == "1/1/1900 12:00:00 AM")
                    {
                        feedback_date = "";
                    }
                    if (feedback_date != "")
                    {                 
                        // A non-placeholder date is reparsed and written as MM/dd/yyyy. For
                        // example, "7/4/2020 12:00:00 AM" becomes "07/04/2020".
                        feedback_date = DateTime.Parse(feedback_date).ToString("MM/dd/yyyy");
                    }
                      s.feedback_date = feedback_date;
                     
                    string feedback_type = dr["feedback_type"].ToString();
                    s.feedbacktypeid = Convert.ToInt32(dr["feedback_type"]);
                    string feedbacktype = "";
                   
                    SqlConnection conz = new SqlConnection(cs);
                    conz.Open();
                    // The numeric feedback type is kept in feedbacktypeid, and its text from
                    // Feedback_Types goes into feedbacktype. The last matching row wins, and "" is
                    // used when no row matches.
                    SqlCommand cmdz = new SqlCommand("SELECT * from Feedback_Types where id=@id"); 
                    cmdz.Parameters.AddWithValue("@id", feedback_type);
                    cmdz.Connection = conz;
                    SqlDataReader drz = cmdz.ExecuteReader();
   
                while (drz.Read())
                {
                    feedbacktype = drz["feedback_type"].ToString();
                                 
                }   
            
                  conz.Dispose();
                   
                    s.feedbacktype = feedbacktype;

                    s.tcpid = Convert.ToInt32(dr["tcp"]);
                    string tcp = dr["tcp"].ToString();
                    string tcpname = "";
                    // Only the exact text "1" gives "Yes"; "0", an empty value or any other text
                    // gives "No".
                    if (tcp == "1")
                    {
                        tcpname = "Yes";

                    }
                    else
                    {
                        tcpname = "No";
                    }
                    s.tcpname = tcpname;
                // The remaining answer columns are copied as text without changes; NULL values
                // become "".
                s.duration_rxn = dr["duration_rxn"].ToString();
                s.duration_sugg = dr["duration_sugg"].ToString();
                s.content_rxn = dr["content_rxn"].ToString();
                s.flow_rxn = dr["flow_rxn"].ToString();
                s.functlty_rxn = dr["functlty_rxn"].ToString();
                s.inc_know_rxn = dr["inc_know_rxn"].ToString();
                s.sense_rxn = dr["sense_rxn"].ToString();
                s.objectvs_rxn = dr["objectvs_rxn"].ToString();
                s.accuracy_rxn = dr["accuracy_rxn"].ToString();
                s.engaging_rxn = dr["engaging_rxn"].ToString();
                s.needs_mm_rxn = dr["needs_mm_rxn"].ToString();
                s.needs_ui_rxn = dr["needs_ui_rxn"].ToString();
                s.issues_rxn = dr["issues_rxn"].ToString();
                s.sg_used_rxn = dr["sg_used_rxn"].ToString();
                s.sg_value_rxn = dr["sg_value_rxn"].ToString();
                s.ci_style_rxn = dr["ci_style_rxn"].ToString();
                s.ppt_value_rxn = dr["ppt_value_rxn"].ToString();
                s.ppt_fit_rxn = dr["ppt_fit_rxn"].ToString();
                s.ppt_amt_rxn = dr["ppt_amt_rxn"].ToString();
                s.format_rxn = dr["format_rxn"].ToString();
                s.need_aids_rxn = dr["need_aids_rxn"].ToString();
                s.comments = dr["comments"].ToString();
                   jsonObj.Add(s);
                    
                }
                con.Dispose();
            }

            var serializer = new JavaScriptSerializer();
            // Raises the serializer's length limit to the maximum so a large result set is not
            // rejected for exceeding the default limit.
            serializer.MaxJsonLength = Int32.MaxValue;
            Context.Response.Write(serializer.Serialize(jsonObj));
        
        }
    }
}
