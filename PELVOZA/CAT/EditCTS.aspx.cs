/*
 * Builds the HTML table rows for the CTS listing, but only for a signed-in member whose catroles
 * value is "1". Page_Load first checks the session and then looks the member up in MEMBERS. If
 * either check fails it writes an alert and a redirect script and stops. Otherwise it reads every
 * CTS row and appends one table row per record to a string, which becomes Label1's markup.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class EditCTS : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
                 string tablestring = "";

                     string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                    //allow access to this page or not
                    if (Session["UserID"] == null)
                    {
                        // The alert and the redirect go into the response as inline script. The
                        // return stops here, so no database connection is opened when there is no
                        // session.
                        Response.Write("<script>alert('Access Denied!')</script>");
                        Response.Write("<script>window.location.href='../Default.aspx'</script>");
                        return;
                    }
                    string userid = Session["UserID"].ToString();
                    SqlConnection cnnm = new SqlConnection(connetionString);
                    cnnm.Open();
                    // The member id is taken from the session rather than from the request, and it
                    // is bound as a parameter.
                    SqlCommand cmdcrdnmlm = new SqlCommand("SELECT * from MEMBERS where id=@id");
                    cmdcrdnmlm.Parameters.AddWithValue("@id", userid);
                    cmdcrdnmlm.Connection = cnnm;
                    SqlDataReader readercrdnmlm = cmdcrdnmlm.ExecuteReader();
                    while(readercrdnmlm.Read())
                    {
                    // Only the exact string "1" passes. Any other role, including the empty string
                    // that a NULL column gives through ToString, sends the user back to the
                    // default page.
                    string catroles = readercrdnmlm["catroles"].ToString();
                    if (catroles != "1")
                    {
                        Response.Write("<script>alert('Access Denied!')</script>");
                        Response.Write("<script>window.location.href='../Default.aspx'</script>");
                        // The connection is disposed before the early return, so leaving here does
                        // not keep it open.
                        cnnm.Dispose();
                        return;
                    }
                    }
                    cnnm.Dispose();

                    //access allowed. continue





                    SqlConnection cnn = new SqlConnection(connetionString);
                    cnn.Open();
                    SqlCommand cmdcrdnml = new SqlCommand("SELECT * from CTS order by id");
                    cmdcrdnml.Connection = cnn;
                    SqlDataReader readercrdnml = cmdcrdnml.ExecuteReader();

                    while (readercrdnml.Read())
                    {
                        string catid = readercrdnml["id"].ToString();
                        string ctsid = readercrdnml["CTSID"].ToString();
                        string ctsdesc = readercrdnml["CTSAIRFRAMEIku"].ToString();
                        string stmt = readercrdnml["CTSRELEASEDATE"].ToString();

                        // A NULL release date reads as an empty string and the cell stays blank.
                        // Any other value is parsed with the current culture and rewritten as
                        // two-digit month, two-digit day and four-digit year, separated by
                        // slashes.
                        if (stmt != "")
                        {
                            //ctsrelease
                            stmt = DateTime.Parse(stmt).ToString("MM/dd/yyyy");
                        }


                        tablestring = tablestring + "<tr>";

                        tablestring = tablestring + "<td>" + ctsid + "</td>";
                        // The description text is HTML-encoded before it goes into its cell.
                        tablestring = tablestring + "<td>" + HttpUtility.HtmlEncode(ctsdesc) + "</td>";
                        tablestring = tablestring + "<td>" + stmt + "</td>";
                        // The row's database id goes into a last cell that is not displayed, so
                        // the row keeps its id without showing it.
                        tablestring = tablestring + "<td style='display: none'>" + catid + "</td>";



                        tablestring = tablestring + "</tr>";

                    }
                    cnn.Dispose();


                    // A Label renders its Text as markup, so the accumulated rows appear as real
                    // table rows.
                    Label1.Text = tablestring;
        

        }
    }

}
