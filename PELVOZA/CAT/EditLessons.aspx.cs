/*
 * Fills the option lists for the lesson editing form. It first checks that a session exists and
 * that the member's catroles value is "1". Page_Load then runs one query per lookup table, each on
 * its own connection, and turns every row into an option element whose value is the row id. The
 * joined markup for each list goes into its own label. A single list, revsarray, is reused for
 * every dropdown, so each block clears it before adding its placeholder. The instructor options
 * are built once and emitted twice, once as primary and once as alternate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class EditLessons : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing UserName is treated as an expired session. The page then writes only the
            // alert and the redirect script.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
            }
            else
            {

                string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                string userid = Session["UserID"].ToString();

                SqlConnection cnn6 = new SqlConnection(connetionString);
                cnn6.Open();
                SqlCommand cmdcrdnml6 = new SqlCommand("SELECT catroles from MEMBERS where id=@id");
                cmdcrdnml6.Parameters.AddWithValue("@id", userid);
                cmdcrdnml6.Connection = cnn6;
                SqlDataReader readercrdnml6 = cmdcrdnml6.ExecuteReader();


                string catrole = "";
                // Only the first matching member row is read. If none matches, catrole stays empty
                // and fails the check below.
                if (readercrdnml6.Read())
                {
                    catrole = readercrdnml6["catroles"].ToString();
                }
                // Any value other than "1" redirects to the default page without the alert that a
                // missing session shows.
                if (catrole != "1")
                {
                    Response.Write("<script>window.location.href='../Default.aspx'</script>");
                    cnn6.Dispose();
                    return;
                }
                cnn6.Dispose();



                //rev dropdown
                List<string> revsarray = new List<string>();
                // The placeholder is both selected and disabled, so the browser shows it first but
                // the user cannot pick it as a value.
                revsarray.Add("<option value='' selected disabled>Select Rev</option>");
                SqlConnection cnn = new SqlConnection(connetionString);
                cnn.Open();
                SqlCommand cmdcrdnml = new SqlCommand("SELECT * from REVIku order by id");
                cmdcrdnml.Connection = cnn;
                SqlDataReader readercrdnml = cmdcrdnml.ExecuteReader();
                while (readercrdnml.Read())
                {
                    string revid = readercrdnml["id"].ToString();
                    string revin = readercrdnml["REV"].ToString();

                    // The option value is the row id and its text is the REV column. For example,
                    // a row with id 3 and REV "B" becomes an option with value 3 that shows B, so
                    // the form posts the id.
                    revsarray.Add("<option value='" + revid + "'>" + revin + "</option>");
                }
                cnn.Dispose();
                // The joined string is a new value, so clearing revsarray for the next list leaves
                // Label2 unchanged.
                Label2.Text = string.Join("", revsarray.ToArray());



                //media dropdown
                revsarray.Clear();
                // revsarray was cleared just above. Without that, the media list would start with
                // every revision option.
                revsarray.Add("<option value='' selected disabled>Select Media Type</option>");

                SqlConnection cnn2 = new SqlConnection(connetionString);
                cnn2.Open();
                SqlCommand cmdcrdnml2 = new SqlCommand("SELECT * from MEDIAIku order by id");
                cmdcrdnml2.Connection = cnn2;
                SqlDataReader readercrdnml2 = cmdcrdnml2.ExecuteReader();
                while (readercrdnml2.Read())
                {
                    string mediaid = readercrdnml2["id"].ToString();
                    string mediain = readercrdnml2["MEDIA"].ToString();

                    revsarray.Add("<option value='" + mediaid + "'>" + mediain + "</option>");
                }
                cnn2.Dispose();
                Label3.Text = string.Join("", revsarray.ToArray());

                //status dropdown
                revsarray.Clear();
                revsarray.Add("<option value='' selected disabled>Select Status</option>");

                SqlConnection cnn3 = new SqlConnection(connetionString);
                cnn3.Open();
                SqlCommand cmdcrdnml3 = new SqlCommand("SELECT * from STATUSIku order by id");
                cmdcrdnml3.Connection = cnn3;
                SqlDataReader readercrdnml3 = cmdcrdnml3.ExecuteReader();
                while (readercrdnml3.Read())
                {
                    string statusid = readercrdnml3["id"].ToString();
                    string statusin = readercrdnml3["STATUS"].ToString();

                    revsarray.Add("<option value='" + statusid + "'>" + statusin + "</option>");
                }
                cnn3.Dispose();
                Label4.Text = string.Join("", revsarray.ToArray());


                //classification dropdown
                revsarray.Clear();
                revsarray.Add("<option value='' selected disabled>Select Classification</option>");

                SqlConnection cnn4 = new SqlConnection(connetionString);
                cnn4.Open();
                SqlCommand cmdcrdnml4 = new SqlCommand("SELECT * from CLASSIFICATION order by id");
                cmdcrdnml4.Connection = cnn4;
                SqlDataReader readercrdnml4 = cmdcrdnml4.ExecuteReader();
                while (readercrdnml4.Read())
                {
                    string stXid = readercrdnml4["id"].ToString();
                    string stXin = readercrdnml4["CLASSIFICATION"].ToString();

                    revsarray.Add("<option value='" + stXid+ "'>" + stXin + "</option>");
                }
                cnn4.Dispose();
                Label5.Text = string.Join("", revsarray.ToArray());

                //ICWL dropdown
                revsarray.Clear();
                // Unlike the first four placeholders, the ICWL, MP and subtype placeholders are
                // not disabled. Their empty value can therefore be submitted to leave that field
                // unset.
                revsarray.Add("<option value=''>Select ICWL</option>");

                SqlConnection cnn5 = new SqlConnection(connetionString);
                cnn5.Open();
                SqlCommand cmdcrdnml5 = new SqlCommand("SELECT * from ICWL order by id");
                cmdcrdnml5.Connection = cnn5;
                SqlDataReader readercrdnml5 = cmdcrdnml5.ExecuteReader();
                while (readercrdnml5.Read())
                {
                    string stXid = readercrdnml5["id"].ToString();
                    string stXin = readercrdnml5["ICWL"].ToString();

                    revsarray.Add("<option value='" + stXid + "'>" + stXin + "</option>");
                }
                cnn5.Dispose();
                Label6.Text = string.Join("", revsarray.ToArray());


                //mp dropdown
                revsarray.Clear();
                revsarray.Add("<option value=''>Select MP</option>");

                SqlConnection cnn7 = new SqlConnection(connetionString);
                cnn7.Open();
                SqlCommand cmdcrdnml7 = new SqlCommand("SELECT * from MP order by id");
                cmdcrdnml7.Connection = cnn7;
                SqlDataReader readercrdnml7 = cmdcrdnml7.ExecuteReader();
                while (readercrdnml7.Read())
                {
                    string stXid = readercrdnml7["id"].ToString();
                    string stXin = readercrdnml7["MP"].ToString();

                    revsarray.Add("<option value='" + stXid + "'>" + stXin + "</option>");
                }
                cnn7.Dispose();
                Label12.Text = string.Join("", revsarray.ToArray());

                //subtype dropdown
                revsarray.Clear();
                revsarray.Add("<option value=''>Select Subtype</option>");

                SqlConnection cnn8 = new SqlConnection(connetionString);
                cnn8.Open();

                SqlCommand cmdcrdnml8 = new SqlCommand("SELECT * from Subtypes order by id");
                cmdcrdnml8.Connection = cnn8;
                SqlDataReader readercrdnml8 = cmdcrdnml8.ExecuteReader();
                while (readercrdnml8.Read())
                {
                    string stXid = readercrdnml8["id"].ToString();
                    string stXin = readercrdnml8["Subtype"].ToString();

                    revsarray.Add("<option value='" + stXid + "'>" + stXin + "</option>");
                }
                cnn8.Dispose();
                Label14.Text = string.Join("", revsarray.ToArray());


                /// instructors

                revsarray.Clear();
                revsarray.Add("<option value=''>Select Primary Instructor</option>");


                SqlConnection cnn9 = new SqlConnection(connetionString);
                cnn9.Open();
                // Only members with catroles 4 are listed. The reader below asks for FIRSTNAME,
                // LASTNAME and USERNAME in a different case than the SELECT uses, which works
                // because SqlDataReader's name lookup falls back to a case-insensitive match.
                SqlCommand cmdcrdnml9 = new SqlCommand("SELECT Id, firstname, lastname, username, catrole_status from Members where catroles=4");
                cmdcrdnml9.Connection = cnn9;
                SqlDataReader readercrdnml9 = cmdcrdnml9.ExecuteReader();
                while (readercrdnml9.Read())
                {
                    string lastid = readercrdnml9["Id"].ToString();
                    string firstname = readercrdnml9["FIRSTNAME"].ToString();
                    string lastname = readercrdnml9["LASTNAME"].ToString();
                    string username = readercrdnml9["USERNAME"].ToString();
                    string statusin = readercrdnml9["catrole_status"].ToString();

                    // A catrole_status of "2" still produces a selectable option, but it is drawn
                    // in maroon and ends with an [INACTIVE] suffix.
                    if (statusin != "2")
                    {
                        // Each option reads "Last, First (username)", and all three parts are
                        // HTML-encoded.
                        revsarray.Add("<option value='" + lastid + "'>" + HttpUtility.HtmlEncode(lastname) + ", " + HttpUtility.HtmlEncode(firstname) + " (" + HttpUtility.HtmlEncode(username) + ")</option>");
                    }
                    else
                    {
                        revsarray.Add("<option style='color: maroon' value='" + lastid + "'>" + HttpUtility.HtmlEncode(lastname) + ", " + HttpUtility.HtmlEncode(firstname) + " (" + HttpUtility.HtmlEncode(username) + ") [INACTIVE]</option>");
                    }
                }
                cnn9.Dispose();
                // Copying the instructor options into an array keeps one set that can be emitted
                // twice with different first entries. The list itself is cleared right after.
                string[] instruct = revsarray.ToArray();
                revsarray.Clear();
                Label16.Text = string.Join("", instruct);
                //alternate instructor
                instruct[0] = "<option value=''>Select Alternate Instructor</option>";
                Label17.Text = string.Join("", instruct);

            }


        }
    }

}
