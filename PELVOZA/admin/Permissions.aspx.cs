/*
 * Builds the member-permissions admin page for a logged-in session whose role is "1", filling six
 * labels with raw HTML. For each of three flags on MEMBERS (userroles, catroles, soibuilds) it
 * runs one query that lists members whose flag is 1 as table rows, then one query over all members
 * that lists everyone else as dropdown options, so within each pair the two lists split the
 * members between them. Every query opens its own connection from the same connection string,
 * reads to the end and disposes it before the next one starts. Nothing is kept between requests;
 * all six lists are rebuilt on every load.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//INCLUDE REFERENCES BELOW
using System.Configuration;
using System.Data.SqlClient;


namespace PELVOZA.admin
{
    public partial class Permissions : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //CHECK FOR LOGGED IN USER
            if (Session["UserName"] == null)
            {
                // The alert shows before the client-side navigation, and the return below skips
                // every query, so none of the six labels is filled.
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                //this will redirect to login page when session time out
                return;
            }

            //CHECK THE USER ROLE
            string userrole = Session["UserRole"].ToString();
            // UserRole is read as soon as UserName is present; if it were missing, ToString would
            // throw a NullReferenceException. Only the exact string "1" gets past this check.
            if (userrole != "1")
            {
                // Same pattern as the timeout branch: an alert, a script redirect, and an early
                // return before any database work.
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            //CREATE TABLE AND PULL DATA
            string dropstring = "";

            //ADD EVERYONE
            string everyone = "";
            // This one connection string is reused by all six queries; a missing "Database1.mdf"
            // entry makes the indexer return null and this line throw.
            string conviews = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection con1view = new SqlConnection(conviews);
            con1view.Open();
            // Only members whose userroles is 1. Ordering by last name and then first name keeps
            // this table and the dropdown below in the same order.
            SqlCommand com1view = new SqlCommand("SELECT * from MEMBERS where userroles=1 order by lastname, firstname");
            com1view.Connection = con1view;
            SqlDataReader reader1view = com1view.ExecuteReader();
            while (reader1view.Read())
            {
                string mid = reader1view["id"].ToString();
                string fname = reader1view["firstname"].ToString();
                string lname = reader1view["lastname"].ToString();
                string uname = reader1view["username"].ToString();

                // Names are HTML-encoded because the label emits its Text as markup. The id goes
                // in a hidden cell so the row carries it without showing it. With no matching
                // members the string stays empty and Label1 shows no rows.
                everyone = everyone + "<tr>" +
                    "<td>" + HttpUtility.HtmlEncode(lname) + ", " + HttpUtility.HtmlEncode(fname) + " (" + HttpUtility.HtmlEncode(uname) + ")</td>" +
                    "<td style='display: none'>" + mid + "</td>" +
                    "</tr>";
            }
            // Disposing the connection also closes the reader that is still open on it.
            con1view.Dispose();

            Label1.Text = everyone;


            //ADD DROPDOWN MEMBERS
            dropstring += "<option value=''>Select Member</option>";
            // A new connection is needed because the first one has been disposed. The placeholder
            // option with an empty value, added above, stays first in the list.
            SqlConnection con1drop = new SqlConnection(conviews);
            con1drop.Open();
            SqlCommand com1drop = new SqlCommand("SELECT * from MEMBERS order by lastname, firstname");
            com1drop.Connection = con1drop;
            SqlDataReader reader1drop = com1drop.ExecuteReader();
            while (reader1drop.Read())
            {
                string mid = reader1drop["id"].ToString();
                string fname = reader1drop["firstname"].ToString();
                string lname = reader1drop["lastname"].ToString();
                string uname = reader1drop["username"].ToString();
                string urole = reader1drop["userroles"].ToString();

                // Keeps every member whose userroles is anything but "1", the complement of the
                // table query; a NULL column reads as an empty string and so is listed as an
                // option.
                if (urole != "1")
                {
                    // The option text joins last and first name with "," and no space, unlike the
                    // ", " used in the table rows.
                    dropstring = dropstring + "<option value='" + HttpUtility.HtmlEncode(mid) + "'>" + HttpUtility.HtmlEncode(lname) + "," + HttpUtility.HtmlEncode(fname) + " (" + HttpUtility.HtmlEncode(uname) + ")" + "</option>";
                }
            }
            con1drop.Dispose();

            // Label2 holds only option elements, with the placeholder first.
            Label2.Text = dropstring;

            //ADD CATEG ADMINS
            string catadmins = "";
            SqlConnection conviewscat = new SqlConnection(conviews);
            conviewscat.Open();
            // Second pair of lists, keyed on catroles; the query and row markup follow the
            // userroles table above.
            SqlCommand comviewscat = new SqlCommand("SELECT * from MEMBERS where catroles=1 order by lastname, firstname");
            comviewscat.Connection = conviewscat;
            SqlDataReader readerviewscat = comviewscat.ExecuteReader();
            while (readerviewscat.Read())
            {
                string mid = readerviewscat["id"].ToString();
                string fname = readerviewscat["firstname"].ToString();
                string lname = readerviewscat["lastname"].ToString();
                string uname = readerviewscat["username"].ToString();

                // Same row markup as the userroles table: the encoded display name plus a hidden
                // id cell.
                catadmins = catadmins + "<tr>" +
                    "<td>" + HttpUtility.HtmlEncode(lname) + ", " + HttpUtility.HtmlEncode(fname) + " (" + HttpUtility.HtmlEncode(uname) + ")</td>" +
                    "<td style='display: none'>" + mid + "</td>" +
                    "</tr>";
            }
            conviewscat.Dispose();

            Label3.Text = catadmins;


            //ADD DROPDOWN MEMBERS CAT ADMINS
            string catdrop = "";
            catdrop += "<option value=''>Select Member</option>";
            SqlConnection condropscat = new SqlConnection(conviews);
            condropscat.Open();
            SqlCommand comdropscat = new SqlCommand("SELECT * from MEMBERS order by lastname, firstname");
            comdropscat.Connection = condropscat;
            SqlDataReader readerdropscat = comdropscat.ExecuteReader();
            while (readerdropscat.Read())
            {
                string mid = readerdropscat["id"].ToString();
                string fname = readerdropscat["firstname"].ToString();
                string lname = readerdropscat["lastname"].ToString();
                string uname = readerdropscat["username"].ToString();
                // The local still has the name urole but holds catroles here, so this dropdown is
                // the complement of the catroles table.
                string urole = readerdropscat["catroles"].ToString();

                if (urole != "1")
                {
                    catdrop = catdrop + "<option value='" + HttpUtility.HtmlEncode(mid) + "'>" + HttpUtility.HtmlEncode(lname) + "," + HttpUtility.HtmlEncode(fname) + " (" + HttpUtility.HtmlEncode(uname) + ")" + "</option>";
                }
            }
            condropscat.Dispose();

            Label4.Text = catdrop;


            //ADD SOI BUILD ADMINS
            string soiadmins = "";
            SqlConnection conviewssoi = new SqlConnection(conviews);
            conviewssoi.Open();
            // Third pair of lists, keyed on soibuilds; the queries and markup mirror the two pairs
            // above.
            SqlCommand comviewssoi = new SqlCommand("SELECT * from MEMBERS where soibuilds=1 order by lastname, firstname");
            comviewssoi.Connection = conviewssoi;
            SqlDataReader readerviewssoi = comviewssoi.ExecuteReader();
            while (readerviewssoi.Read())
            {
                string mid = readerviewssoi["id"].ToString();
                string fname = readerviewssoi["firstname"].ToString();
                string lname = readerviewssoi["lastname"].ToString();
                string uname = readerviewssoi["username"].ToString();

                soiadmins = soiadmins + "<tr>" +
                    "<td>" + HttpUtility.HtmlEncode(lname) + ", " + HttpUtility.HtmlEncode(fname) + " (" + HttpUtility.HtmlEncode(uname) + ")</td>" +
                    "<td style='display: none'>" + mid + "</td>" +
                    "</tr>";
            }
            conviewssoi.Dispose();

            Label5.Text = soiadmins;


            //ADD DROPDOWN MEMBERS SOI ADMINS
            string soidrop = "";
            soidrop += "<option value=''>Select Member</option>";
            SqlConnection condropssoi = new SqlConnection(conviews);
            condropssoi.Open();
            SqlCommand comdropssoi = new SqlCommand("SELECT * from MEMBERS order by lastname, firstname");
            comdropssoi.Connection = condropssoi;
            SqlDataReader readerdropssoi = comdropssoi.ExecuteReader();
            while (readerdropssoi.Read())
            {
                string mid = readerdropssoi["id"].ToString();
                string fname = readerdropssoi["firstname"].ToString();
                string lname = readerdropssoi["lastname"].ToString();
                string uname = readerdropssoi["username"].ToString();
                // Here the value compared is soibuilds, so the options are the members left out of
                // the soibuilds table.
                string urole = readerdropssoi["soibuilds"].ToString();

                if (urole != "1")
                {
                    soidrop = soidrop + "<option value='" + HttpUtility.HtmlEncode(mid) + "'>" + HttpUtility.HtmlEncode(lname) + "," + HttpUtility.HtmlEncode(fname) + " (" + HttpUtility.HtmlEncode(uname) + ")" + "</option>";
                }
            }
            condropssoi.Dispose();

            // Last of the six labels; every connection opened on this page has been disposed by
            // this point.
            Label6.Text = soidrop;
        }
    }
}
