/*
 * Provides a script-callable web method that writes every PUBS row, in id order, as JSON. Each
 * publication gets its date normalised to MM/dd/yyyy, its revision text looked up in REVIku, and a
 * comma-separated list of HTML links to the lessons joined to it through PUBLESS. Each lookup
 * opens a separate connection while the outer reader is still reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Configuration;


namespace PELVOZA.CAT
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class getpublications : System.Web.Services.WebService
    {

        [WebMethod]
        public void GetPublications()
        {
            string cs = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            List<publications> jsonObj = new List<publications>();
            using (SqlConnection con = new SqlConnection(cs))
            {
                SqlCommand cmd = new SqlCommand("SELECT * from PUBS order by id");
                cmd.Connection = con;
                con.Open();

                SqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    publications s = new publications();
                    s.Id = Convert.ToInt32(dr["ID"]);
                    string pubid = dr["PUBID"].ToString();
                    // PUBID must be a non-NULL integer, because Convert.ToInt32 throws on DBNull.
                    // Its text form is used below to find the linked lessons.
                    s.PUBID = Convert.ToInt32(dr["PUBID"]);
                    s.PUBNUMBER = dr["PUBNUMBER"].ToString();
                    s.PUBNAME = dr["PUBNAME"].ToString();
                    string pubdate = dr["PUBDATE"].ToString();
                    // The 1900-01-01 midnight placeholder, as printed under a US-style culture, is
                    // shown as no date.
                    if (pubdate == "1/1/1900 12:00:00 AM")
                    {
                        pubdate = "";
                    }
                    if (pubdate != "")
                    {                 
                        pubdate = DateTime.Parse(pubdate).ToString("MM/dd/yyyy");
                    }
                    s.PUBDATE = pubdate;
                    string revid = dr["PUBREV"].ToString();
                    string rev = "";
                    // An empty PUBREV skips the lookup. Otherwise the last matching REVIku row
                    // supplies the text, and the raw id is still sent in PUBREV.
                    if (revid != "")
                    {
                        SqlConnection con1 = new SqlConnection(cs);
                        con1.Open();
                        SqlCommand cmd1 = new SqlCommand("SELECT * from REVIku where id=@id");
                        cmd1.Parameters.AddWithValue("@id", revid);
                        cmd1.Connection = con1;
                        SqlDataReader dr1 = cmd1.ExecuteReader();
                        while (dr1.Read())
                        {
                            rev = dr1["REV"].ToString();

                        }
                        con1.Dispose();
                    }
                    s.REV = rev;
                    string lesslist = "";
                    SqlConnection con2 = new SqlConnection(cs);
                    con2.Open();
                    // The join rows are matched on the publication's PUBID, not on its row id.
                    SqlCommand cmd2 = new SqlCommand("SELECT * from PUBLESS where publessidfk=@pubid"); 
                    cmd2.Parameters.AddWithValue("@pubid", pubid);
                    cmd2.Connection = con2;
                    SqlDataReader dr2 = cmd2.ExecuteReader();
   
                    while (dr2.Read())
                    {
                        string lessondates = dr2["lesspubidfk"].ToString();
                        // Each linked id becomes an anchor to the lesson page. For example, 42
                        // gives <a href='../CAT/Lesson.aspx?id=42&objid=0&questionid=0'>42</a>.
                        lessondates = "<a href='../CAT/Lesson.aspx?id=" + lessondates + "&objid=0&questionid=0'>" + lessondates + "</a>";
                        lesslist = lesslist + lessondates + ", ";                       
                    }
                    con2.Dispose();
                    // Trim drops the trailing space and then TrimEnd drops the final comma. For
                    // example, "a, b, " becomes "a, b". With no linked lessons the list is "".
                    lesslist = lesslist.Trim();
                    lesslist = lesslist.TrimEnd(',');
                    s.LESSONS = lesslist;
                    s.PUBREV = revid;
                    jsonObj.Add(s);
                }
                con.Dispose();
            }

            var serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = Int32.MaxValue;
            Context.Response.Write(serializer.Serialize(jsonObj));
        }
    }
}
