/*
 * Provides a script-callable web method that writes every review row, in id order, as JSON. Each
 * review gets its lesson number and title (looked up by lessid), both dates normalised by
 * interpretDate, and the instructor and last-change author ids turned into readable names by
 * identifyMember. Every lookup opens its own connection while the outer reader is in use.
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
    public class getreviews : System.Web.Services.WebService
    {


        /// <summary>
        /// Turns the 1900-01-01 placeholder into "" and reformats any other non-empty date as
        /// MM/dd/yyyy. For example, "12/1/2019 12:00:00 AM" becomes "12/01/2019". Text that
        /// DateTime.Parse cannot read throws.
        /// </summary>
        private string interpretDate(string date)
        {
                    if (date == "1/1/1900 12:00:00 AM")
                    {
                        date = "";
                    }
                    if (date != "")
                    {                 
                        date = DateTime.Parse(date).ToString("MM/dd/yyyy");
                    }
            return date;
        }

        /// <summary>
        /// Returns "Last, First (username)", for example "Doe, Jan (jdoe)". An empty id returns ""
        /// without a query, and an unknown id also returns "". If several members match, the last
        /// one read wins.
        /// </summary>
        private string identifyMember(string memberId, string cs)
        {
            string foundMember = "";
            if (memberId != "")
            {
                SqlConnection con = new SqlConnection(cs);
                con.Open();
                SqlCommand cmd = new SqlCommand("SELECT * from members where id=@id");
                cmd.Parameters.AddWithValue("@id", (object)memberId ?? DBNull.Value);
                cmd.Connection = con;
                SqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    string firstName = dr["firstname"].ToString();
                    string lastName = dr["lastname"].ToString();
                    string loginName = dr["username"].ToString();
                    foundMember = lastName + ", " + firstName + " (" + loginName + ")";
                }
                con.Dispose();
            }
            return foundMember;

        }

        [WebMethod]
        public void GetReviews()
        {
            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            List<Review> jsonObj = new List<Review>();
            using (SqlConnection con = new SqlConnection(cs))
            {
                SqlCommand cmd = new SqlCommand("SELECT * from review order by id");
                cmd.Connection = con;
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    Review s = new Review();
                    s.Id = Convert.ToInt32(dr["ID"]);
                    string lessid = dr["lessid"].ToString();
                    // lessid and instructorid must be non-NULL integers, because Convert.ToInt32
                    // throws on DBNull.
                    s.lessid = Convert.ToInt32(dr["lessid"]);
                    string lessname = "";
                    SqlConnection con1 = new SqlConnection(cs);
                    con1.Open();
                    // Looks the lesson up by its lessid column and builds "number | title". If no
                    // lesson matches, lessname is "".
                    SqlCommand cmd1 = new SqlCommand("SELECT * from lesson where lessid=@lessid"); 
                    cmd1.Parameters.AddWithValue("@lessid", lessid);
                    cmd1.Connection = con1;
                    SqlDataReader dr1 = cmd1.ExecuteReader();
                    while (dr1.Read())
                    {
                        string lessnumber = dr1["lessnumber"].ToString();                 
                        string lesstitle = dr1["lesstitle"].ToString();
                        lessname = lessnumber + " | " + lesstitle;                 
                    }   
                    con1.Dispose();
                    s.lessname = lessname;
                 
                    string reviewDate = dr["review_date"].ToString();
                    s.review_date = interpretDate(reviewDate);

                    string instructorid = dr["instructorid"].ToString();
                    s.instructorid = Convert.ToInt32(dr["instructorid"]);
                    // The numeric instructor id is kept alongside the resolved name so the client
                    // has both.
                    s.instructorname = identifyMember(instructorid, cs);
                    string lastDate = dr["last_change_date"].ToString();
                    s.last_change_date = interpretDate(lastDate);
                    string author = dr["last_change_author"].ToString();
                    // A NULL last_change_author reads as "", which identifyMember maps to ""
                    // without querying.
                    s.last_author_name = identifyMember(author, cs);
                    s.comments = dr["comments"].ToString();

                    jsonObj.Add(s);
                }
                con.Dispose();
            }

            var serializer = new JavaScriptSerializer();
            // The length limit is raised to the maximum before the list is written straight into
            // the response.
            serializer.MaxJsonLength = Int32.MaxValue;
            Context.Response.Write(serializer.Serialize(jsonObj));
        }
    }
}
