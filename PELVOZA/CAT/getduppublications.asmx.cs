/*
 * Returns, as a JSON array written straight to the response, the publications whose publication
 * number is shared by more than one PUBS row. For each PUBS row it first gathers the linked lesson
 * ids from PUBLESS into a string of anchors, then counts rows with the same trimmed number. The
 * row is added only when that count exceeds one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    /// <summary>
    /// ScriptService lets client script call the method over HTTP as well as through SOAP.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class getduppublications : System.Web.Services.WebService
    {
        /// <summary>
        /// Returns void and writes JSON to Context.Response itself, so the JSON text forms the
        /// response body.
        /// </summary>
        [WebMethod]
        public void GetPublications()
        {
            string myConnectionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;


            List<PELVOZA.CAT.duppublications> publications = new List<PELVOZA.CAT.duppublications>();

            using (SqlConnection myConnection = new SqlConnection(myConnectionString))
            {
                SqlCommand sqlCom = new SqlCommand("SELECT * from PUBS order by id");
                sqlCom.Connection = myConnection;
                myConnection.Open();
                SqlDataReader results = sqlCom.ExecuteReader();
                while (results.Read())
                {
                    PELVOZA.CAT.duppublications pubmodel = new PELVOZA.CAT.duppublications();
                    int idid = Convert.ToInt32(results["ID"]);
                    int pubid = Convert.ToInt32(results["pubid"]);
                    string pubname = results["pubname"].ToString();
                    string pubnumber = results["pubnumber"].ToString();
   
                    string lessons = "";

                    // A separate connection is needed because the outer reader is still open on
                    // myConnection.
                    SqlConnection myConnection23 = new SqlConnection(myConnectionString);
                    myConnection23.Open();
                    SqlCommand sqlCom23 = new SqlCommand("SELECT * from PUBLESS where publessidfk=" + pubid.ToString());
                    sqlCom23.Connection = myConnection23;
                    SqlDataReader results23 = sqlCom23.ExecuteReader();
                    while (results23.Read())
                    {
                        string lessidf = results23["lesspubidfk"].ToString();
                        // Each linked lesson id becomes an anchor to the lesson page, with the id
                        // as both query value and link text.
                        lessidf = "<a href='../CAT/Lesson.aspx?id=" + lessidf + "&objid=0&questionid=0'>" + lessidf + "</a>";
                        lessons = lessons + lessidf + ", ";
                    }
                    myConnection23.Dispose();

                    // Trim drops the final space and TrimEnd the final comma: "a, b, " becomes "a,
                    // b". With no links the result stays empty.
                    lessons = lessons.Trim();
                    lessons = lessons.TrimEnd(',');

                    pubnumber = pubnumber.Trim();
                    if (pubnumber != "" && pubnumber != null)
                    {

                        SqlConnection myConnection2342 = new SqlConnection(myConnectionString);
                        myConnection2342.Open();
                        // Single quotes are doubled so a pubnumber containing an apostrophe stays
                        // inside the string literal.
                        SqlCommand sqlCom2342 = new SqlCommand("SELECT count(*) as totalnum from PUBS where pubnumber='"+ pubnumber.Replace("'", "''") + "'");
                        sqlCom2342.Connection = myConnection2342;
                        SqlDataReader results2342 = sqlCom2342.ExecuteReader();
                        while (results2342.Read())
                        {
                            string totalcount = results2342["totalnum"].ToString();
                            int totalnumber = int.Parse(totalcount);
                            // Each PUBS row sharing a number is added separately, so three rows
                            // with one number yield three entries, each with PUBCOUNT 3.
                            if(totalnumber > 1)
                            {
                                pubmodel.Id = idid;
                                pubmodel.PUBNUMBER = pubnumber;
                                pubmodel.PUBNAME = pubname;
                                pubmodel.LESSONS = lessons;
                                pubmodel.PUBCOUNT = totalnumber;



                                publications.Add(pubmodel);
                            }
                        }
                        myConnection2342.Dispose();
                    }



                }
                myConnection.Dispose();
            }

            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
          // Raised to the maximum so a long list is not rejected by the serializer's default
          // length limit.
          javaScriptSerializer.MaxJsonLength = Int32.MaxValue;
            Context.Response.Write(javaScriptSerializer.Serialize(publications));
        }
    }
}
