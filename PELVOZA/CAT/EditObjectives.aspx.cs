/*
 * Renders the objectives page for one lesson, chosen by the id query-string value. It needs both
 * that id and a session UserID. It fills Label1 with one table row per objective of the lesson,
 * running a separate query per objective to look up its RPL text. Label2 gets the lesson heading,
 * and Labels 3 and 4 both get the same RPL options. Label5 gets Add, Edit and Delete buttons only
 * for members whose catroles value is 1, 2 or 3. Every query opens and disposes its own
 * connection.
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
    public partial class EditObjectives : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string selrow = Request.QueryString["id"];
            // A missing lesson id and a missing session both show the same session-timeout alert
            // and redirect.
            if (selrow == null || Session["UserID"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
            }
            else { 
                    string tablestring = "";
                    string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                    SqlConnection cnn = new SqlConnection(connetionString);
                    cnn.Open();
                    SqlCommand cmdcrdnml = new SqlCommand("SELECT * from OBJECTIVES where LESSIDfk=@lessid order by id");
                    // The query-string id is bound as a parameter and matched against the
                    // objectives' LESSIDfk column.
                    cmdcrdnml.Parameters.AddWithValue("@lessid", selrow);
                    cmdcrdnml.Connection = cnn;
                    SqlDataReader readercrdnml = cmdcrdnml.ExecuteReader();

                    while (readercrdnml.Read())
                    {
                        string idin = readercrdnml["id"].ToString();
                        string objid = readercrdnml["OBJID"].ToString();
                        string objdesc = readercrdnml["OBJDESC"].ToString();
                        string rpl = readercrdnml["RPL"].ToString();

                        string rplin = "";


                        // An empty or NULL RPL skips the lookup and leaves the visible cell blank.
                        // Otherwise a second connection is opened for each objective, because the
                        // outer reader still holds the first connection open, and one connection
                        // allows only a single open reader unless multiple active result sets are
                        // enabled.
                        if (rpl != "")
                        {
                            SqlConnection cnn2 = new SqlConnection(connetionString);
                            cnn2.Open();
                            SqlCommand cmdcrdnml2 = new SqlCommand("SELECT * from RPLIKU where id=@id");
                            cmdcrdnml2.Parameters.AddWithValue("@id", rpl);
                            cmdcrdnml2.Connection = cnn2;
                            SqlDataReader readercrdnml2 = cmdcrdnml2.ExecuteReader();
                            // If no RPLIKU row matches, rplin stays empty. If several rows match,
                            // the last one read wins.
                            while (readercrdnml2.Read())
                            {
                                rplin = readercrdnml2["RPL"].ToString();
                            }
                            cnn2.Dispose();
                        }

                        tablestring = tablestring + "<tr>";

                        // The objective's identifier and its description are HTML-encoded before
                        // they go into their cells.
                        tablestring = tablestring + "<td>" + HttpUtility.HtmlEncode(objid) + "</td>";
                        tablestring = tablestring + "<td>" + HttpUtility.HtmlEncode(objdesc) + "</td>";
                        tablestring = tablestring + "<td>" + rplin + "</td>";
                        // Two hidden cells follow the visible ones: first the raw RPL id, then the
                        // objective's row id.
                        tablestring = tablestring + "<td style='display: none'>" + rpl + "</td>";
                    tablestring = tablestring + "<td style='display: none'>" + idin + "</td>";

                    tablestring = tablestring + "</tr>";
                    }

                    cnn.Dispose();

                    Label1.Text = tablestring;



                        string lessonstring = "";
                        SqlConnection cnn2a = new SqlConnection(connetionString);
                        cnn2a.Open();
                        SqlCommand cmdcrdnml2a = new SqlCommand("SELECT * from LESSON where lessid=@lessid");
                        cmdcrdnml2a.Parameters.AddWithValue("@lessid", selrow);
                        cmdcrdnml2a.Connection = cnn2a;
                        SqlDataReader readercrdnml2a = cmdcrdnml2a.ExecuteReader();
                        // Every LESSON row with that lessid adds its own centred heading, "number
                        // | title". With no match, Label2 is set to an empty string.
                        while (readercrdnml2a.Read())
                        {
                            string lessnumber = readercrdnml2a["LESSNUMBER"].ToString();
                            string lesstitle = readercrdnml2a["LESSTITLE"].ToString();
                            lessonstring = lessonstring + "<h2 style='text-align: center'>" + HttpUtility.HtmlEncode(lessnumber) + " | " + HttpUtility.HtmlEncode(lesstitle) + "</h2>";

                        }
                        cnn2a.Dispose();
                        Label2.Text = lessonstring;
                    

                    ////rpl dropdown

                        string rpldropdown = "";
                        //for tab 1
                        rpldropdown = rpldropdown + "<option value=''>Select RPL</option>";

                        SqlConnection cnn2b = new SqlConnection(connetionString);
                        cnn2b.Open();
                        // This query has no ORDER BY, so the options appear in whatever order the
                        // database returns them.
                        SqlCommand cmdcrdnml2b = new SqlCommand("SELECT * from RPLIku");
                        cmdcrdnml2b.Connection = cnn2b;
                        SqlDataReader readercrdnml2b = cmdcrdnml2b.ExecuteReader();
                        while (readercrdnml2b.Read())
                        {
                            string idout = readercrdnml2b["id"].ToString();
                            string rplout = readercrdnml2b["RPL"].ToString();
                            rpldropdown = rpldropdown + "<option value='" + idout + "'>" + rplout + "</option>";
                        }
                        cnn2b.Dispose();

                        Label3.Text = rpldropdown;

                    //for tab 2
                    Label4.Text = rpldropdown;


                    string addrem = "";

                //can user add or remove
                string userrole = "";
                string userid = Session["UserID"].ToString();
                SqlConnection cnn3 = new SqlConnection(connetionString);
                cnn3.Open();
                SqlCommand cmdcrdnml3 = new SqlCommand("SELECT * from Members where id=@id");
                cmdcrdnml3.Parameters.AddWithValue("@id", userid);
                cmdcrdnml3.Connection = cnn3;
                SqlDataReader readercrdnml3 = cmdcrdnml3.ExecuteReader();
                while (readercrdnml3.Read())
                {
                    userrole = readercrdnml3["catroles"].ToString();
                }
                cnn3.Dispose();

                // Roles "1", "2" and "3" get the buttons. Any other value, including the empty
                // string left when no member row matches, leaves Label5 untouched.
                if (userrole == "1" || userrole == "2" || userrole == "3")
                {
                    // The buttons call the client-side functions addOBJ, editdata and deletedata.
                    addrem = addrem + "<button class='button' onclick='addOBJ()'>Add New</button>&nbsp;";
                    addrem = addrem + "<button class='button' onclick='editdata()'>Edit Row</button>&nbsp;";
                    addrem = addrem + "<button class='button' onclick='deletedata()'>Delete Row</button>";
                    Label5.Text = addrem;
                }
            }


        }




    }

}
