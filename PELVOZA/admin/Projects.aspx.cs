/*
 * Renders the admin project list. For a session with role "1" it reads every row of
 * Smartsheet_Projects in id order and turns each one into an HTML table row in Label1. For each
 * project it runs four more queries, each on its own short-lived connection, while the outer
 * reader stays open: the creator's MEMBERS row, the newest Smartsheet_Project_Progress row for
 * status and completion date, and the sums of days assigned and hours to complete across that
 * project's progress rows. With N projects that makes 1 + 4N queries, and their results are joined
 * into one string that replaces Label1's text at the end.
 */
using System;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELVOZA.admin
{
    public partial class Projects : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //CHECK FOR LOGGED IN USER
            if (Session["UserName"] == null)
            {
                // As on the other admin pages, an expired session gets an alert and a script
                // redirect, and the return skips all database work.
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                //this will redirect to login page when session time out
                return;
            }

            //CHECK THE USER ROLE
            string userrole = Session["UserRole"].ToString();
            // Only the role string "1" may see the list; a missing UserRole throws on the ToString
            // above.
            if (userrole != "1")
            {
                Response.Write("<script>alert('Access Denied')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            //CREATE TABLE AND PULL DATA
            string returnstring = "";

            // The outer connection stays open for the whole loop, because the project reader is
            // consumed one row at a time.
            string conners = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cons = new SqlConnection(conners);

            cons.Open();
            SqlCommand coms = new SqlCommand("SELECT * from Smartsheet_Projects order by id");
            coms.Connection = cons;
            SqlDataReader readers = coms.ExecuteReader();

            while (readers.Read())
            {                
                string rid = readers["id"].ToString();
                string pn = HttpUtility.HtmlEncode(readers["Project_Name"].ToString());
                // Links each name to the progress page for that project id; pn was HtmlEncoded on
                // the line above.
                string pnlink = "<a href='../smartsheet/Project_Progress.aspx?id=" + rid + "' style='color: blue'>" + pn + "</a>";
                // mid starts as the raw Created_By value and is replaced with profile HTML only
                // when a matching member is found. With no match, the bare id text appears in the
                // creator cell.
                string mid = readers["Created_By"].ToString();

                string conviews = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                // A separate connection is needed because the outer connection still has an open
                // reader, and ADO.NET does not allow a second command on it unless multiple active
                // result sets are enabled.
                SqlConnection con1view = new SqlConnection(conviews);
                con1view.Open();
                SqlCommand com1view = new SqlCommand("SELECT * from MEMBERS where id=@id");
                com1view.Parameters.AddWithValue("@id", mid);
                com1view.Connection = con1view;
                SqlDataReader reader1view = com1view.ExecuteReader();

                while (reader1view.Read())
                {
                    string fname = HttpUtility.HtmlEncode(reader1view["firstname"].ToString());
                    string lname = HttpUtility.HtmlEncode(reader1view["lastname"].ToString());
                    string uname = HttpUtility.HtmlEncode(reader1view["username"].ToString());
                    string pphoto = HttpUtility.HtmlEncode(reader1view["profilephoto"].ToString());

                    // An empty profilephoto falls back to the shared blank image; otherwise the
                    // encoded file name is appended to ../profileimages/.
                    if (pphoto == "")
                    {
                        mid = "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../images/blank-profile-picture.png' /><span id='profilespan'>&nbsp;" + fname + "&nbsp;" + lname + "&nbsp;(" + uname + ")</span></div>";
                    }
                    else
                    {
                        mid = "<div class='profilediv'><img id='profilephotoid' width='25' height='25' style='margin: auto; border: 1px solid black;' src='../profileimages/" + pphoto + "' /><span id='profilespan'>&nbsp;" + fname + "&nbsp;" + lname + "&nbsp;(" + uname + ")</span></div>";
                    }
                    
                }
                

                con1view.Dispose();


                //GET STATUS AND LATEST DATE
                string pcolor = "";
                // Both stay empty when the project has no progress rows, which leaves the status
                // and completion cells blank.
                string sdate = "";
                //GET STATUS AND DATE COMPLETE
                string constatus = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection constatus1 = new SqlConnection(constatus);
                constatus1.Open();
                // TOP 1 with id descending picks the most recently inserted progress row, not the
                // one with the latest date.
                SqlCommand comstatus1 = new SqlCommand("SELECT TOP 1 * from Smartsheet_Project_Progress where projectid=@projectid order by id desc");
                comstatus1.Parameters.AddWithValue("@projectid", rid);
                comstatus1.Connection = constatus1;
                SqlDataReader readerstatus1 = comstatus1.ExecuteReader();

                while (readerstatus1.Read())
                {
                    string sid = readerstatus1["StatusID"].ToString();
                    sdate = readerstatus1["Date_Completed"].ToString();
                    // A NULL Date_Completed reads as an empty string and stays blank. Any other
                    // value is parsed with the server's current culture and rewritten with the
                    // full month name, an unpadded day and a four-digit year.
                    if (sdate != "")
                    {
                        sdate = DateTime.Parse(sdate).ToString("MMMM d, yyyy");
                    }
                    
                    // StatusID 1 shows red and 2 shows yellow; any other value, including an empty
                    // one, shows green with the title Complete.
                    if (sid == "1")
                    {
                        pcolor = "<img width='25' height='25' src='../images/red-dot.png' title='Not Started' />";
                    }
                    else if (sid == "2")
                    {
                        pcolor = "<img width='25' height='25' src='../images/yellow-dot.png' title='In Progress' />";
                    }
                    else
                    {
                        pcolor = "<img width='25' height='25' src='../images/green-dot.png' title='Complete' />";
                    }

                }

                constatus1.Dispose();

                // Creation_Date is parsed without a guard, so an empty or unparseable value throws
                // here and stops the whole page.
                string cdate = readers["Creation_Date"].ToString();
                DateTime enddate = DateTime.Parse(cdate);
                cdate = enddate.ToString("MMMM d, yyyy");

                //GET TOTAL DAYS
                string totaldaysassigned = "";
                string conviews1 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection con1view1 = new SqlConnection(conviews1);
                con1view1.Open();
                // SUM over no rows returns NULL, which ToString turns into an empty cell rather
                // than 0.
                SqlCommand com1view1 = new SqlCommand("SELECT sum(Days_Assigned) as totaldaysassigned from Smartsheet_Project_Progress where projectid=@projectid");
                com1view1.Parameters.AddWithValue("@projectid", rid);
                com1view1.Connection = con1view1;
                SqlDataReader reader1view1 = com1view1.ExecuteReader();

                while (reader1view1.Read())
                {
                    totaldaysassigned = reader1view1["totaldaysassigned"].ToString();
                }


                con1view1.Dispose();

                //GET TOTAL HOURS TO COMPLETE
                string totalhours = "";
                string conviews2 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection con1view2 = new SqlConnection(conviews2);
                con1view2.Open();
                // Same pattern for hours; a project whose progress rows all have NULL hours also
                // shows a blank cell.
                SqlCommand com1view2 = new SqlCommand("SELECT sum(Hours_to_Complete_Task) as totalhourstocomplete from Smartsheet_Project_Progress where projectid=@projectid");
                com1view2.Parameters.AddWithValue("@projectid", rid);
                com1view2.Connection = con1view2;
                SqlDataReader reader1view2 = com1view2.ExecuteReader();

                while (reader1view2.Read())
                {
                    totalhours = reader1view2["totalhourstocomplete"].ToString();
                }


                con1view2.Dispose();

                // The column order is fixed: link, creator, creation date, hidden plain name,
                // status dot, completion date, days, hours, hidden id. The hidden cells hold the
                // unlinked name and the id so the row carries them without showing them.
                returnstring = returnstring + "<tr>" +
                    "<td>" + pnlink + "</td>" +
                    "<td>" + mid + "</td>" +
                    "<td>" + cdate + "</td>" +
                    "<td style='display: none'>" + pn + "</td>" +
                    "<td style='text-align: center;'>" + pcolor + "</td>" +
                    "<td>" + sdate + "</td>" +
                    "<td style='text-align: center;'>" + totaldaysassigned + "</td>" +
                    "<td style='text-align: center;'>" + totalhours + "</td>" +
                    "<td style='display: none'>" + rid + "</td>" +
                    "</tr>";

            }

            // The outer connection is disposed only after the loop, because its reader supplied
            // every iteration.
            cons.Dispose();

            // Label1 emits this string as markup, which is why the names and the photo file name
            // were encoded first.
            Label1.Text = returnstring;
        }
    }
}
