/*
 * Builds the instructor and lesson dropdowns for a review report page, then fills Label3 with
 * review rows chosen by the query string. Four independent filters are checked in turn:
 * instructorid, all ("reviews" or "lessons"), lessid (one id or a comma list), and startdate with
 * enddate. Each filter that is present overwrites Label3, so when several are given, the last in
 * that order decides the output. Every row has the same four cells (lesson, date, instructor,
 * comments). Each review row triggers its own lesson and member lookups on separate connections.
 */
using System;
using System.Web.UI;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public class ReviewReports : Page
    {
        protected Label Label2;
        protected Label Label1;
        protected Label Label3;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            else
            {
                // dbHandler supplies the member names, date formatting and revision names used in
                // every branch below.
                DbToWeb dbHandler = new DbToWeb();
                string sqlp = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                List<String> options = new List<String>();
                // Value '0' marks the unselected state of the instructor dropdown.
                options.Add("<option value='0'>Select Instructor</option>");
                SqlConnection conn1 = new SqlConnection(sqlp);
                conn1.Open();
                // Instructors are the members with catroles 4. Each one costs a further
                // identifyMember call, which is given the connection string rather than this open
                // connection.
                SqlCommand iCmd = new SqlCommand("SELECT Id from Members where catroles=4");
                iCmd.Connection = conn1;
                SqlDataReader dr1 = iCmd.ExecuteReader();
                while (dr1.Read())
                {
                    string instrid = dr1["Id"].ToString();
                    string instrname = dbHandler.identifyMember(instrid, sqlp);
                    options.Add("<option value=" + instrid + ">" + instrname + "</option>");
                }
                conn1.Dispose();
                Label1.Text = String.Join("", options.ToArray());

                List<String> options2 = new List<String>();
                options2.Add("<option value='0'>Select Lesson</option>");
                SqlConnection conn2 = new SqlConnection(sqlp);
                conn2.Open();
                // Lessons with MP equal to 1 or status equal to 2 are left out. Because
                // comparisons with NULL are never true in SQL, rows where MP or status is NULL are
                // left out too.
                SqlCommand lCmd = new SqlCommand("SELECT LESSID,LESSNUMBER,LESSTITLE from Lesson where (MP != 1) and (status != 2) order by LESSNUMBER");
                lCmd.Connection = conn2;
                SqlDataReader dr2 = lCmd.ExecuteReader();
                while (dr2.Read())
                {
                    string lessonid = dr2["LESSID"].ToString();
                    string lessnum = dr2["LESSNUMBER"].ToString();
                    string lessname = dr2["LESSTITLE"].ToString();
                    // The value is quoted and all three parts are HTML-encoded, so a title
                    // containing < or & shows as text. Example: number A1 and title Intro display
                    // as "A1 | Intro".
                    options2.Add("<option value=\"" + Server.HtmlEncode(lessonid) + "\">" + Server.HtmlEncode(lessnum) + " | " + Server.HtmlEncode(lessname) + "</option>");
                }
                conn2.Dispose();
                Label2.Text = String.Join("", options2.ToArray());

                string instructorid = Request.QueryString["instructorid"];
                // Any present value, even an empty one, runs this query. An id that matches no
                // reviews leaves Label3 as an empty string.
                if (instructorid != null)
                {
                    List<String> rowslist = new List<string>();
                    SqlConnection myC = new SqlConnection(sqlp);
                    myC.Open();
                    SqlCommand nCmd = new SqlCommand("SELECT * FROM Review WHERE instructorid=@instructorid ORDER BY review_date");
                    nCmd.Parameters.AddWithValue("@instructorid", instructorid);
                    nCmd.Connection = myC;
                    SqlDataReader dr3 = nCmd.ExecuteReader();
                    while (dr3.Read())
                    {
                        string lessonid = dr3["lessid"].ToString();
                        string lessonname = "";
                        // The lesson lookup needs a second connection because dr3 keeps myC busy
                        // while its rows are read.
                        SqlConnection myC2 = new SqlConnection(sqlp);
                        myC2.Open();
                        SqlCommand nCmd2 = new SqlCommand("SELECT * FROM Lesson WHERE lessid=@lessid");
                        nCmd2.Parameters.AddWithValue("@lessid", lessonid);
                        nCmd2.Connection = myC2;
                        SqlDataReader dr4 = nCmd2.ExecuteReader();
                        // If several lesson rows share the lessid, the last one read supplies the
                        // name. If none does, the cell stays empty.
                        while (dr4.Read())
                        {
                            string lessnum = dr4["lessnumber"].ToString();
                            string lesstitle = dr4["lesstitle"].ToString();
                            lessonname = Server.HtmlEncode(lessnum + " | " + lesstitle);
                        }
                        myC2.Dispose();
                        string date = dbHandler.interpretDate(dr3["review_date"].ToString());
                        string comments = Server.HtmlEncode(dr3["comments"].ToString());
                        // The name comes from the query-string id, which equals the row's
                        // instructorid because the query filtered on it.
                        string name = dbHandler.identifyMember(instructorid, sqlp);
                        rowslist.Add("<tr><td>" + lessonname + "</td><td>" + date + "</td><td>" + name + "</td><td>" + comments + "</td></tr>");
                    }
                    myC.Dispose();
                    Label3.Text = String.Join("", rowslist.ToArray());
                }

                string all = Request.QueryString["all"];
                // Only "reviews" and "lessons" produce rows. Any other non-empty value leaves
                // Label3 as earlier code set it.
                if (!String.IsNullOrEmpty(all))
                {
                    List<String> rowslist = new List<string>();
                    if (all == "reviews")
                    {
                        SqlConnection myC = new SqlConnection(sqlp);
                        myC.Open();
                        // Same row shape as the instructor filter, but over every review, with the
                        // instructor taken from each row.
                        SqlCommand nCmd = new SqlCommand("SELECT * from Review order by review_date");
                        nCmd.Connection = myC;
                        SqlDataReader dr5 = nCmd.ExecuteReader();
                        while (dr5.Read())
                        {
                            string lessonid = dr5["lessid"].ToString();
                            string lessonname = "";
                            SqlConnection myC2 = new SqlConnection(sqlp);
                            myC2.Open();
                            SqlCommand nCmd2 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            nCmd2.Parameters.AddWithValue("@lessid", lessonid);
                            nCmd2.Connection = myC2;
                            SqlDataReader dr6 = nCmd2.ExecuteReader();
                            while (dr6.Read())
                            {
                                string lessnum = dr6["lessnumber"].ToString();
                                string lesstitle = dr6["lesstitle"].ToString();
                                lessonname = Server.HtmlEncode(lessnum + " | " + lesstitle);
                            }
                            myC2.Dispose();
                            string date = dbHandler.interpretDate(dr5["review_date"].ToString());
                            string comments = Server.HtmlEncode(dr5["comments"].ToString());
                            string name = dbHandler.identifyMember(dr5["instructorid"].ToString(), sqlp);
                            rowslist.Add("<tr><td>" + lessonname + "</td><td>" + date + "</td><td>" + name + "</td><td>" + comments + "</td></tr>");
                        }
                        myC.Dispose();
                        Label3.Text = String.Join("", rowslist.ToArray());
                    }
                    else if (all == "lessons")
                    {
                        SqlConnection myC = new SqlConnection(sqlp);
                        myC.Open();
                        // The LEFT JOIN keeps lessons without reviews. Such a lesson appears once,
                        // and its review columns are DBNull, which reach interpretDate,
                        // identifyMember and HtmlEncode as "". A lesson with three reviews appears
                        // on three rows.
                        SqlCommand nCmd = new SqlCommand("SELECT lessnumber, lesstitle, lessrev, revdate, review_date, comments, instructorid FROM Lesson l LEFT JOIN Review r on l.lessid = r.lessid ORDER BY lessnumber, review_date");
                        nCmd.Connection = myC;
                        SqlDataReader dr7 = nCmd.ExecuteReader();
                        while (dr7.Read())
                        {
                            string rev = dbHandler.getRevName(dr7["lessrev"].ToString(), sqlp);
                            string revdate = dbHandler.interpretDate(dr7["revdate"].ToString());
                            // The REV and revision-date parts are added only when non-empty, then
                            // the whole string is encoded once. Example: number A1, title Intro,
                            // revision name 3 and an empty revdate give "A1 | Intro | REV 3".
                            string lessonname = Server.HtmlEncode(dr7["lessnumber"].ToString() + " | " + dr7["lesstitle"].ToString() + (rev != "" ? " | REV " + rev : "") + (revdate != "" ? " | " + revdate : ""));
                            string date = dbHandler.interpretDate(dr7["review_date"].ToString());
                            string comments = Server.HtmlEncode(dr7["comments"].ToString());
                            string name = dbHandler.identifyMember(dr7["instructorid"].ToString(), sqlp);
                            rowslist.Add("<tr><td>" + lessonname + "</td><td>" + date + "</td><td>" + name + "</td><td>" + comments + "</td></tr>");
                        }
                        myC.Dispose();
                        Label3.Text = String.Join("", rowslist.ToArray());
                    }
                }

                string lessid = Request.QueryString["lessid"];
                if (lessid != null)
                {
                    string mytable = "";
                    // A comma means a list of lesson ids, and each piece is queried on its own
                    // without trimming. Rows come grouped in list order, sorted by review_date
                    // within each group.
                    if (lessid.Contains(","))
                    {
                        List<String> lessons = new List<string>(lessid.Split(','));
                        for (int q = 0; q < lessons.Count; q++)
                        {
                            SqlConnection myC = new SqlConnection(sqlp);
                            myC.Open();
                            SqlCommand nCmd = new SqlCommand("SELECT * from Review where lessid=@lessid order by review_date");
                            nCmd.Parameters.AddWithValue("@lessid", lessons[q]);
                            nCmd.Connection = myC;
                            SqlDataReader dr9 = nCmd.ExecuteReader();
                            while (dr9.Read())
                            {
                                string lessonid = dr9["lessid"].ToString();
                                string lessonname = "";
                                SqlConnection myC2 = new SqlConnection(sqlp);
                                myC2.Open();
                                SqlCommand nCmd2 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                                nCmd2.Parameters.AddWithValue("@lessid", lessonid);
                                nCmd2.Connection = myC2;
                                SqlDataReader dr10 = nCmd2.ExecuteReader();
                                while (dr10.Read())
                                {
                                    string lessnum = dr10["lessnumber"].ToString();
                                    string lesstitle = dr10["lesstitle"].ToString();
                                    lessonname = Server.HtmlEncode(lessnum + " | " + lesstitle);
                                }
                                myC2.Dispose();
                                string date = dbHandler.interpretDate(dr9["review_date"].ToString());
                                string comments = Server.HtmlEncode(dr9["comments"].ToString());
                                // This reuses the instructorid variable. The instructorid filter
                                // has already run, so overwriting it does not change that output.
                                instructorid = dr9["instructorid"].ToString();
                                string name = "";
                                SqlConnection myC3 = new SqlConnection(sqlp);
                                myC3.Open();
                                SqlCommand nCmd3 = new SqlCommand("SELECT * from members where id=@id");
                                nCmd3.Parameters.AddWithValue("@id", instructorid);
                                nCmd3.Connection = myC3;
                                SqlDataReader dr11 = nCmd3.ExecuteReader();
                                // The name is built as "lastname,firstname (username)". With
                                // several matching members the last one wins, and with none the
                                // cell is empty.
                                while (dr11.Read())
                                {
                                    string fname = dr11["firstname"].ToString();
                                    string lname = dr11["lastname"].ToString();
                                    string username = dr11["username"].ToString();
                                    name = lname + "," + fname + " (" + username + ")";
                                }
                                myC3.Dispose();
                                mytable += "<tr><td>" + lessonname + "</td><td>" + date + "</td><td>" + name + "</td><td>" + comments + "</td></tr>";
                            }
                            myC.Dispose();
                        }
                        Label3.Text = mytable;
                    }
                    else
                    {
                        // A single id follows the same steps as one pass of the list loop above.
                        SqlConnection myC = new SqlConnection(sqlp);
                        myC.Open();
                        SqlCommand nCmd = new SqlCommand("SELECT * from Review where lessid=@lessid order by review_date");
                        nCmd.Parameters.AddWithValue("@lessid", lessid);
                        nCmd.Connection = myC;
                        SqlDataReader dr12 = nCmd.ExecuteReader();
                        while (dr12.Read())
                        {
                            string lessonid = dr12["lessid"].ToString();
                            string lessonname = "";
                            SqlConnection myC2 = new SqlConnection(sqlp);
                            myC2.Open();
                            SqlCommand nCmd2 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                            nCmd2.Parameters.AddWithValue("@lessid", lessonid);
                            nCmd2.Connection = myC2;
                            SqlDataReader dr13 = nCmd2.ExecuteReader();
                            while (dr13.Read())
                            {
                                string lessnum = dr13["lessnumber"].ToString();
                                string lesstitle = dr13["lesstitle"].ToString();
                                lessonname = Server.HtmlEncode(lessnum + " | " + lesstitle);
                            }
                            myC2.Dispose();
                            string date = dbHandler.interpretDate(dr12["review_date"].ToString());
                            string comments = Server.HtmlEncode(dr12["comments"].ToString());
                            instructorid = dr12["instructorid"].ToString();
                            string name = "";
                            SqlConnection myC3 = new SqlConnection(sqlp);
                            myC3.Open();
                            SqlCommand nCmd3 = new SqlCommand("SELECT * from members where id=@id");
                            nCmd3.Parameters.AddWithValue("@id", instructorid);
                            nCmd3.Connection = myC3;
                            SqlDataReader dr14 = nCmd3.ExecuteReader();
                            while (dr14.Read())
                            {
                                string fname = dr14["firstname"].ToString();
                                string lname = dr14["lastname"].ToString();
                                string username = dr14["username"].ToString();
                                name = lname + "," + fname + " (" + username + ")";
                            }
                            myC3.Dispose();
                            mytable += "<tr><td>" + lessonname + "</td><td>" + date + "</td><td>" + name + "</td><td>" + comments + "</td></tr>";
                        }
                        myC.Dispose();
                        Label3.Text = mytable;
                    }
                }

                string startdate = Request.QueryString["startdate"];
                string enddate = Request.QueryString["enddate"];
                // Only startdate decides whether this runs, and a missing enddate is sent as an
                // empty string. BETWEEN includes both ends of the range.
                if (startdate != null)
                {
                    string mytable = "";
                    SqlConnection myC = new SqlConnection(sqlp);
                    myC.Open();
                    SqlCommand nCmd = new SqlCommand("SELECT * from Review where review_date between @startdate and @enddate order by review_date");
                    nCmd.Parameters.AddWithValue("@startdate", startdate);
                    nCmd.Parameters.AddWithValue("@enddate", enddate ?? "");
                    nCmd.Connection = myC;
                    SqlDataReader dr15 = nCmd.ExecuteReader();
                    while (dr15.Read())
                    {
                        string lessonid = dr15["lessid"].ToString();
                        string lessonname = "";
                        SqlConnection myC2 = new SqlConnection(sqlp);
                        myC2.Open();
                        SqlCommand nCmd2 = new SqlCommand("SELECT * from lesson where lessid=@lessid");
                        nCmd2.Parameters.AddWithValue("@lessid", lessonid);
                        nCmd2.Connection = myC2;
                        SqlDataReader dr16 = nCmd2.ExecuteReader();
                        while (dr16.Read())
                        {
                            string lessnum = dr16["lessnumber"].ToString();
                            string lesstitle = dr16["lesstitle"].ToString();
                            lessonname = Server.HtmlEncode(lessnum + " | " + lesstitle);
                        }
                        myC2.Dispose();
                        string date = dbHandler.interpretDate(dr15["review_date"].ToString());
                        string comments = Server.HtmlEncode(dr15["comments"].ToString());
                        instructorid = dr15["instructorid"].ToString();
                        string name = "";
                        SqlConnection myC3 = new SqlConnection(sqlp);
                        myC3.Open();
                        SqlCommand nCmd3 = new SqlCommand("SELECT * from members where id=@id");
                        nCmd3.Parameters.AddWithValue("@id", instructorid);
                        nCmd3.Connection = myC3;
                        SqlDataReader dr17 = nCmd3.ExecuteReader();
                        while (dr17.Read())
                        {
                            string fname = dr17["firstname"].ToString();
                            string lname = dr17["lastname"].ToString();
                            string username = dr17["username"].ToString();
                            name = lname + "," + fname + " (" + username + ")";
                        }
                        myC3.Dispose();
                        mytable += "<tr><td>" + lessonname + "</td><td>" + date + "</td><td>" + name + "</td><td>" + comments + "</td></tr>";
                    }
                    myC.Dispose();
                    Label3.Text = mytable;
                }
            }
        }
    }
}
