/*
 * Builds HTML reports for one build of lessons and shows one of them on the page. Page_Load
 * normalises buildid from the query string, puts the build's HTML-encoded title into Label1, and
 * then, unless reportid is "0", assembles six report strings: Summary, Flow, Acad, ATD, Fly and
 * Spt. Each string comes from Builds_list rows joined with the lesson, subtypes, mediaiku and mp
 * tables. Every query opens its own SqlConnection from the "Database1.mdf" connection string, and
 * nested lookups open further connections while an outer reader is still reading. All six strings
 * are built on every request that reaches that branch, but only the one whose number equals
 * reportid is copied into Label2.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using iText.Kernel.Pdf;
using System.Web.Services;


using System.Web;
using iText.Layout;
using iText.Layout.Element;

namespace PELVOZA.SOITable
{
    /// <summary>
    /// Code-behind for the reports page. All of its work is done in Page_Load, and its only members
    /// besides that method are the two label controls it fills.
    /// </summary>
    public class SOIbuildreports : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the HTML-encoded title of the build. It is set before any report is built, so
        /// it shows even when reportid is "0".
        /// </summary>
        protected Label Label1;
        /// <summary>
        /// Receives the markup of exactly one report, chosen by reportid "1" to "6". When reportid
        /// is "0", missing, or any other value, this label is not assigned here.
        /// </summary>
        protected Label Label2;

        /// <summary>
        /// Runs on every request, postbacks included, because nothing here checks IsPostBack. Every
        /// report is rebuilt from the database each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // buildid is read raw here and is replaced with a normalised form before any query
            // uses it.
            string buildid = Request.QueryString["buildid"];
            int buildnum;
            // When TryParse fails, buildnum is 0. So "abc", an empty value or a missing parameter
            // all become "0", and the queries then match whatever rows have id or buildid 0,
            // usually none.
            int.TryParse(buildid, out buildnum);
            // Rewrites buildid as the decimal text of the parsed int. For example, "007" becomes
            // "7" and " 12" becomes "12". Every later query concatenates this text, so it holds
            // only an optional minus sign and digits.
            buildid = buildnum.ToString();
            // Stays "" when no Builds row or SOI row is found. Label1 and the Flow report's title
            // cell are then blank.
            string soititlek = "";

            // ConnectionStrings returns null for an unknown name, so a missing "Database1.mdf"
            // entry throws a NullReferenceException here before any output is produced. The same
            // string is reused for every connection below.
            string soicon = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection soiconnection = new SqlConnection(soicon);

            // This first connection stays open while the loop below runs, because buildreader
            // reads from it.
            soiconnection.Open();
            // Selects the Builds row whose id equals the normalised build number. The row's SOIID
            // then leads to the title.
            SqlCommand soiblist = new SqlCommand("SELECT * from Builds where id=" + buildid);
            soiblist.Connection = soiconnection;
            SqlDataReader buildreader = soiblist.ExecuteReader();

            // If several Builds rows share the id, each one looks up its SOI row, and the title
            // read last is the one kept.
            while (buildreader.Read())
            {
                // SOIID is taken as text and concatenated into the next query unchanged.
                string soiid = buildreader["SOIID"].ToString();

                // A second connection is needed because buildreader still holds soiconnection
                // open. Unless the connection string enables multiple active result sets, a
                // connection can serve only one open reader at a time.
                SqlConnection soicon2 = new SqlConnection(soicon);
                soicon2.Open();

                SqlCommand soilist = new SqlCommand("SELECT * from SOI where soiid=" + soiid);
                soilist.Connection = soicon2;
                SqlDataReader buildsreader = soilist.ExecuteReader();

                // When several SOI rows share the id, only the last title survives. When there are
                // none, soititlek keeps its earlier value.
                while (buildsreader.Read())
                {
                    // The title is HTML-encoded here because it is later written raw into
                    // Label1.Text and into the Flow report header. A title such as "A<B" is stored
                    // as "A&lt;B".
                    soititlek = HttpUtility.HtmlEncode(buildsreader["SOITITLE"].ToString());
                }

                // Disposing the connection also closes buildsreader. The inner reader is therefore
                // ended once per Builds row.
                soicon2.Dispose();
            }

            // Closes buildreader along with the outer connection.
            soiconnection.Dispose();

            // Assigned before the reportid check, so the title appears for every reportid value.
            Label1.Text = soititlek;

            // Holds the report number to show. When the parameter is absent, it is null.
            string name = Request.QueryString["reportid"];

            // Only "0" skips report building. A null name is not equal to "0", so all six reports
            // are built even though none of them is then selected for display.
            if (name != "0")
            {
                // Shared by both per-lesson loops and by all three passes of the column loop. It
                // is overwritten only when a lesson row is found, so it can still hold the
                // previous lesson's media id.
                string aircraft = "";
                // Collects the Summary report: a heading, the export icon, and three side-by-side
                // column divs.
                string report1 = "";
                report1 += "<h3 style='text-align: center'>Summary Report</h3><br/>";

                // The export icon calls the client-side exporttopdf() function. Each report emits
                // the same id 'adobediv', but only one report is placed in Label2, so the id
                // appears once on the page.
                report1 += "<div id='adobediv'><img src='../images/adobe.png' onclick='exporttopdf();' style='width: 30px; height: 32px; cursor: pointer;' title='Export to PDF' /></div><br/>";

                // Builds one column per pass. Pass 0 is for Pilot rows, pass 1 for SMA or CSO
                // rows, and pass 2 for LM rows. Each pass opens and closes its own div and table,
                // so the three columns are independent.
                for (int x = 0; x < 3; x++)
                {
                    //Pilot
                    if (x == 0)
                    {
                        // Each column gets its own grey shade (#aaa, #bbb, #ccc) and centres its
                        // table with flexbox.
                        report1 += "<div class='column' style='background-color:#aaa; text-align: center; display: flex; justify-content: center; align-items: center;'>";
                    }

                    //CSO/SMA
                    else if (x == 1)
                    {
                        // This SMA existence check runs on a fresh connection because its result
                        // is read while no other reader is open on it. The same query is repeated
                        // three times in pass 1, once for each place that needs the answer.
                        SqlConnection soicon2 = new SqlConnection(soicon);
                        soicon2.Open();

                        SqlCommand slist4 = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and SMA='True'");
                        slist4.Connection = soicon2;
                        SqlDataReader reader4 = slist4.ExecuteReader();

                        // HasRows is true when at least one Builds_list row of this build has
                        // SMA='True', whichever lesson it belongs to. Both branches append
                        // identical markup, so the column div itself does not depend on the
                        // answer.
                        if (reader4.HasRows == true)
                        {
                            report1 += "<div class='column' style='background-color:#bbb; text-align: center; display: flex; justify-content: center; align-items: center;'>";
                        }
                        else
                        {
                            report1 += "<div class='column' style='background-color:#bbb; text-align: center; display: flex; justify-content: center; align-items: center;'>";
                        }

                        // Disposing the connection ends reader4. The check has nothing else to
                        // release.
                        soicon2.Dispose();
                    }

                    //LM
                    else
                    {
                        report1 += "<div class='column' style='background-color:#ccc; text-align: center; display: flex; justify-content: center; align-items: center;'>";
                    }

                    // The table head holds three header rows and the section "a" heading. Every
                    // body row below has nine cells to match.
                    report1 += "<table class='reporttable'><thead>";

                    //Pilot
                    if (x == 0)
                    {
                        // The title row pads to nine cells so it spans the same grid as the data
                        // rows.
                        report1 += "<tr class='reportrow1'><th style='text-align: left; font-style: normal;'><u><b>Pilot Report</b></u></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th></tr>";
                    }

                    //CSO/SMA
                    else if (x == 1)
                    {
                        // Runs the SMA check again to choose the column title. If any SMA row
                        // exists in the build, the whole column is headed "SMA Report" and reports
                        // SMA rows only; otherwise it is headed "CSO Report" and reads CSO rows.
                        SqlConnection soicon2 = new SqlConnection(soicon);
                        soicon2.Open();

                        SqlCommand slist4 = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and SMA='True'");
                        slist4.Connection = soicon2;
                        SqlDataReader reader4 = slist4.ExecuteReader();

                        if (reader4.HasRows == true)
                        {
                            report1 += "<tr class='reportrow1'><th style='text-align: left; font-style: normal;'><u><b>SMA Report</b></u></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th></tr>";
                        }
                        else
                        {
                            report1 += "<tr class='reportrow1'><th style='text-align: left; font-style: normal;'><u><b>CSO Report</b></u></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th></tr>";
                        }

                        // Closes this second check's connection and reader before the header rows
                        // are written.
                        soicon2.Dispose();
                    }

                    //LM
                    else
                    {
                        report1 += "<tr class='reportrow1'><th style='text-align: left; font-style: normal;'><u><b>LM Report</b></u></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th></tr>";
                    }

                    report1 += "<tr class='reportrow2'>";
                    // Places "ATDs" and "Aircraft" in the middle cell of their three-cell groups,
                    // so each label sits above its group's mission, sortie and support columns.
                    report1 += "<th style='width: 400px; border-right: 1px solid;'></th><th style='border-right: 1px solid;'></th><th></th><th>ATDs</th><th style='border-right: 1px solid;'></th><th></th><th>Aircraft</th><th style='border-right: 1px solid;'></th><th></th></tr><tr class='reportrow2'>";
                    // Fixes the column order as follows: Emphasis Area, Acad Hrs, ATD No. Msns,
                    // ATD Sortie Hrs, ATD Supp Hrs, Aircraft No. Msns, Aircraft Sortie Hrs,
                    // Aircraft Supp Hrs, Total Tng Hrs. Every body row below writes its cells in
                    // this order.
                    report1 += "<th style='border-right: 1px solid; text-align: left; vertical-align: bottom;'>Emphasis Area</th><th style='border-right: 1px solid; margin-top: 30px;'>Acad<br/>Hrs</th><th style='border-top: 1px solid; border-right: 1px solid;'>No.<br/>Msns</th><th style='border-top: 1px solid; border-right: 1px solid;'>Sortie<br/>Hrs</th><th style='border-top: 1px solid; border-right: 1px solid;'>Supp<br/>Hrs</th>";
                    report1 += "<th style='border-top: 1px solid; border-right: 1px solid;'>No.<br/>Msns</th><th style='border-top: 1px solid; border-right: 1px solid;'>Sortie<br/>Hrs</th><th style='border-top: 1px solid; border-right: 1px solid;'>Supp<br/>Hrs</th><th>Total<br/>Tng<br/>Hrs</th></tr>";
                    // Starts section "a". Its rows fill only Acad Hrs and the total column.
                    report1 += "<tr style='border-top: 1px solid white;'><th style='text-align: left; font-style: normal;'><u><b>a. Academic Training</b></u></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th></tr>";
                    report1 += "</thead>";
                    report1 += "<tbody>";

                    // Per-pass sums of duration for the five academic media ids. They are declared
                    // inside the loop, so each column starts from zero.
                    double admin = 0;
                    double ld = 0;
                    double lde = 0;
                    double cai = 0;
                    double agt = 0;

                    // Holds the row reader for this pass. Lesson lookups inside the loop therefore
                    // use their own connections.
                    SqlConnection slist = new SqlConnection(soicon);
                    slist.Open();

                    // Starts as an empty command and is replaced in every branch below before it
                    // runs.
                    SqlCommand s = new SqlCommand("");

                    //Pilot
                    if (x == 0)
                    {
                        // The Pilot column reads only the build's rows flagged pilot='True'.
                        s = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and pilot='True'");
                    }

                    //CSO/SMA
                    else if (x == 1)
                    {
                        // A third run of the SMA check, this time to choose the row filter. When
                        // any SMA row exists, CSO rows are not read in this column at all.
                        SqlConnection soicon2 = new SqlConnection(soicon);
                        soicon2.Open();

                        SqlCommand slist4 = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and SMA='True'");
                        slist4.Connection = soicon2;
                        SqlDataReader reader4 = slist4.ExecuteReader();

                        if (reader4.HasRows == true)
                        {
                            s = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and SMA='True'");
                        }
                        else
                        {
                            s = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and CSO='True'");
                        }

                        soicon2.Dispose();
                    }

                    //LM
                    else
                    {
                        s = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and lm='True'");
                    }

                    // The connection is attached only after the branch has chosen the command,
                    // because each branch creates a new SqlCommand.
                    s.Connection = slist;
                    SqlDataReader reader = s.ExecuteReader();

                    // For each row, the lesson's mediaiku decides which academic sum receives the
                    // row's duration. Rows with other media ids add nothing in this section.
                    while (reader.Read())
                    {
                        string lessonid = reader["lessid"].ToString();
                        string dur = reader["duration"].ToString();
                        double durtot = Convert.ToDouble(dur);

                        // A separate connection for the lesson lookup, because reader is still
                        // reading slist.
                        SqlConnection slist2 = new SqlConnection(soicon);
                        slist2.Open();

                        // lessonid comes from the database and is concatenated as text.
                        SqlCommand s2 = new SqlCommand("SELECT * from lesson where lessid=" + lessonid);
                        s2.Connection = slist2;
                        SqlDataReader reader2 = s2.ExecuteReader();

                        // When no lesson row matches, aircraft keeps the value from the previous
                        // row or pass, and the duration is filed under that earlier media id.
                        while (reader2.Read())
                        {
                            aircraft = reader2["mediaiku"].ToString();
                        }

                        slist2.Dispose();

                        // Compares media ids as text and files each duration by the row labels
                        // written below. For example, two pilot rows of 1.5 and 2.0 hours on
                        // lessons with mediaiku "3" give ld = 3.5, which shows as a Lecture
                        // Discussion row with 3.5 in both Acad Hrs and Total.
                        if (aircraft == "6")
                        {
                            admin += durtot;
                        }
                        else if (aircraft == "3")
                        {
                            ld += durtot;
                        }
                        else if (aircraft == "2")
                        {
                            lde += durtot;
                        }
                        else if (aircraft == "1")
                        {
                            cai += durtot;
                        }
                        else if (aircraft == "7")
                        {
                            agt += durtot;
                        }
                    }

                    // Disposing the pass's connection also closes reader.
                    slist.Dispose();

                    // A sum of exactly zero hides its row, so a category with no rows, or with
                    // only zero-duration rows, is left out. Values print through double.ToString()
                    // without a fixed format, so 2 shows as "2" and 3.5 as "3.5".
                    if (admin != 0)
                    {
                        // The academic value appears twice: under Acad Hrs and again under Total
                        // Tng Hrs. The seven cells between them stay empty.
                        report1 += "<tr><td style='text-align: left'>Administration (ADM)</td><td>" + admin.ToString() + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td class='total_column'>" + admin.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (ld != 0)
                    {
                        report1 += "<tr><td style='text-align: left'>Lecture Discussion (LD)</td><td>" + ld.ToString() + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td class='total_column'>" + ld.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (lde != 0)
                    {
                        report1 += "<tr><td style='text-align: left'>Lecture Discussion with Electronic Media (LDE)</td><td>" + lde.ToString() + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td class='total_column'>" + lde.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (cai != 0)
                    {
                        report1 += "<tr><td style='text-align: left'>Computer Aided Instruction (CAI)</td><td>" + cai.ToString() + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td class='total_column'>" + cai.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (agt != 0)
                    {
                        report1 += "<tr><td style='text-align: left'>Academic Ground Training (AGT)</td><td>" + agt.ToString() + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td class='total_column'>" + agt.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    // Starts section "b". One row is written for each lesson subtype that occurs
                    // in this column's rows.
                    report1 += "<tr style='border-top: 1px solid white;'><th style='text-align: left; font-style: normal;'><u><b>b. Device Training</b></u></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th></tr>";

                    // A non-empty name means at least one mediaiku "10" row was seen in this pass.
                    // It decides whether the FLGT row is printed in section "c".
                    string aircraftname = "";
                    // The same kind of flag for mediaiku "11" rows and the ACF row.
                    string aircraftname2 = "";

                    // subtypeN holds the display name of subtype id N once a row with that subtype
                    // has been read. While it is empty, that subtype's row is not printed. Ids
                    // that have no variable here, such as 2 and 37, add to no device row.
                    string subtype1 = "";
                    string subtype3 = "";
                    string subtype4 = "";
                    string subtype5 = "";
                    string subtype6 = "";
                    string subtype7 = "";
                    string subtype8 = "";
                    string subtype9 = "";
                    string subtype10 = "";
                    string subtype11 = "";
                    string subtype12 = "";
                    string subtype13 = "";
                    string subtype14 = "";
                    string subtype15 = "";
                    string subtype16 = "";
                    string subtype17 = "";
                    string subtype18 = "";
                    string subtype19 = "";
                    string subtype20 = "";
                    string subtype21 = "";
                    string subtype22 = "";
                    string subtype23 = "";
                    string subtype24 = "";
                    string subtype25 = "";
                    string subtype26 = "";
                    string subtype27 = "";
                    string subtype28 = "";
                    string subtype29 = "";
                    string subtype30 = "";
                    string subtype31 = "";
                    string subtype32 = "";
                    string subtype33 = "";
                    string subtype34 = "";
                    string subtype35 = "";
                    string subtype36 = "";
                    string subtype38 = "";
                    string subtype39 = "";
                    string subtype40 = "";
                    string subtype41 = "";

                    // Mission counters, one per handled subtype id, plus aflgt and aacf for the
                    // two flying media ids. Each row adds its num_missions value.
                    int flgt = 0;
                    int act = 0;
                    int sim = 0;
                    int f1 = 0;
                    int ftd2 = 0;
                    int ftd3 = 0;
                    int cpt = 0;
                    int np1 = 0;
                    int wst = 0;
                    int wstt = 0;
                    int wsto = 0;
                    int trebt = 0;
                    int sar1 = 0;
                    int sar2 = 0;
                    int ira1 = 0;
                    int ira2 = 0;
                    int sear = 0;
                    int srt = 0;
                    int arsq = 0;
                    int fe15 = 0;
                    int fe18 = 0;
                    int adair = 0;
                    int miherapt = 0;
                    int lcts = 0;
                    int iats = 0;
                    int iats2 = 0;
                    int towed = 0;
                    int ugv = 0;
                    int buzz = 0;
                    int um = 0;
                    int fe15obaa = 0;
                    int gd1b = 0;
                    int r2eft = 0;
                    int gmdss = 0;
                    int lam = 0;
                    int sub38 = 0;
                    int sub39 = 0;
                    int sub40 = 0;
                    int sub41 = 0;
                    int aflgt = 0;
                    int aacf = 0;

                    // Sortie-hour sums: the row durations per subtype, plus aflgttime and aacftime
                    // for flying.
                    double flgttime = 0;
                    double acttime = 0;
                    double simtime = 0;
                    double f1time = 0;
                    double ftd2time = 0;
                    double ftd3time = 0;
                    double cpttime = 0;
                    double np1time = 0;
                    double wsttime = 0;
                    double wsttime2 = 0;
                    double wstime = 0;
                    double trebttime = 0;
                    double sar1time = 0;
                    double sar2time = 0;
                    double ira1time = 0;
                    double ira2time = 0;
                    double seartime = 0;
                    double srttime = 0;
                    double arsqtime = 0;
                    double fe15time = 0;
                    double fe18time = 0;
                    double adairtime = 0;
                    double miherapttime = 0;
                    double lctstime = 0;
                    double iatstime = 0;
                    double iats2time = 0;
                    double towedtime = 0;
                    double ugvtime = 0;
                    double buzztime = 0;
                    double umtime = 0;
                    double fe15obaatime = 0;
                    double gd1btime = 0;
                    double r2efttime = 0;
                    double gmdsstime = 0;
                    double lamtime = 0;
                    double sub38time = 0;
                    double sub39time = 0;
                    double sub40time = 0;
                    double sub41time = 0;
                    double aflgttime = 0;
                    double aacftime = 0;

                    // Support-hour sums (prebrief plus postbrief) per subtype, plus afltime and
                    // aacfsupp for flying. Some names overlap with the sortie names above, so pair
                    // them by the branch that fills them.
                    double fltime = 0;
                    double actime = 0;
                    double sttime = 0;
                    double f1ttime = 0;
                    double ftd2ttime = 0;
                    double ftd3ttime = 0;
                    double cpttime2 = 0;
                    double np1ttime = 0;
                    double wsttime3 = 0;
                    double wsttime4 = 0;
                    double wsttime5 = 0;
                    double trebtime2 = 0;
                    double sar1time2 = 0;
                    double sar2time2 = 0;
                    double ira1time2 = 0;
                    double ira2time2 = 0;
                    double seartime2 = 0;
                    double srttime2 = 0;
                    double arsqtime2 = 0;
                    double fe15time2 = 0;
                    double fe18time2 = 0;
                    double adairtime2 = 0;
                    double miherapttime2 = 0;
                    double lctstime2 = 0;
                    double iatstime2 = 0;
                    double iats2time2 = 0;
                    double towedtime2 = 0;
                    double ugvtime2 = 0;
                    double buzztime2 = 0;
                    double umtime2 = 0;
                    double fe15obaatime2 = 0;
                    double gd1btime2 = 0;
                    double r2efttime2 = 0;
                    double gmdsstime2 = 0;
                    double lamtime2 = 0;
                    double sub38supp = 0;
                    double sub39supp = 0;
                    double sub40supp = 0;
                    double sub41supp = 0;
                    double afltime = 0;
                    double aacfsupp = 0;

                    // Re-reads the same filtered rows as the academic pass. This pass also takes
                    // mission counts and support hours.
                    SqlConnection slist3 = new SqlConnection(soicon);
                    slist3.Open();

                    SqlCommand s3 = new SqlCommand("");

                    //Pilot
                    if (x == 0)
                    {
                        s3 = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and pilot='True'");
                    }

                    //CSO/SMA
                    else if (x == 1)
                    {
                        // The fourth SMA check of the pass. It chooses between SMA rows and CSO
                        // rows exactly as before, so both sections of the column describe the same
                        // row set.
                        SqlConnection soicon2 = new SqlConnection(soicon);
                        soicon2.Open();

                        SqlCommand slist4 = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and SMA='True'");
                        slist4.Connection = soicon2;
                        SqlDataReader reader4 = slist4.ExecuteReader();

                        if (reader4.HasRows == true)
                        {
                            s3 = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and SMA='True'");
                        }
                        else
                        {
                            s3 = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and CSO='True'");
                        }

                        soicon2.Dispose();
                    }

                    //LM
                    else
                    {
                        s3 = new SqlCommand("SELECT * from Builds_list where buildid=" + buildid + " and lm='True'");
                    }

                    // The connection is attached after the branch chooses s3.
                    s3.Connection = slist3;

                    // Both variables live outside the row loop. lessonsubtype is replaced on every
                    // lesson row read, but subtypename changes only when a subtypes row is found,
                    // so it can carry the previous subtype's name.
                    string lessonsubtype = "";
                    string subtypename = "";
                    SqlDataReader reader3 = s3.ExecuteReader();

                    // Each row adds its missions, duration and support to at most one subtype
                    // bucket and at most one flying bucket.
                    while (reader3.Read())
                    {
                        string lessonid = reader3["lessid"].ToString();
                        string numofmsns = reader3["num_missions"].ToString();
                        // Int32.Parse throws on NULL (empty text), decimals or other non-integer
                        // text in num_missions.
                        int numofsorties = Int32.Parse(numofmsns);

                        string dur = reader3["duration"].ToString();
                        double durorig = Convert.ToDouble(dur);

                        string pre1 = reader3["prebrief"].ToString();
                        double pretime = Convert.ToDouble(pre1);

                        string post1 = reader3["postbrief"].ToString();
                        double posttime = Convert.ToDouble(post1);

                        // Support for a row is prebrief plus postbrief. For example, 0.5 and 0.5
                        // give 1.0.
                        double supptime = pretime + posttime;

                        // Another per-row connection, because reader3 holds slist3.
                        SqlConnection slist2 = new SqlConnection(soicon);
                        slist2.Open();

                        SqlCommand s2 = new SqlCommand("SELECT * from lesson where lessid=" + lessonid);
                        s2.Connection = slist2;
                        SqlDataReader reader2 = s2.ExecuteReader();

                        // Normally a single lesson row. When none matches, both aircraft and
                        // lessonsubtype keep their earlier values.
                        while (reader2.Read())
                        {
                            aircraft = reader2["mediaiku"].ToString();
                            lessonsubtype = reader2["subtype"].ToString();

                            // A NULL subtype reads as "", so blank subtypes skip the name lookup
                            // and match none of the subtype branches below.
                            if (lessonsubtype != "")
                            {
                                // Opened while reader2 and reader3 are both still open on their
                                // own connections.
                                SqlConnection slist4 = new SqlConnection(soicon);
                                slist4.Open();

                                // The subtype id is used as text in the query.
                                SqlCommand s4 = new SqlCommand("SELECT * from subtypes where id=" + lessonsubtype);
                                s4.Connection = slist4;
                                SqlDataReader reader4 = s4.ExecuteReader();

                                while (reader4.Read())
                                {
                                    // Encoded because the name is written straight into a table
                                    // cell.
                                    subtypename = HttpUtility.HtmlEncode(reader4["subtype"].ToString());
                                }

                                slist4.Dispose();
                            }
                        }

                        slist2.Dispose();

                        // The flying check is independent of the subtype chain below, so a single
                        // row can add to an aircraft row in section "c" and also to a device row
                        // in section "b".
                        if (aircraft == "10")
                        {
                            // The FLGT label is fixed text. Only its presence matters for printing
                            // the row.
                            aircraftname = "Flightline Ground Training (FLGT)";
                            aflgt += numofsorties;
                            aflgttime += durorig;
                            afltime += supptime;
                        }
                        else if (aircraft == "11")
                        {
                            aircraftname2 = "Aircraft Flying (ACF)";
                            aacf += numofsorties;
                            aacftime += durorig;
                            aacfsupp += supptime;
                        }

                        // Exact string matches on the subtype id, so "04" would not match "4".
                        // Each matching branch copies the name and adds to that subtype's count,
                        // sortie hours and support hours. For example, rows of subtype 4 with
                        // missions 2 and 1, durations 1.5 and 2.0, and support 1.0 and 0.5 give
                        // sim 3, simtime 3.5 and sttime 1.5.
                        if (lessonsubtype == "1")
                        {
                            subtype1 = subtypename;
                            flgt += numofsorties;
                            flgttime += durorig;
                            fltime += supptime;
                        }
                        else if (lessonsubtype == "3")
                        {
                            subtype3 = subtypename;
                            act += numofsorties;
                            acttime += durorig;
                            actime += supptime;
                        }
                        else if (lessonsubtype == "4")
                        {
                            subtype4 = subtypename;
                            sim += numofsorties;
                            simtime += durorig;
                            sttime += supptime;
                        }
                        else if (lessonsubtype == "5")
                        {
                            subtype5 = subtypename;
                            f1 += numofsorties;
                            f1time += durorig;
                            f1ttime += supptime;
                        }
                        else if (lessonsubtype == "6")
                        {
                            subtype6 = subtypename;
                            ftd2 += numofsorties;
                            ftd2time += durorig;
                            ftd2ttime += supptime;
                        }
                        else if (lessonsubtype == "7")
                        {
                            subtype7 = subtypename;
                            ftd3 += numofsorties;
                            ftd3time += durorig;
                            ftd3ttime += supptime;
                        }
                        else if (lessonsubtype == "8")
                        {
                            // For subtype 8, cpttime holds sortie hours and cpttime2 holds support
                            // hours.
                            subtype8 = subtypename;
                            cpt += numofsorties;
                            cpttime += durorig;
                            cpttime2 += supptime;
                        }
                        else if (lessonsubtype == "9")
                        {
                            subtype9 = subtypename;
                            np1 += numofsorties;
                            np1time += durorig;
                            np1ttime += supptime;
                        }
                        else if (lessonsubtype == "10")
                        {
                            // For subtype 10, wsttime is sortie and wsttime2 is support.
                            subtype10 = subtypename;
                            wst += numofsorties;
                            wsttime += durorig;
                            wsttime2 += supptime;
                        }
                        else if (lessonsubtype == "11")
                        {
                            // For subtype 11, wsttime3 is sortie and wsttime4 is support, even
                            // though the counter is wstt.
                            subtype11 = subtypename;
                            wstt += numofsorties;
                            wsttime3 += durorig;
                            wsttime4 += supptime;
                        }
                        else if (lessonsubtype == "12")
                        {
                            // For subtype 12, the counter is wsto, wstime is sortie and wsttime5
                            // is support.
                            subtype12 = subtypename;
                            wsto += numofsorties;
                            wstime += durorig;
                            wsttime5 += supptime;
                        }
                        else if (lessonsubtype == "13")
                        {
                            // For subtype 13, sortie goes to trebttime and support to trebtime2.
                            subtype13 = subtypename;
                            trebt += numofsorties;
                            trebttime += durorig;
                            trebtime2 += supptime;
                        }
                        else if (lessonsubtype == "14")
                        {
                            subtype14 = subtypename;
                            sar1 += numofsorties;
                            sar1time += durorig;
                            sar1time2 += supptime;
                        }
                        else if (lessonsubtype == "15")
                        {
                            subtype15 = subtypename;
                            sar2 += numofsorties;
                            sar2time += durorig;
                            sar2time2 += supptime;
                        }
                        else if (lessonsubtype == "16")
                        {
                            subtype16 = subtypename;
                            ira1 += numofsorties;
                            ira1time += durorig;
                            ira1time2 += supptime;
                        }
                        else if (lessonsubtype == "17")
                        {
                            subtype17 = subtypename;
                            ira2 += numofsorties;
                            ira2time += durorig;
                            ira2time2 += supptime;
                        }
                        else if (lessonsubtype == "18")
                        {
                            subtype18 = subtypename;
                            sear += numofsorties;
                            seartime += durorig;
                            seartime2 += supptime;
                        }
                        else if (lessonsubtype == "19")
                        {
                            subtype19 = subtypename;
                            srt += numofsorties;
                            srttime += durorig;
                            srttime2 += supptime;
                        }
                        else if (lessonsubtype == "20")
                        {
                            subtype20 = subtypename;
                            arsq += numofsorties;
                            arsqtime += durorig;
                            arsqtime2 += supptime;
                        }
                        else if (lessonsubtype == "21")
                        {
                            subtype21 = subtypename;
                            fe15 += numofsorties;
                            fe15time += durorig;
                            fe15time2 += supptime;
                        }
                        else if (lessonsubtype == "22")
                        {
                            subtype22 = subtypename;
                            fe18 += numofsorties;
                            fe18time += durorig;
                            fe18time2 += supptime;
                        }
                        else if (lessonsubtype == "23")
                        {
                            subtype23 = subtypename;
                            adair += numofsorties;
                            adairtime += durorig;
                            adairtime2 += supptime;
                        }
                        else if (lessonsubtype == "24")
                        {
                            subtype24 = subtypename;
                            miherapt += numofsorties;
                            miherapttime += durorig;
                            miherapttime2 += supptime;
                        }
                        else if (lessonsubtype == "25")
                        {
                            subtype25 = subtypename;
                            lcts += numofsorties;
                            lctstime += durorig;
                            lctstime2 += supptime;
                        }
                        else if (lessonsubtype == "26")
                        {
                            subtype26 = subtypename;
                            iats += numofsorties;
                            iatstime += durorig;
                            iatstime2 += supptime;
                        }
                        else if (lessonsubtype == "27")
                        {
                            subtype27 = subtypename;
                            iats2 += numofsorties;
                            iats2time += durorig;
                            iats2time2 += supptime;
                        }
                        else if (lessonsubtype == "28")
                        {
                            subtype28 = subtypename;
                            towed += numofsorties;
                            towedtime += durorig;
                            towedtime2 += supptime;
                        }
                        else if (lessonsubtype == "29")
                        {
                            subtype29 = subtypename;
                            ugv += numofsorties;
                            ugvtime += durorig;
                            ugvtime2 += supptime;
                        }
                        else if (lessonsubtype == "30")
                        {
                            subtype30 = subtypename;
                            buzz += numofsorties;
                            buzztime += durorig;
                            buzztime2 += supptime;
                        }
                        else if (lessonsubtype == "31")
                        {
                            subtype31 = subtypename;
                            um += numofsorties;
                            umtime += durorig;
                            umtime2 += supptime;
                        }
                        else if (lessonsubtype == "32")
                        {
                            subtype32 = subtypename;
                            fe15obaa += numofsorties;
                            fe15obaatime += durorig;
                            fe15obaatime2 += supptime;
                        }
                        else if (lessonsubtype == "33")
                        {
                            subtype33 = subtypename;
                            gd1b += numofsorties;
                            gd1btime += durorig;
                            gd1btime2 += supptime;
                        }
                        else if (lessonsubtype == "34")
                        {
                            subtype34 = subtypename;
                            r2eft += numofsorties;
                            r2efttime += durorig;
                            r2efttime2 += supptime;
                        }
                        else if (lessonsubtype == "35")
                        {
                            subtype35 = subtypename;
                            gmdss += numofsorties;
                            gmdsstime += durorig;
                            gmdsstime2 += supptime;
                        }
                        else if (lessonsubtype == "36")
                        {
                            subtype36 = subtypename;
                            lam += numofsorties;
                            lamtime += durorig;
                            lamtime2 += supptime;
                        }
                        else if (lessonsubtype == "38")
                        {
                            // Subtypes 38 to 41 use the sub38 to sub41 counters, with "supp" names
                            // for their support sums.
                            subtype38 = subtypename;
                            sub38 += numofsorties;
                            sub38time += durorig;
                            sub38supp += supptime;
                        }
                        else if (lessonsubtype == "39")
                        {
                            subtype39 = subtypename;
                            sub39 += numofsorties;
                            sub39time += durorig;
                            sub39supp += supptime;
                        }
                        else if (lessonsubtype == "40")
                        {
                            subtype40 = subtypename;
                            sub40 += numofsorties;
                            sub40time += durorig;
                            sub40supp += supptime;
                        }
                        else if (lessonsubtype == "41")
                        {
                            subtype41 = subtypename;
                            sub41 += numofsorties;
                            sub41time += durorig;
                            sub41supp += supptime;
                        }
                    }

                    // Closes reader3 with its connection. All bucket values are final from here
                    // on.
                    slist3.Dispose();

                    // Holds one row's total, sortie hours plus support hours, and is reassigned
                    // before each row is written. Mission counts are not included. For example,
                    // 3.5 + 1.5 gives 5.
                    double totofcount = 0;
                    if (subtype1 != "")
                    {
                        totofcount = flgttime + fltime;
                        // Device rows fill ATD No. Msns, ATD Sortie Hrs and ATD Supp Hrs and leave
                        // Acad Hrs and the aircraft cells empty. Counts print as ints and hours as
                        // unformatted doubles.
                        report1 += "<tr><td style='text-align: left'>" + subtype1 + "</td><td></td><td>" + flgt.ToString() + "</td><td>" + flgttime.ToString() + "</td><td>" + fltime.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype3 != "")
                    {
                        totofcount = acttime + actime;
                        // Same layout as the row above, for subtype 3.
                        report1 += "<tr><td style='text-align: left'>" + subtype3 + "</td><td></td><td>" + act.ToString() + "</td><td>" + acttime.ToString() + "</td><td>" + actime.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype4 != "")
                    {
                        totofcount = simtime + sttime;
                        // Same layout, for subtype 4. The worked example above shows 3 missions,
                        // 3.5 sortie, 1.5 support and 5 total.
                        report1 += "<tr><td style='text-align: left'>" + subtype4 + "</td><td></td><td>" + sim.ToString() + "</td><td>" + simtime.ToString() + "</td><td>" + sttime.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype5 != "")
                    {
                        totofcount = f1time + f1ttime;
                        report1 += "<tr><td style='text-align: left'>" + subtype5 + "</td><td></td><td>" + f1.ToString() + "</td><td>" + f1time.ToString() + "</td><td>" + f1ttime.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype6 != "")
                    {
                        totofcount = ftd2time + ftd2ttime;
                        report1 += "<tr><td style='text-align: left'>" + subtype6 + "</td><td></td><td>" + ftd2.ToString() + "</td><td>" + ftd2time.ToString() + "</td><td>" + ftd2ttime.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype7 != "")
                    {
                        totofcount = ftd3time + ftd3ttime;
                        report1 += "<tr><td style='text-align: left'>" + subtype7 + "</td><td></td><td>" + ftd3.ToString() + "</td><td>" + ftd3time.ToString() + "</td><td>" + ftd3ttime.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype8 != "")
                    {
                        totofcount = cpttime + cpttime2;
                        // The subtype 8 row, pairing cpttime (sortie) with cpttime2 (support).
                        report1 += "<tr><td style='text-align: left'>" + subtype8 + "</td><td></td><td>" + cpt.ToString() + "</td><td>" + cpttime.ToString() + "</td><td>" + cpttime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype9 != "")
                    {
                        totofcount = np1time + np1ttime;
                        report1 += "<tr><td style='text-align: left'>" + subtype9 + "</td><td></td><td>" + np1.ToString() + "</td><td>" + np1time.ToString() + "</td><td>" + np1ttime.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype10 != "")
                    {
                        totofcount = wsttime + wsttime2;
                        // The subtype 10 row, using wsttime and wsttime2.
                        report1 += "<tr><td style='text-align: left'>" + subtype10 + "</td><td></td><td>" + wst.ToString() + "</td><td>" + wsttime.ToString() + "</td><td>" + wsttime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype11 != "")
                    {
                        totofcount = wsttime3 + wsttime4;
                        // The subtype 11 row. Its sortie cell is wsttime3 and its support cell is
                        // wsttime4.
                        report1 += "<tr><td style='text-align: left'>" + subtype11 + "</td><td></td><td>" + wstt.ToString() + "</td><td>" + wsttime3.ToString() + "</td><td>" + wsttime4.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype12 != "")
                    {
                        totofcount = wstime + wsttime5;
                        // The subtype 12 row. Its sortie cell is wstime and its support cell is
                        // wsttime5.
                        report1 += "<tr><td style='text-align: left'>" + subtype12 + "</td><td></td><td>" + wsto.ToString() + "</td><td>" + wstime.ToString() + "</td><td>" + wsttime5.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype13 != "")
                    {
                        totofcount = trebttime + trebtime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype13 + "</td><td></td><td>" + trebt.ToString() + "</td><td>" + trebttime.ToString() + "</td><td>" + trebtime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype14 != "")
                    {
                        totofcount = sar1time + sar1time2;
                        report1 += "<tr><td style='text-align: left'>" + subtype14 + "</td><td></td><td>" + sar1.ToString() + "</td><td>" + sar1time.ToString() + "</td><td>" + sar1time2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype15 != "")
                    {
                        totofcount = sar2time + sar2time2;
                        report1 += "<tr><td style='text-align: left'>" + subtype15 + "</td><td></td><td>" + sar2.ToString() + "</td><td>" + sar2time.ToString() + "</td><td>" + sar2time2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype16 != "")
                    {
                        totofcount = ira1time + ira1time2;
                        report1 += "<tr><td style='text-align: left'>" + subtype16 + "</td><td></td><td>" + ira1.ToString() + "</td><td>" + ira1time.ToString() + "</td><td>" + ira1time2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype17 != "")
                    {
                        totofcount = ira2time + ira2time2;
                        report1 += "<tr><td style='text-align: left'>" + subtype17 + "</td><td></td><td>" + ira2.ToString() + "</td><td>" + ira2time.ToString() + "</td><td>" + ira2time2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype18 != "")
                    {
                        totofcount = seartime + seartime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype18 + "</td><td></td><td>" + sear.ToString() + "</td><td>" + seartime.ToString() + "</td><td>" + seartime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype19 != "")
                    {
                        totofcount = srttime + srttime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype19 + "</td><td></td><td>" + srt.ToString() + "</td><td>" + srttime.ToString() + "</td><td>" + srttime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype20 != "")
                    {
                        totofcount = arsqtime + arsqtime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype20 + "</td><td></td><td>" + arsq.ToString() + "</td><td>" + arsqtime.ToString() + "</td><td>" + arsqtime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype21 != "")
                    {
                        totofcount = fe15time + fe15time2;
                        report1 += "<tr><td style='text-align: left'>" + subtype21 + "</td><td></td><td>" + fe15.ToString() + "</td><td>" + fe15time.ToString() + "</td><td>" + fe15time2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype22 != "")
                    {
                        totofcount = fe18time + fe18time2;
                        report1 += "<tr><td style='text-align: left'>" + subtype22 + "</td><td></td><td>" + fe18.ToString() + "</td><td>" + fe18time.ToString() + "</td><td>" + fe18time2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype23 != "")
                    {
                        totofcount = adairtime + adairtime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype23 + "</td><td></td><td>" + adair.ToString() + "</td><td>" + adairtime.ToString() + "</td><td>" + adairtime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype24 != "")
                    {
                        totofcount = miherapttime + miherapttime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype24 + "</td><td></td><td>" + miherapt.ToString() + "</td><td>" + miherapttime.ToString() + "</td><td>" + miherapttime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype25 != "")
                    {
                        totofcount = lctstime + lctstime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype25 + "</td><td></td><td>" + lcts.ToString() + "</td><td>" + lctstime.ToString() + "</td><td>" + lctstime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype26 != "")
                    {
                        totofcount = iatstime + iatstime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype26 + "</td><td></td><td>" + iats.ToString() + "</td><td>" + iatstime.ToString() + "</td><td>" + iatstime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype27 != "")
                    {
                        totofcount = iats2time + iats2time2;
                        report1 += "<tr><td style='text-align: left'>" + subtype27 + "</td><td></td><td>" + iats2.ToString() + "</td><td>" + iats2time.ToString() + "</td><td>" + iats2time2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype28 != "")
                    {
                        totofcount = towedtime + towedtime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype28 + "</td><td></td><td>" + towed.ToString() + "</td><td>" + towedtime.ToString() + "</td><td>" + towedtime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype29 != "")
                    {
                        totofcount = ugvtime + ugvtime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype29 + "</td><td></td><td>" + ugv.ToString() + "</td><td>" + ugvtime.ToString() + "</td><td>" + ugvtime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype30 != "")
                    {
                        totofcount = buzztime + buzztime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype30 + "</td><td></td><td>" + buzz.ToString() + "</td><td>" + buzztime.ToString() + "</td><td>" + buzztime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype31 != "")
                    {
                        totofcount = umtime + umtime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype31 + "</td><td></td><td>" + um.ToString() + "</td><td>" + umtime.ToString() + "</td><td>" + umtime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype32 != "")
                    {
                        totofcount = fe15obaatime + fe15obaatime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype32 + "</td><td></td><td>" + fe15obaa.ToString() + "</td><td>" + fe15obaatime.ToString() + "</td><td>" + fe15obaatime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype33 != "")
                    {
                        totofcount = gd1btime + gd1btime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype33 + "</td><td></td><td>" + gd1b.ToString() + "</td><td>" + gd1btime.ToString() + "</td><td>" + gd1btime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype34 != "")
                    {
                        totofcount = r2efttime + r2efttime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype34 + "</td><td></td><td>" + r2eft.ToString() + "</td><td>" + r2efttime.ToString() + "</td><td>" + r2efttime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype35 != "")
                    {
                        totofcount = gmdsstime + gmdsstime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype35 + "</td><td></td><td>" + gmdss.ToString() + "</td><td>" + gmdsstime.ToString() + "</td><td>" + gmdsstime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype36 != "")
                    {
                        totofcount = lamtime + lamtime2;
                        report1 += "<tr><td style='text-align: left'>" + subtype36 + "</td><td></td><td>" + lam.ToString() + "</td><td>" + lamtime.ToString() + "</td><td>" + lamtime2.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype38 != "")
                    {
                        totofcount = sub38time + sub38supp;
                        // Subtypes 38 to 41 print in the same layout, after subtype 36.
                        report1 += "<tr><td style='text-align: left'>" + subtype38 + "</td><td></td><td>" + sub38.ToString() + "</td><td>" + sub38time.ToString() + "</td><td>" + sub38supp.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype39 != "")
                    {
                        totofcount = sub39time + sub39supp;
                        report1 += "<tr><td style='text-align: left'>" + subtype39 + "</td><td></td><td>" + sub39.ToString() + "</td><td>" + sub39time.ToString() + "</td><td>" + sub39supp.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype40 != "")
                    {
                        totofcount = sub40time + sub40supp;
                        report1 += "<tr><td style='text-align: left'>" + subtype40 + "</td><td></td><td>" + sub40.ToString() + "</td><td>" + sub40time.ToString() + "</td><td>" + sub40supp.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (subtype41 != "")
                    {
                        totofcount = sub41time + sub41supp;
                        report1 += "<tr><td style='text-align: left'>" + subtype41 + "</td><td></td><td>" + sub41.ToString() + "</td><td>" + sub41time.ToString() + "</td><td>" + sub41supp.ToString() + "</td><td></td><td></td><td></td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    // Starts section "c". Its rows fill only the Aircraft group and the total.
                    report1 += "<tr style='border-top: 1px solid white;'><th style='text-align: left; font-style: normal;'><u><b>c. Flying Training</b></u></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th></tr>";

                    if (aircraftname != "")
                    {
                        // For example, FLGT sortie 2.0 and support 1.0 give a total of 3.
                        totofcount = aflgttime + afltime;
                        // The mission count goes under Aircraft No. Msns, followed by sortie and
                        // support hours. The ATD group stays empty for this row.
                        report1 += "<tr><td style='text-align: left'>" + aircraftname + "</td><td></td><td></td><td></td><td></td><td>" + aflgt.ToString() + "</td><td>" + aflgttime.ToString() + "</td><td>" + afltime.ToString() + "</td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    if (aircraftname2 != "")
                    {
                        totofcount = aacftime + aacfsupp;
                        // The ACF row uses the same layout with aacf, aacftime and aacfsupp.
                        report1 += "<tr><td style='text-align: left'>" + aircraftname2 + "</td><td></td><td></td><td></td><td></td><td>" + aacf.ToString() + "</td><td>" + aacftime.ToString() + "</td><td>" + aacfsupp.ToString() + "</td><td class='total_column'>" + totofcount.ToString() + "</td>";
                        report1 += "</tr>";
                    }

                    // The Acad Hrs total sums the five academic categories, including those whose
                    // rows were hidden because they were zero.
                    double acadtot1 = admin + ld + lde + agt + cai;
                    // The ATD No. Msns total adds every subtype mission counter. The ints are
                    // summed into a double, so it prints without a decimal point when whole.
                    double atdtot1 = flgt + act + sim + f1 + ftd2 + ftd3 + cpt + np1 + wst + wstt + wsto + trebt + sar1 + sar2 + ira1 + ira2 + sear + srt + arsq + fe15 + fe18 + adair + miherapt + lcts + iats + iats2 + towed + ugv + buzz + um + fe15obaa + gd1b + r2eft + gmdss + lam + sub38 + sub39 + sub40 + sub41;
                    // Despite its name, this sums the device sortie hours (durations) and fills
                    // the ATD Sortie Hrs total.
                    double suptot1 = flgttime + acttime + simtime + f1time + ftd2time + ftd3time + cpttime + np1time + wsttime + wsttime3 + wstime + trebttime + sar1time + sar2time + ira1time + ira2time + seartime + srttime + arsqtime + fe15time + fe18time + adairtime + miherapttime + lctstime + iatstime + iats2time + towedtime + ugvtime + buzztime + umtime + fe15obaatime + gd1btime + r2efttime + gmdsstime + lamtime + sub38time + sub39time + sub40time + sub41time;
                    // Despite its name, this sums the device support hours and fills the ATD Supp
                    // Hrs total.
                    double acadtot2 = fltime + actime + sttime + f1ttime + ftd2ttime + ftd3ttime + cpttime2 + np1ttime + wsttime2 + wsttime4 + wsttime5 + trebtime2 + sar1time2 + sar2time2 + ira1time2 + ira2time2 + seartime2 + srttime2 + arsqtime2 + fe15time2 + fe18time2 + adairtime2 + miherapttime2 + lctstime2 + iatstime2 + iats2time2 + towedtime2 + ugvtime2 + buzztime2 + umtime2 + fe15obaatime2 + gd1btime2 + r2efttime2 + gmdsstime2 + lamtime2 + sub38supp + sub39supp + sub40supp + sub41supp;
                    // Despite its name, this is the Aircraft No. Msns total: FLGT plus ACF mission
                    // counts.
                    double suptot2 = aflgt + aacf;
                    // Aircraft sortie hours for both flying media ids.
                    double airtot = aflgttime + aacftime;
                    // Aircraft support hours for both flying media ids.
                    double airsupp = afltime + aacfsupp;

                    // The grand total adds hours only; mission counts are excluded. For example,
                    // academic 5 + ATD sortie 3.5 + ATD support 1.5 + aircraft sortie 2 + aircraft
                    // support 1 gives 13.
                    double birdtot = suptot1 + acadtot2 + airtot + airsupp + acadtot1;

                    // The totals row follows the nine-column header order, with the label cell
                    // left blank.
                    report1 += "<tr id='totalrow'><td style='text-align: left'></td><td>" + acadtot1.ToString() + "</td><td>" + atdtot1.ToString() + "</td><td>" + suptot1.ToString() + "</td><td>" + acadtot2.ToString() + "</td><td>" + suptot2.ToString() + "</td><td>" + airtot.ToString() + "</td><td>" + airsupp.ToString() + "</td><td class='total_column'>" + birdtot.ToString() + "</td>";
                    report1 += "</tr>";

                    // Closes this column's table and div, so the next pass starts a fresh column.
                    report1 += "</tbody></table>";
                    report1 += "</div>";
                }

                //FLOW
                string totalday = "";
                // Reads the day value of the Builds_list row with the highest id in this build.
                // That is the day of the most recently inserted row, which is not necessarily the
                // largest day.
                SqlConnection soicon57 = new SqlConnection(soicon);
                soicon57.Open();

                // "top 1 ... order by id desc" returns at most one row. totalday stays "" when the
                // build has no rows.
                SqlCommand soilist57 = new SqlCommand("SELECT top 1 * from Builds_list where buildid=" + buildid + " order by id desc");
                soilist57.Connection = soicon57;
                SqlDataReader soireader57 = soilist57.ExecuteReader();

                while (soireader57.Read())
                {
                    totalday = soireader57["day"].ToString();
                }

                soicon57.Dispose();

                // Collects the Flow report: one table listing rows grouped by day, with a totals
                // row per day and a final length row.
                string report2 = "";
                report2 += "<h3 style='text-align: center'>Flow Report</h3><br/>";

                report2 += "<div id='adobediv'><img src='../images/adobe.png' onclick='exporttopdf();' style='width: 30px; height: 32px; cursor: pointer;' title='Export to PDF' /></div><br/>";

                report2 += "<table id='flowreporttable'><thead><tr id='flowrow1'>";
                // The title cell reuses soititlek, which was already HTML-encoded.
                report2 = report2 + "<th></th><th>" + soititlek + "</th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th><th></th></tr>";

                // The header rows define twelve columns: Lesson ID, Title, Sortie and Support
                // pairs for Pilot, CSO and LM, three prerequisite columns for Pilot, CSO/SMA and
                // LM, and Media. SMA shares the CSO pair.
                report2 += "<tr><th style='border-right: 2px solid !important;'></th><th></th><th style='border-left: 2px solid !important; border-bottom: 2px solid !important;'>Pilot</th><th style='border-bottom: 2px solid !important;'></th><th style='border-left: 2px solid !important; border-bottom: 2px solid !important;'>CSO</th><th style='border-bottom: 2px solid !important;'></th><th style='border-left: 2px solid !important; border-bottom: 2px solid !important;'>LM</th><th style='border-bottom: 2px solid !important;'></th><th style='border: 2px solid !important;'>Pilot</th><th style='border: 2px solid !important;'>CSO</th><th style='border: 2px solid !important;'>LM</th><th></th></tr>";
                report2 += "<tr><th style='border-right: 2px solid !important;'></th><th></th><th style='border-left: 2px solid !important;'>Pilot</th><th></th><th>SMA</th><th></th><th></th><th></th><th style='border-left: 2px solid !important; border-bottom: 2px solid !important;'>Pilot</th><th style='border-bottom: 2px solid !important;'>SMA</th><th style='border-right: 2px solid !important; border-bottom: 2px solid !important;'></th><th></th></tr>";
                // The last header row carries the per-column labels. Every data, day and totals
                // row below writes twelve cells.
                report2 += "<tr id='verticalcols'><th style='border-right: 2px solid !important; border-bottom: 2px solid !important; border-top: none !important;'>Lesson ID</th><th style='border-bottom: 2px solid !important;'>Lesson Title</th><th style='border: 2px solid !important;'>Sortie<br/>or<br/>Lesson</th><th style='border: 2px solid !important;'>Support</th><th style='border: 2px solid !important;'>Sortie<br/>or<br/>Lesson</th><th style='border: 2px solid !important;'>Support</th><th style='border: 2px solid !important;'>Sortie<br/>or<br/>Lesson</th><th style='border: 2px solid !important;'>Support</th><th style='border-bottom: 2px solid !important;'></th><th style='border-bottom: 2px solid !important;'></th><th style='border-bottom: 2px solid !important;'></th><th style='width: 140.45px; min-width: 140.45px; border-bottom: 2px solid !important; border-left: 2px solid; !important'>Media</th></tr>";
                report2 += "</thead>";
                report2 += "<tbody>";

                // mnb reads the distinct days and stays open for the whole day loop, so each day's
                // queries use their own connections.
                SqlConnection mnb = new SqlConnection(soicon);
                mnb.Open();

                // There is no ORDER BY, so day headings appear in whatever order the server
                // returns the distinct values.
                SqlCommand mnlist = new SqlCommand("SELECT distinct day from builds_list where buildid=" + buildid);
                mnlist.Connection = mnb;
                SqlDataReader mnr = mnlist.ExecuteReader();

                while (mnr.Read())
                {
                    string uday = mnr["day"].ToString();
                    // The day heading shows the stored day text as it is and pads the row to
                    // twelve cells.
                    report2 = report2 + "<tr class='dayrow'><td>Day " + uday + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";

                    // Connection for this day's rows, opened while mnr is still reading.
                    SqlConnection m = new SqlConnection(soicon);
                    m.Open();

                    // Selects all build rows whose day equals this heading's value. uday is used
                    // in the query as text.
                    SqlCommand mlist = new SqlCommand("SELECT * from builds_list where buildid=" + buildid + " and day=" + uday);
                    mlist.Connection = m;
                    SqlDataReader mr = mlist.ExecuteReader();

                    // Each row yields at most one data row, and only when both its lesson and its
                    // media record exist.
                    while (mr.Read())
                    {
                        string lessid = mr["lessid"].ToString();
                        string dur = mr["duration"].ToString();
                        // Parsed with the current culture. A NULL value reads as "" and throws.
                        double durationnum = Convert.ToDouble(dur);
                        string pre = mr["prebrief"].ToString();
                        double pretime = Convert.ToDouble(pre);
                        string post = mr["postbrief"].ToString();
                        double posttime = Convert.ToDouble(post);
                        // Support time is prebrief plus postbrief. It is shown in each role's
                        // Support cell.
                        double suppnum = pretime + posttime;
                        string pilot = mr["pilot"].ToString();
                        string cso = mr["cso"].ToString();
                        string sma = mr["sma"].ToString();
                        string lm = mr["lm"].ToString();
                        // Each prerequisite column holds "None" or a comma-separated list of
                        // lesson ids. They are replaced below by HTML lines of lesson numbers.
                        string pilotprereq = mr["pilot_prereqs"].ToString();
                        string csoprereq = mr["cso_prereqs"].ToString();
                        string smaprereq = mr["sma_prereqs"].ToString();
                        string lmprereq = mr["lm_prereqs"].ToString();
                        string reviewz = mr["review"].ToString();

                        // Replaces the id list with lesson numbers, each followed by <br/>. For
                        // example, "4,9" becomes the two lessons' numbers on separate lines. A
                        // NULL column reads as "" and is not "None", and Split then yields one
                        // empty entry that int.Parse rejects.
                        if (pilotprereq != "None")
                        {
                            // Any segment that is not an integer, including the empty one from a
                            // trailing comma, throws a FormatException here. Surrounding spaces
                            // such as " 9" parse.
                            int[] pilotprereqs = Array.ConvertAll(pilotprereq.Split(','), int.Parse);
                            pilotprereq = "";
                            for (int i = 0; i < pilotprereqs.Length; i++)
                            {
                                // One connection per prerequisite id, because m and mnr are still
                                // reading their own connections.
                                SqlConnection prereq = new SqlConnection(soicon);
                                prereq.Open();

                                SqlCommand prereqlist = new SqlCommand("SELECT * from Lesson where lessid=" + pilotprereqs[i]);
                                prereqlist.Connection = prereq;
                                SqlDataReader reader3 = prereqlist.ExecuteReader();
                                // An id with no matching lesson adds nothing. The output keeps the
                                // order of the stored list.
                                while (reader3.Read())
                                {
                                    string num = HttpUtility.HtmlEncode(reader3["lessnumber"].ToString());
                                    pilotprereq = pilotprereq + num + "<br/>";
                                }

                                prereq.Dispose();
                            }
                        }

                        if (csoprereq != "None")
                        {
                            // Same conversion for the CSO list. It writes into csoprereq, which
                            // the SMA list below then extends.
                            int[] csoprereqs = Array.ConvertAll(csoprereq.Split(','), int.Parse);
                            csoprereq = "";
                            for (int i = 0; i < csoprereqs.Length; i++)
                            {
                                SqlConnection prereq = new SqlConnection(soicon);
                                prereq.Open();

                                SqlCommand prereqlist = new SqlCommand("SELECT * from Lesson where lessid=" + csoprereqs[i]);
                                prereqlist.Connection = prereq;
                                SqlDataReader reader3 = prereqlist.ExecuteReader();
                                while (reader3.Read())
                                {
                                    string num = HttpUtility.HtmlEncode(reader3["lessnumber"].ToString());
                                    csoprereq = csoprereq + num + "<br/>";
                                }

                                prereq.Dispose();
                            }
                        }

                        // SMA prerequisites have no column of their own and are appended to the
                        // CSO/SMA cell.
                        if (smaprereq != "None")
                        {
                            int[] smaprereqs = Array.ConvertAll(smaprereq.Split(','), int.Parse);
                            // Clears "None" first so that SMA numbers do not follow the literal
                            // word. For example, CSO "None" and SMA "5" leave only lesson 5's
                            // number, while CSO "4" and SMA "5" list 4's number and then 5's.
                            if (csoprereq == "None")
                            {
                                csoprereq = "";
                            }
                            for (int i = 0; i < smaprereqs.Length; i++)
                            {
                                SqlConnection prereq = new SqlConnection(soicon);
                                prereq.Open();

                                SqlCommand prereqlist = new SqlCommand("SELECT * from Lesson where lessid=" + smaprereqs[i]);
                                prereqlist.Connection = prereq;
                                SqlDataReader reader3 = prereqlist.ExecuteReader();
                                while (reader3.Read())
                                {
                                    string num = HttpUtility.HtmlEncode(reader3["lessnumber"].ToString());
                                    csoprereq = csoprereq + num + "<br/>";
                                }

                                prereq.Dispose();
                            }
                        }

                        if (lmprereq != "None")
                        {
                            // Same conversion for the LM list, written to the LM prerequisite
                            // cell.
                            int[] lmprereqs = Array.ConvertAll(lmprereq.Split(','), int.Parse);
                            lmprereq = "";
                            for (int i = 0; i < lmprereqs.Length; i++)
                            {
                                SqlConnection prereq = new SqlConnection(soicon);
                                prereq.Open();

                                SqlCommand prereqlist = new SqlCommand("SELECT * from Lesson where lessid=" + lmprereqs[i]);
                                prereqlist.Connection = prereq;
                                SqlDataReader reader3 = prereqlist.ExecuteReader();
                                while (reader3.Read())
                                {
                                    string num = HttpUtility.HtmlEncode(reader3["lessnumber"].ToString());
                                    lmprereq = lmprereq + num + "<br/>";
                                }

                                prereq.Dispose();
                            }
                        }

                        // Looks up the row's own lesson. When no lesson matches, this Builds_list
                        // row prints nothing.
                        SqlConnection soicon2 = new SqlConnection(soicon);
                        soicon2.Open();

                        SqlCommand soilist = new SqlCommand("SELECT * from lesson where lessid=" + lessid);
                        soilist.Connection = soicon2;
                        SqlDataReader buildsreader = soilist.ExecuteReader();

                        while (buildsreader.Read())
                        {
                            // The lesson number and title are encoded because they go straight
                            // into cells.
                            string lessnum = HttpUtility.HtmlEncode(buildsreader["lessnumber"].ToString());
                            string lesstitle = HttpUtility.HtmlEncode(buildsreader["lesstitle"].ToString());
                            // medid selects the mediaiku row whose media name fills the last
                            // column.
                            string medid = buildsreader["mediaiku"].ToString();

                            SqlConnection soicon3 = new SqlConnection(soicon);
                            soicon3.Open();

                            // A media id with no mediaiku row also suppresses the data row,
                            // because the row is written inside this reader loop.
                            SqlCommand soilist3 = new SqlCommand("SELECT * from mediaiku where id=" + medid);
                            soilist3.Connection = soicon3;
                            SqlDataReader buildsreader3 = soilist3.ExecuteReader();

                            while (buildsreader3.Read())
                            {
                                string media = HttpUtility.HtmlEncode(buildsreader3["media"].ToString());

                                // Default culture formatting without a fixed pattern, so 1.5 shows
                                // "1.5" and 2 shows "2".
                                string duration = durationnum.ToString();
                                string supptime = suppnum.ToString();

                                // Media id 1 is the id the Acad report lists under Computer Aided
                                // Instruction. With review "1", the Sortie cell shows "R" instead
                                // of hours.
                                if (medid == "1" && reviewz == "1")
                                {
                                    duration = "R";
                                }

                                // Wrapped before the zero checks below, so "R" and non-zero values
                                // are centred, while a blanked value becomes an empty string with
                                // no div.
                                duration = "<div style='text-align: center;'>" + duration + "</div>";
                                supptime = "<div style='text-align: center;'>" + supptime + "</div>";

                                // A zero duration is blanked unless the media id is 1 or review is
                                // "1". For example, media 3 with duration 0 gives an empty cell,
                                // while media 1 with duration 0 and review 0 shows a centred "0".
                                if (durationnum == 0 && medid != "1" && reviewz != "1")
                                {
                                    duration = "";
                                }

                                // A zero support time always leaves the Support cell empty.
                                if (suppnum == 0)
                                {
                                    supptime = "";
                                }

                                // Lists that were "None" reach here unchanged and are shown as
                                // empty cells. Converted lists already hold lesson numbers.
                                if (pilotprereq == "None")
                                {
                                    pilotprereq = "";
                                }

                                if (csoprereq == "None")
                                {
                                    csoprereq = "";
                                }

                                if (lmprereq == "None")
                                {
                                    lmprereq = "";
                                }

                                // The role flags choose which Sortie/Support pairs are filled. All
                                // filled pairs show the same duration and support. Flag text other
                                // than "True" or "False", such as "" from NULL, falls through to
                                // the final branch.
                                if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                                {
                                    report2 = report2 + "<tr class='datarow'><td>" + lessnum + "</td><td>" + lesstitle + "</td><td style='border-left: 3px solid;'>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td></td><td style='border-right: 3px solid;'></td><td></td><td style='border-right: 3px solid;'></td><td>" + pilotprereq + "</td><td>" + csoprereq + "</td><td>" + lmprereq + "</td><td style='border-left: 3px solid;'>" + media + "</td></tr>";
                                }
                                else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                                {
                                    // Pilot together with CSO or SMA fills the first two pairs and
                                    // leaves the LM pair empty.
                                    report2 = report2 + "<tr class='datarow'><td>" + lessnum + "</td><td>" + lesstitle + "</td><td style='border-left: 3px solid;'>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td></td><td style='border-right: 3px solid;'></td><td>" + pilotprereq + "</td><td>" + csoprereq + "</td><td>" + lmprereq + "</td><td style='border-left: 3px solid;'>" + media + "</td></tr>";
                                }
                                else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                                {
                                    // All three roles fill all three pairs.
                                    report2 = report2 + "<tr class='datarow'><td>" + lessnum + "</td><td>" + lesstitle + "</td><td style='border-left: 3px solid;'>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td>" + pilotprereq + "</td><td>" + csoprereq + "</td><td>" + lmprereq + "</td><td style='border-left: 3px solid;'>" + media + "</td></tr>";
                                }
                                else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                                {
                                    // Without pilot, the CSO/SMA and LM pairs are filled and the
                                    // Pilot pair is empty.
                                    report2 = report2 + "<tr class='datarow'><td>" + lessnum + "</td><td>" + lesstitle + "</td><td style='border-left: 3px solid;'></td><td style='border-right: 3px solid;'></td><td>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td>" + pilotprereq + "</td><td>" + csoprereq + "</td><td>" + lmprereq + "</td><td style='border-left: 3px solid;'>" + media + "</td></tr>";
                                }
                                else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                                {
                                    // Only the CSO/SMA pair is filled.
                                    report2 = report2 + "<tr class='datarow'><td>" + lessnum + "</td><td>" + lesstitle + "</td><td style='border-left: 3px solid;'></td><td style='border-right: 3px solid;'></td><td>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td></td><td style='border-right: 3px solid;'></td><td>" + pilotprereq + "</td><td>" + csoprereq + "</td><td>" + lmprereq + "</td><td style='border-left: 3px solid;'>" + media + "</td></tr>";
                                }
                                else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                                {
                                    // Pilot and LM without CSO or SMA leave the middle pair empty.
                                    report2 = report2 + "<tr class='datarow'><td>" + lessnum + "</td><td>" + lesstitle + "</td><td style='border-left: 3px solid;'>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td></td><td style='border-right: 3px solid;'></td><td>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td>" + pilotprereq + "</td><td>" + csoprereq + "</td><td>" + lmprereq + "</td><td style='border-left: 3px solid;'>" + media + "</td></tr>";
                                }
                                else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                                {
                                    // Only the LM pair is filled.
                                    report2 = report2 + "<tr class='datarow'><td>" + lessnum + "</td><td>" + lesstitle + "</td><td style='border-left: 3px solid;'></td><td style='border-right: 3px solid;'></td><td></td><td style='border-right: 3px solid;'></td><td>" + duration + "</td><td style='border-right: 3px solid;'>" + supptime + "</td><td>" + pilotprereq + "</td><td>" + csoprereq + "</td><td>" + lmprereq + "</td><td style='border-left: 3px solid;'>" + media + "</td></tr>";
                                }
                                else
                                {
                                    // Any other combination, including rows flagged for no role,
                                    // still prints the lesson, prerequisites and media, with every
                                    // Sortie/Support cell empty.
                                    report2 = report2 + "<tr class='datarow'><td>" + lessnum + "</td><td>" + lesstitle + "</td><td style='border-left: 3px solid;'></td><td style='border-right: 3px solid;'></td><td></td><td style='border-right: 3px solid;'></td><td></td><td style='border-right: 3px solid;'></td><td>" + pilotprereq + "</td><td>" + csoprereq + "</td><td>" + lmprereq + "</td><td style='border-left: 3px solid;'>" + media + "</td></tr>";
                                }
                            }

                            // Closes the media reader for this lesson.
                            soicon3.Dispose();
                        }

                        // Closes the lesson reader before the next Builds_list row.
                        soicon2.Dispose();
                    }

                    // Closes the day's row reader before the totals for this heading are computed.
                    m.Dispose();

                    // Parsed on every heading. This is reached only when the build has rows, but a
                    // NULL day on the highest-id row reads as "" and throws here.
                    int totaldays = Int32.Parse(totalday);

                    // Per-day sums, one per role group. Each is reset at the end of every loop
                    // step.
                    double durr = 0;
                    double supptime1 = 0;
                    double supptime2 = 0;
                    // Every day from 1 to totaldays is re-read on each heading pass, but totals
                    // are written only when i equals uday, so the totals under a heading are for
                    // that heading's own day number.
                    for (int i = 1; i <= totaldays; i++)
                    {
                        // A separate connection for each day number, because mnb is still reading.
                        SqlConnection daycon = new SqlConnection(soicon);
                        daycon.Open();

                        // The day number i is used in the query as an integer.
                        SqlCommand daylist = new SqlCommand("SELECT * from builds_list where buildid=" + buildid + " and day=" + i);
                        daylist.Connection = daycon;
                        SqlDataReader dayreader = daylist.ExecuteReader();

                        while (dayreader.Read())
                        {
                            string dur = dayreader["duration"].ToString();
                            double duration = Convert.ToDouble(dur);
                            string pre = dayreader["prebrief"].ToString();
                            double pretime = Convert.ToDouble(pre);
                            string post = dayreader["postbrief"].ToString();
                            double posttime = Convert.ToDouble(post);
                            double supptime = pretime + posttime;
                            string pilot = dayreader["pilot"].ToString();
                            string cso = dayreader["cso"].ToString();
                            string sma = dayreader["sma"].ToString();
                            string lm = dayreader["lm"].ToString();

                            // A row flagged for several roles adds its full time to each of them.
                            // For example, a pilot-and-LM row with 1.5 duration and 0.5 support
                            // adds 2 to both supptime1 and durr.
                            if (pilot == "True")
                            {
                                supptime1 += duration + supptime;
                            }

                            // CSO and SMA rows share one total, which matches the shared CSO/SMA
                            // cell.
                            if (cso == "True" || sma == "True")
                            {
                                supptime2 += duration + supptime;
                            }

                            if (lm == "True")
                            {
                                durr += duration + supptime;
                            }

                        }

                        daycon.Dispose();

                        // The comparison is between strings, so a stored day is matched only when
                        // its text equals the integer's ToString form. For example, "2" matches
                        // but "02" does not. Headings for day values above totaldays get no totals
                        // row.
                        if (uday == i.ToString())
                        {
                            string white = supptime1.ToString();
                            string white2 = supptime2.ToString();
                            string white3 = durr.ToString();

                            // Zero totals are shown as empty cells instead of "0".
                            if (supptime1 == 0)
                            {
                                white = "";
                            }

                            if (supptime2 == 0)
                            {
                                white2 = "";
                            }

                            if (durr == 0)
                            {
                                white3 = "";
                            }

                            // The totals go in the Sortie cells of the Pilot, CSO and LM pairs,
                            // and the Support cells stay empty, because each total already
                            // includes support time.
                            report2 = report2 + "<tr class='totalsrow'><td>Totals for Day " + uday + "</td><td></td><td class='totalcolstyle'>" + white + "</td><td></td><td class='totalcolstyle'>" + white2 + "</td><td></td><td class='totalcolstyle'>" + white3 + "</td><td style='border-right: 3px solid;'></td><td></td><td></td><td></td><td></td></tr>";
                        }

                        // The reset makes each day number's totals cover only that day's rows.
                        supptime1 = 0;
                        supptime2 = 0;
                        durr = 0;
                    }



                }

                // Closing mnb ends the distinct-day reader after all headings are written.
                mnb.Dispose();
                // Shows totalday exactly as read from the highest-id row. It is "" when the build
                // has no rows.
                report2 = report2 + "<tr class='totalsrow'><td>Total SOI Length = " + totalday + " Days</td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                report2 += "</tbody>";
                report2 += "</table>";




                //ACAD

                string report3 = "";
                // Collects the Acad report: five tables with the same layout, filtered by lesson
                // mediaiku 6, 3, 2, 1 and 7 and headed ADM, LD, LDE, CAI and AGT.
                report3 += "<h3 style='text-align: center'>Acad Report</h3><br/>";

                report3 += "<div id='adobediv'><img src='../images/adobe.png' onclick='exporttopdf();' style='width: 30px; height: 32px; cursor: pointer;' title='Export to PDF' /></div><br/>";

                // Each section stacks three tables: a title bar, an "Event" banner, and the data
                // table whose header is below.
                report3 += "<table class='acadtableheader'><thead><tr><th>Administration (ADM)</th></tr></thead></table>";
                report3 += "<table class='acadtableheader2'><thead><tr><th class='col1'></th><th class='col2'>Event</th><th class='col3'></th></tr></thead></table>";
                report3 += "<table class='acadtable'><thead><tr>";
                // Eight columns: Identifier, Title, MP letter, CTR, AF, Pilot, CSO/SMA and LM.
                // Each data row below writes eight cells.
                report3 += "<th style='min-width: 150px; width: 150px; text-align: left; border-left: 1px solid;'>Identifier</th><th style='min-width: 396px; width: 396px; text-align: left;'>Title</th><th>MP</th><th>CTR</th><th>AF</th><th>Pilot</th><th>CSO/SMA</th><th style='border-right: 1px solid;'>LM</th></tr>";
                report3 += "</thead>";
                report3 += "<tbody>";

                // Per-section counters. The names differ from the columns they fill; see the
                // formatting step after the loop.
                int numberofevents = 0;
                double csomptotal = 0;
                double atdmptotal = 0;
                double af = 0;
                double pilottotal = 0;
                double alltotal = 0;

                // The ADM section reads lessons whose mediaiku is 6.
                SqlConnection soicon27 = new SqlConnection(soicon);
                soicon27.Open();

                // A join written in the WHERE clause. Rows whose lesson is missing drop out, and
                // the selected columns come from both tables.
                SqlCommand soilist27 = new SqlCommand("SELECT * from builds_list b, lesson l where b.buildid=" + buildid + " and b.lessid = l.lessid and l.mediaiku = 6");
                soilist27.Connection = soicon27;
                SqlDataReader soireader27 = soilist27.ExecuteReader();

                while (soireader27.Read())
                {
                    string dayscheck = soireader27["duration"].ToString();
                    // Parsed with the current culture. A NULL duration throws.
                    double duration = Convert.ToDouble(dayscheck);

                    // Fixed one-decimal format with grouping. For example, 2 becomes "2.0" and
                    // 1234.5 becomes "1,234.5" under a culture using those separators.
                    dayscheck = duration.ToString("#,##0.0");

                    string pilot = soireader27["pilot"].ToString();
                    string cso = soireader27["cso"].ToString();
                    string sma = soireader27["sma"].ToString();
                    string lm = soireader27["lm"].ToString();

                    string lessnum = HttpUtility.HtmlEncode(soireader27["lessnumber"].ToString());
                    string lesstitle = HttpUtility.HtmlEncode(soireader27["lesstitle"].ToString());
                    // The MP code, compared as text below. Only "1", "2" and "3" are handled
                    // explicitly.
                    string mptp = soireader27["mp"].ToString();

                    // The MP code decides the columns. 1 is shown as A and counts toward AF, 3 is
                    // shown as C and counts toward CTR, and 2 is shown as B and counts toward
                    // both. Role totals take the duration once, in the second block only for MP 3.
                    if (mptp == "1" || mptp == "2")
                    {
                        // For example, an MP "2" pilot row of 1.5 adds 1.5 to alltotal here and to
                        // atdmptotal in the next block, while pilottotal gains 1.5 only once.
                        alltotal = alltotal + duration;

                        if (pilot == "True")
                        {
                            pilottotal = pilottotal + duration;
                        }

                        if (cso == "True" || sma == "True")
                        {
                            csomptotal = csomptotal + duration;
                        }

                        if (lm == "True")
                        {
                            af = af + duration;
                        }
                    }

                    if (mptp == "2" || mptp == "3")
                    {
                        atdmptotal = atdmptotal + duration;

                        if (mptp == "3" && pilot == "True")
                        {
                            pilottotal = pilottotal + duration;
                        }

                        if (mptp == "3" && (cso == "True" || sma == "True"))
                        {
                            csomptotal = csomptotal + duration;
                        }

                        if (mptp == "3" && lm == "True")
                        {
                            af = af + duration;
                        }
                    }

                    // Row layout: the MP letter, then the duration under CTR for C, under AF for
                    // A, or under both for any other code. The role flags then fill the Pilot,
                    // CSO/SMA and LM cells.
                    if (mptp == "3")
                    {
                        // Flag combinations are tested in the same order as in the Flow report.
                        // Rows with unrecognised flag text fall to the last branch, which leaves
                        // the role cells empty.
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            // No role flag matched, so only the MP letter and the CTR duration are
                            // shown.
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else if (mptp == "1")
                    {
                        // MP "1" rows put the duration under AF and leave CTR empty.
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else
                    {
                        // Every MP value other than "1" or "3" lands here and shows as "B" with
                        // both CTR and AF filled. Only MP "2" adds to the totals, so other codes
                        // display hours that no total includes.
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }

                    // Counts every row in the section, whatever its MP code or flags.
                    numberofevents = numberofevents + 1;
                }

                // Closes the ADM reader with its connection.
                soicon27.Dispose();

                // Despite the names, totalhours6 is the CTR total (MP 2 and 3) and atdhours is the
                // AF total (MP 1 and 2).
                string totalhours6 = atdmptotal.ToString("#,##0.0");
                string pilothours6 = pilottotal.ToString("#,##0.0");
                string csohours6 = csomptotal.ToString("#,##0.0");
                string lmhours6 = af.ToString("#,##0.0");
                string atdhours = alltotal.ToString("#,##0.0");

                report3 = report3 + "<tr><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                // The summary row lists the event count and then CTR, AF, Pilot, CSO/SMA and LM
                // totals in header order. For example, rows "1" pilot 1.0 and "3" pilot 2.0 give
                // CTR 2.0, AF 1.0 and Pilot 3.0.
                report3 = report3 + "<tr><td style='text-align: left;'>" + numberofevents.ToString() + " Events</td><td style='text-align: left;'>Total Hours:</td><td></td><td>" + totalhours6 + "</td><td>" + atdhours + "</td><td>" + pilothours6 + "</td><td>" + csohours6 + "</td><td>" + lmhours6 + "</td></tr>";

                report3 += "</tbody>";
                report3 += "</table>";

                report3 += "<br/><br/><br/>";

                // The LD section repeats the ADM layout and rules for mediaiku 3, with its own
                // counters suffixed 2.
                report3 += "<table class='acadtableheader'><thead><tr><th>Lecture Discussion (LD)</th></tr></thead></table>";
                report3 += "<table class='acadtableheader2'><thead><tr><th class='col1'></th><th class='col2'>Event</th><th class='col3'></th></tr></thead></table>";
                report3 += "<table class='acadtable'><thead><tr>";
                report3 += "<th style='min-width: 150px; width: 150px; text-align: left; border-left: 1px solid;'>Identifier</th><th style='min-width: 396px; width: 396px; text-align: left;'>Title</th><th>MP</th><th>CTR</th><th>AF</th><th>Pilot</th><th>CSO/SMA</th><th style='border-right: 1px solid;'>LM</th></tr>";
                report3 += "</thead>";
                report3 += "<tbody>";

                int numberofevents2 = 0;
                double csomptotal2 = 0;
                double atdmptotal2 = 0;
                double af2 = 0;
                double pilottotal2 = 0;
                double alltotal2 = 0;

                SqlConnection soicon28 = new SqlConnection(soicon);
                soicon28.Open();

                // Selects this build's lessons with mediaiku 3.
                SqlCommand soilist28 = new SqlCommand("SELECT * from builds_list b, lesson l where b.buildid=" + buildid + " and b.lessid = l.lessid and l.mediaiku = 3");
                soilist28.Connection = soicon28;
                SqlDataReader soireader28 = soilist28.ExecuteReader();

                while (soireader28.Read())
                {
                    string dayscheck = soireader28["duration"].ToString();
                    double duration = Convert.ToDouble(dayscheck);

                    dayscheck = duration.ToString("#,##0.0");

                    string pilot = soireader28["pilot"].ToString();
                    string cso = soireader28["cso"].ToString();
                    string sma = soireader28["sma"].ToString();
                    string lm = soireader28["lm"].ToString();

                    string lessnum = HttpUtility.HtmlEncode(soireader28["lessnumber"].ToString());
                    string lesstitle = HttpUtility.HtmlEncode(soireader28["lesstitle"].ToString());
                    string mptp = soireader28["mp"].ToString();

                    // Same AF rule as ADM: MP 1 and 2 rows add to alltotal2 and to each flagged
                    // role.
                    if (mptp == "1" || mptp == "2")
                    {
                        alltotal2 = alltotal2 + duration;

                        if (pilot == "True")
                        {
                            pilottotal2 = pilottotal2 + duration;
                        }

                        if (cso == "True" || sma == "True")
                        {
                            csomptotal2 = csomptotal2 + duration;
                        }

                        if (lm == "True")
                        {
                            af2 = af2 + duration;
                        }
                    }

                    // Same CTR rule: MP 2 and 3 rows add to atdmptotal2, and only MP 3 adds to the
                    // roles here.
                    if (mptp == "2" || mptp == "3")
                    {
                        atdmptotal2 = atdmptotal2 + duration;

                        if (mptp == "3" && pilot == "True")
                        {
                            pilottotal2 = pilottotal2 + duration;
                        }

                        if (mptp == "3" && (cso == "True" || sma == "True"))
                        {
                            csomptotal2 = csomptotal2 + duration;
                        }

                        if (mptp == "3" && lm == "True")
                        {
                            af2 = af2 + duration;
                        }
                    }

                    if (mptp == "3")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else if (mptp == "1")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }

                    // Counts every LD row, including rows that add to no total.
                    numberofevents2 = numberofevents2 + 1;
                }

                soicon28.Dispose();

                // totalhours7 is the LD CTR total and atdhours2 is the LD AF total.
                string totalhours7 = atdmptotal2.ToString("#,##0.0");
                string pilothours7 = pilottotal2.ToString("#,##0.0");
                string csohours7 = csomptotal2.ToString("#,##0.0");
                string lmhours7 = af2.ToString("#,##0.0");
                string atdhours2 = alltotal2.ToString("#,##0.0");

                report3 = report3 + "<tr><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                report3 = report3 + "<tr><td style='text-align: left;'>" + numberofevents2.ToString() + " Events</td><td style='text-align: left;'>Total Hours:</td><td></td><td>" + totalhours7 + "</td><td>" + atdhours2 + "</td><td>" + pilothours7 + "</td><td>" + csohours7 + "</td><td>" + lmhours7 + "</td></tr>";

                report3 += "</tbody>";
                report3 += "</table>";

                report3 += "<br/><br/><br/>";

                // The LDE section covers mediaiku 2, with counters suffixed 3.
                report3 += "<table class='acadtableheader'><thead><tr><th>Lecture Discussion with Electronic Media (LDE)</th></tr></thead></table>";
                report3 += "<table class='acadtableheader2'><thead><tr><th class='col1'></th><th class='col2'>Event</th><th class='col3'></th></tr></thead></table>";
                report3 += "<table class='acadtable'><thead><tr>";
                report3 += "<th style='min-width: 150px; width: 150px; text-align: left; border-left: 1px solid;'>Identifier</th><th style='min-width: 396px; width: 396px; text-align: left;'>Title</th><th>MP</th><th>CTR</th><th>AF</th><th>Pilot</th><th>CSO/SMA</th><th style='border-right: 1px solid;'>LM</th></tr>";
                report3 += "</thead>";
                report3 += "<tbody>";

                int numberofevents3 = 0;
                double csomptotal3 = 0;
                double atdmptotal3 = 0;
                double af3 = 0;
                double pilottotal3 = 0;
                double alltotal3 = 0;

                SqlConnection soicon29 = new SqlConnection(soicon);
                soicon29.Open();

                // Selects this build's lessons with mediaiku 2.
                SqlCommand soilist29 = new SqlCommand("SELECT * from builds_list b, lesson l where b.buildid=" + buildid + " and b.lessid = l.lessid and l.mediaiku = 2");
                soilist29.Connection = soicon29;
                SqlDataReader soireader29 = soilist29.ExecuteReader();

                while (soireader29.Read())
                {
                    string dayscheck = soireader29["duration"].ToString();
                    double duration = Convert.ToDouble(dayscheck);

                    dayscheck = duration.ToString("#,##0.0");

                    string pilot = soireader29["pilot"].ToString();
                    string cso = soireader29["cso"].ToString();
                    string sma = soireader29["sma"].ToString();
                    string lm = soireader29["lm"].ToString();

                    string lessnum = HttpUtility.HtmlEncode(soireader29["lessnumber"].ToString());
                    string lesstitle = HttpUtility.HtmlEncode(soireader29["lesstitle"].ToString());
                    string mptp = soireader29["mp"].ToString();

                    // MP 1 and 2 rows feed the AF-side sums.
                    if (mptp == "1" || mptp == "2")
                    {
                        alltotal3 = alltotal3 + duration;

                        if (pilot == "True")
                        {
                            pilottotal3 = pilottotal3 + duration;
                        }

                        if (cso == "True" || sma == "True")
                        {
                            csomptotal3 = csomptotal3 + duration;
                        }

                        if (lm == "True")
                        {
                            af3 = af3 + duration;
                        }
                    }

                    // MP 2 and 3 rows feed the CTR-side sum. Roles are added here only for MP 3,
                    // so MP 2 counts once.
                    if (mptp == "2" || mptp == "3")
                    {
                        atdmptotal3 = atdmptotal3 + duration;

                        if (mptp == "3" && pilot == "True")
                        {
                            pilottotal3 = pilottotal3 + duration;
                        }

                        if (mptp == "3" && (cso == "True" || sma == "True"))
                        {
                            csomptotal3 = csomptotal3 + duration;
                        }

                        if (mptp == "3" && lm == "True")
                        {
                            af3 = af3 + duration;
                        }
                    }

                    if (mptp == "3")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else if (mptp == "1")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }

                    // Counts every LDE row.
                    numberofevents3 = numberofevents3 + 1;
                }

                soicon29.Dispose();

                // totalhours8 is the CTR total and atdhours3 is the AF total.
                string totalhours8 = atdmptotal3.ToString("#,##0.0");
                string pilothours8 = pilottotal3.ToString("#,##0.0");
                string csohours8 = csomptotal3.ToString("#,##0.0");
                string lmhours8 = af3.ToString("#,##0.0");
                string atdhours3 = alltotal3.ToString("#,##0.0");

                report3 = report3 + "<tr><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                report3 = report3 + "<tr><td style='text-align: left;'>" + numberofevents3.ToString() + " Events</td><td style='text-align: left;'>Total Hours:</td><td></td><td>" + totalhours8 + "</td><td>" + atdhours3 + "</td><td>" + pilothours8 + "</td><td>" + csohours8 + "</td><td>" + lmhours8 + "</td></tr>";

                report3 += "</tbody>";
                report3 += "</table>";

                report3 += "<br/><br/><br/>";

                // The CAI section covers mediaiku 1, with counters suffixed 4.
                report3 += "<table class='acadtableheader'><thead><tr><th>Computer Aided Instruction (CAI)</th></tr></thead></table>";
                report3 += "<table class='acadtableheader2'><thead><tr><th class='col1'></th><th class='col2'>Event</th><th class='col3'></th></tr></thead></table>";
                report3 += "<table class='acadtable'><thead><tr>";
                report3 += "<th style='min-width: 150px; width: 150px; text-align: left; border-left: 1px solid;'>Identifier</th><th style='min-width: 396px; width: 396px; text-align: left;'>Title</th><th>MP</th><th>CTR</th><th>AF</th><th>Pilot</th><th>CSO/SMA</th><th style='border-right: 1px solid;'>LM</th></tr>";
                report3 += "</thead>";
                report3 += "<tbody>";

                int numberofevents4 = 0;
                double csomptotal4 = 0;
                double atdmptotal4 = 0;
                double af4 = 0;
                double pilottotal4 = 0;
                double alltotal4 = 0;

                SqlConnection soicon30 = new SqlConnection(soicon);
                soicon30.Open();

                // Selects this build's lessons with mediaiku 1.
                SqlCommand soilist30 = new SqlCommand("SELECT * from builds_list b, lesson l where b.buildid=" + buildid + " and b.lessid = l.lessid and l.mediaiku = 1");
                soilist30.Connection = soicon30;
                SqlDataReader soireader30 = soilist30.ExecuteReader();

                while (soireader30.Read())
                {
                    // Unlike the other sections, the displayed text is the column's own string,
                    // not reformatted. A stored "1.5" shows as "1.5", and the culture's default
                    // form may differ from "#,##0.0".
                    string dayscheck = soireader30["duration"].ToString();
                    double duration = Convert.ToDouble(dayscheck);

                    string reviewz = soireader30["review"].ToString();

                    // Review rows show "R" in every filled cell, but their duration is still added
                    // to the totals below.
                    if (reviewz == "1")
                    {
                        dayscheck = "R";
                    }

                    string pilot = soireader30["pilot"].ToString();
                    string cso = soireader30["cso"].ToString();
                    string sma = soireader30["sma"].ToString();
                    string lm = soireader30["lm"].ToString();

                    string lessnum = HttpUtility.HtmlEncode(soireader30["lessnumber"].ToString());
                    string lesstitle = HttpUtility.HtmlEncode(soireader30["lesstitle"].ToString());
                    string mptp = soireader30["mp"].ToString();

                    // AF-side sums include review rows at their full duration.
                    if (mptp == "1" || mptp == "2")
                    {
                        alltotal4 = alltotal4 + duration;

                        if (pilot == "True")
                        {
                            pilottotal4 = pilottotal4 + duration;
                        }

                        if (cso == "True" || sma == "True")
                        {
                            csomptotal4 = csomptotal4 + duration;
                        }

                        if (lm == "True")
                        {
                            af4 = af4 + duration;
                        }
                    }

                    // CTR-side sum. It also counts review rows.
                    if (mptp == "2" || mptp == "3")
                    {
                        atdmptotal4 = atdmptotal4 + duration;

                        if (mptp == "3" && pilot == "True")
                        {
                            pilottotal4 = pilottotal4 + duration;
                        }

                        if (mptp == "3" && (cso == "True" || sma == "True"))
                        {
                            csomptotal4 = csomptotal4 + duration;
                        }

                        if (mptp == "3" && lm == "True")
                        {
                            af4 = af4 + duration;
                        }
                    }

                    if (mptp == "3")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else if (mptp == "1")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }

                    // Counts every CAI row, review rows included.
                    numberofevents4 = numberofevents4 + 1;
                }

                soicon30.Dispose();

                // totalhours9 is the CTR total and atdhours4 is the AF total.
                string totalhours9 = atdmptotal4.ToString("#,##0.0");
                string pilothours9 = pilottotal4.ToString("#,##0.0");
                string csohours9 = csomptotal4.ToString("#,##0.0");
                string lmhours9 = af4.ToString("#,##0.0");
                string atdhours4 = alltotal4.ToString("#,##0.0");

                report3 = report3 + "<tr><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                report3 = report3 + "<tr><td style='text-align: left;'>" + numberofevents4.ToString() + " Events</td><td style='text-align: left;'>Total Hours:</td><td></td><td>" + totalhours9 + "</td><td>" + atdhours4 + "</td><td>" + pilothours9 + "</td><td>" + csohours9 + "</td><td>" + lmhours9 + "</td></tr>";

                report3 += "</tbody>";
                report3 += "</table>";

                report3 += "<br/><br/><br/>";

                // The AGT section covers mediaiku 7, with counters suffixed 5.
                report3 += "<table class='acadtableheader'><thead><tr><th>Academic Ground Training (AGT)</th></tr></thead></table>";
                report3 += "<table class='acadtableheader2'><thead><tr><th class='col1'></th><th class='col2'>Event</th><th class='col3'></th></tr></thead></table>";
                report3 += "<table class='acadtable'><thead><tr>";
                report3 += "<th style='min-width: 150px; width: 150px; text-align: left; border-left: 1px solid;'>Identifier</th><th style='min-width: 396px; width: 396px; text-align: left;'>Title</th><th>MP</th><th>CTR</th><th>AF</th><th>Pilot</th><th>CSO/SMA</th><th style='border-right: 1px solid;'>LM</th></tr>";
                report3 += "</thead>";
                report3 += "<tbody>";

                int numberofevents5 = 0;
                double csomptotal5 = 0;
                double atdmptotal5 = 0;
                double af5 = 0;
                double pilottotal5 = 0;
                double alltotal5 = 0;

                SqlConnection soicon31 = new SqlConnection(soicon);
                soicon31.Open();

                // Selects this build's lessons with mediaiku 7.
                SqlCommand soilist31 = new SqlCommand("SELECT * from builds_list b, lesson l where b.buildid=" + buildid + " and b.lessid = l.lessid and l.mediaiku = 7");
                soilist31.Connection = soicon31;
                SqlDataReader soireader31 = soilist31.ExecuteReader();

                while (soireader31.Read())
                {
                    string dayscheck = soireader31["duration"].ToString();
                    double duration = Convert.ToDouble(dayscheck);

                    dayscheck = duration.ToString("#,##0.0");

                    string pilot = soireader31["pilot"].ToString();
                    string cso = soireader31["cso"].ToString();
                    string sma = soireader31["sma"].ToString();
                    string lm = soireader31["lm"].ToString();

                    string lessnum = HttpUtility.HtmlEncode(soireader31["lessnumber"].ToString());
                    string lesstitle = HttpUtility.HtmlEncode(soireader31["lesstitle"].ToString());
                    string mptp = soireader31["mp"].ToString();

                    // AF-side sums for MP 1 and 2.
                    if (mptp == "1" || mptp == "2")
                    {
                        alltotal5 = alltotal5 + duration;

                        if (pilot == "True")
                        {
                            pilottotal5 = pilottotal5 + duration;
                        }

                        if (cso == "True" || sma == "True")
                        {
                            csomptotal5 = csomptotal5 + duration;
                        }

                        if (lm == "True")
                        {
                            af5 = af5 + duration;
                        }
                    }

                    // CTR-side sum for MP 2 and 3. Roles are added only for MP 3.
                    if (mptp == "2" || mptp == "3")
                    {
                        atdmptotal5 = atdmptotal5 + duration;

                        if (mptp == "3" && pilot == "True")
                        {
                            pilottotal5 = pilottotal5 + duration;
                        }

                        if (mptp == "3" && (cso == "True" || sma == "True"))
                        {
                            csomptotal5 = csomptotal5 + duration;
                        }

                        if (mptp == "3" && lm == "True")
                        {
                            af5 = af5 + duration;
                        }
                    }

                    if (mptp == "3")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else if (mptp == "1")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + " </td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td>" + dayscheck + "</td></tr>";
                        }
                        else
                        {
                            report3 = report3 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + dayscheck + "</td><td></td><td></td><td></td></tr>";
                        }
                    }

                    // Counts every AGT row.
                    numberofevents5 = numberofevents5 + 1;
                }

                soicon31.Dispose();

                // totalhours10 is the CTR total and atdhours5 is the AF total.
                string totalhours10 = atdmptotal5.ToString("#,##0.0");
                string pilothours10 = pilottotal5.ToString("#,##0.0");
                string csohours10 = csomptotal5.ToString("#,##0.0");
                string lmhours10 = af5.ToString("#,##0.0");
                string atdhours5 = alltotal5.ToString("#,##0.0");

                report3 = report3 + "<tr><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                // The last Acad summary row. report3 ends with spacing breaks rather than a
                // closing wrapper.
                report3 = report3 + "<tr><td style='text-align: left;'>" + numberofevents5.ToString() + " Events</td><td style='text-align: left;'>Total Hours:</td><td></td><td>" + totalhours10 + "</td><td>" + atdhours5 + "</td><td>" + pilothours10 + "</td><td>" + csohours10 + "</td><td>" + lmhours10 + "</td></tr>";

                report3 += "</tbody>";
                report3 += "</table>";

                report3 += "<br/><br/><br/>";

                string report4 = "";
                // Collects the ATD report: one table in which each row shows a Sortie and Supt
                // pair for CTR, AF, Pilot, CSO/SMA and LM.
                report4 += "<h3 style='text-align: center'>ATD Report</h3><br/>";

                report4 += "<div id='adobediv'><img src='../images/adobe.png' onclick='exporttopdf();' style='width: 30px; height: 32px; cursor: pointer;' title='Export to PDF' /></div><br/>";

                // The accumulator names do not follow the columns they fill. The mapping is set
                // where they are formatted after the loop.
                int numberofevents6 = 0;
                double dur1 = 0;
                double pretime1 = 0;
                double posttime1 = 0;
                double durr2 = 0;
                double pretime2 = 0;
                double posttime2 = 0;
                double durr3 = 0;
                double pretime3 = 0;
                double posttime3 = 0;
                double dur2 = 0;

                report4 += "<table class='ATDtableheader'><thead><tr><th>Aircrew Training Devices (ATDs)</th></tr></thead></table>";
                report4 += "<table class='ATDtableheader2'><thead><tr><th class='col4'></th><th class='col5'>Event</th><th class='col6'></th></tr></thead></table>";
                // The third header table labels the five groups. Each group spans one Sortie and
                // Supt pair in the data table below.
                report4 += "<table class='ATDtableheader3'><thead><tr><th class='col7'></th><th class='col8'>CTR</th><th class='col9'>AF</th><th class='col10'>Pilot</th><th class='col11'>CSO/SMA</th><th class='col12'>LM</th></tr></thead></table>";
                report4 += "<table class='ATDtable'><thead><tr>";
                // Thirteen columns: Identifier, Title, MP, then five Sortie/Supt pairs. Each data
                // row writes thirteen cells.
                report4 += "<th style='min-width: 150px; width: 150px; text-align: left; border-left: 1px solid;'>Identifier</th><th style='min-width: 396px; width: 396px; text-align: left;'>Title</th><th>MP</th><th>Sortie</th><th>Supt</th><th>Sortie</th><th>Supt</th><th>Sortie</th><th>Supt</th><th>Sortie</th><th>Supt</th><th>Sortie</th><th style='border-right: 1px solid;'>Supt</th></tr>";
                report4 += "</thead>";
                report4 += "<tbody>";

                SqlConnection soicon32 = new SqlConnection(soicon);
                soicon32.Open();

                // Only lessons whose subtype has subtypecategory 0 appear. Lessons with no
                // subtype, or with a subtype of another category, drop out of this join.
                SqlCommand soilist32 = new SqlCommand("SELECT * from Builds_list b, lesson l, subtypes s where b.buildid=" + buildid + " and b.lessid=l.lessid and l.subtype=s.id and s.subtypecategory=0");
                soilist32.Connection = soicon32;
                SqlDataReader soireader32 = soilist32.ExecuteReader();

                while (soireader32.Read())
                {
                    string lessnum = HttpUtility.HtmlEncode(soireader32["lessnumber"].ToString());
                    string lesstitle = HttpUtility.HtmlEncode(soireader32["lesstitle"].ToString());
                    string mp = soireader32["MP"].ToString();

                    string dayscheck = soireader32["duration"].ToString();
                    double duration = Convert.ToDouble(dayscheck);
                    // Sortie hours are formatted to one decimal, such as "1.5".
                    dayscheck = duration.ToString("#,##0.0");

                    string pre = soireader32["prebrief"].ToString();
                    double pretime = Convert.ToDouble(pre);
                    string post = soireader32["postbrief"].ToString();
                    double posttime = Convert.ToDouble(post);
                    // Supt is prebrief plus postbrief. For example, 0.5 and 0.25 give 0.75, which
                    // formats as "0.8" under the one-decimal pattern.
                    double tottime = pretime + posttime;
                    string totaltime = tottime.ToString("#,##0.0");

                    string mediaikuz = soireader32["mediaiku"].ToString();
                    string review = soireader32["review"].ToString();

                    // Media id 1 with review "1" shows "R" in every Sortie cell, while totals
                    // still add the duration.
                    if (mediaikuz == "1" && review == "1")
                    {
                        dayscheck = "R";
                    }

                    string pilot = soireader32["pilot"].ToString();
                    string cso = soireader32["cso"].ToString();
                    string sma = soireader32["sma"].ToString();
                    string lm = soireader32["lm"].ToString();

                    // The AF group: dur2 sums sortie hours and durr3 sums support for MP 1 and 2.
                    // The role sums below take both hours and support.
                    if (mp == "1" || mp == "2")
                    {
                        dur2 = dur2 + duration;

                        durr3 = durr3 + tottime;

                        // The Pilot sums are dur1 (sortie) and posttime1 (support).
                        if (pilot == "True")
                        {
                            dur1 = dur1 + duration;

                            posttime1 = posttime1 + tottime;
                        }

                        // The CSO/SMA sums are pretime1 (sortie) and posttime2 (support).
                        if (cso == "True" || sma == "True")
                        {
                            pretime1 = pretime1 + duration;

                            posttime2 = posttime2 + tottime;

                        }

                        // The LM sums are durr2 (sortie) and posttime3 (support).
                        if (lm == "True")
                        {
                            durr2 = durr2 + duration;

                            posttime3 = posttime3 + tottime;
                        }
                    }

                    // As in the academic tables, MP 2 enters both blocks, and each role total
                    // counts it once, from the first.
                    if (mp == "2" || mp == "3")
                    {
                        // The CTR sortie total is pretime2, and pretime3 below is the CTR support
                        // total.
                        pretime2 = pretime2 + duration;

                        pretime3 = pretime3 + tottime;

                        if (mp == "3" && pilot == "True")
                        {
                            dur1 = dur1 + duration;

                            posttime1 = posttime1 + tottime;
                        }

                        if (mp == "3" && (cso == "True" || sma == "True"))
                        {
                            pretime1 = pretime1 + duration;

                            posttime2 = posttime2 + tottime;
                        }

                        if (mp == "3" && lm == "True")
                        {
                            durr2 = durr2 + duration;

                            posttime3 = posttime3 + tottime;
                        }
                    }

                    // The row layout mirrors the Acad report, except that every filled cell
                    // becomes a Sortie/Supt pair. C fills CTR, A fills AF, and every other code
                    // fills both.
                    if (mp == "3")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else
                        {
                            // No role flag matched, so only the CTR pair is shown.
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else if (mp == "1")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else
                        {
                            // MP "1" with no matching role fills only the AF pair.
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else
                    {
                        // Any MP other than "1" or "3" shows as "B" with both CTR and AF pairs.
                        // Only MP "2" reaches the totals.
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else
                        {
                            report4 = report4 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }

                    // Counts every row returned for the ATD table.
                    numberofevents6 = numberofevents6 + 1;
                }

                // Maps the accumulators to the columns: stots is LM sortie, white1 Pilot sortie,
                // white12 CSO/SMA sortie, white23 Pilot support, white34 CSO/SMA support, white45
                // CTR sortie, white56 LM support, white7 AF sortie, white8 CTR support and white9
                // AF support.
                string stots = durr2.ToString("#,##0.0");
                string white1 = dur1.ToString("#,##0.0");
                string white12 = pretime1.ToString("#,##0.0");
                string white23 = posttime1.ToString("#,##0.0");
                string white34 = posttime2.ToString("#,##0.0");
                string white45 = pretime2.ToString("#,##0.0");
                string white56 = posttime3.ToString("#,##0.0");
                string white7 = dur2.ToString("#,##0.0");
                string white8 = pretime3.ToString("#,##0.0");
                string white9 = durr3.ToString("#,##0.0");

                report4 += "<tr><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                // Writes the totals in header order: CTR, AF, Pilot, CSO/SMA, LM, each as a sortie
                // and support pair.
                report4 = report4 + "<tr><td style='text-align: left;'>" + numberofevents6.ToString() + " Events</td><td style='text-align: left;'>Total Hours:</td><td></td><td>" + white45 + "</td><td>" + white8 + "</td><td>" + white7 + "</td><td>" + white9 + "</td><td>" + white1 + "</td><td>" + white23 + "</td><td>" + white12 + "</td><td>" + white34 + "</td><td>" + stots + "</td><td>" + white56 + "</td></tr>";

                // The connection is closed only after the totals row, because the reader loop had
                // already finished.
                soicon32.Dispose();

                report4 += "</tbody>";
                report4 += "</table>";

                string report5 = "";
                // Collects the Fly report, which has the same thirteen-column layout and the same
                // MP and role rules as the ATD report.
                report5 += "<h3 style='text-align: center'>Fly Report</h3><br/>";

                report5 += "<div id='adobediv'><img src='../images/adobe.png' onclick='exporttopdf();' style='width: 30px; height: 32px; cursor: pointer;' title='Export to PDF' /></div><br/>";

                // As in the ATD report, the names do not follow the columns. They are mapped where
                // the totals are formatted.
                int numberofevents7 = 0;
                double flyttos = 0;
                double flyttos2 = 0;
                double flytpres = 0;
                double flytposts = 0;
                double flytposts2 = 0;
                double flytposts3 = 0;
                double flytposts4 = 0;
                double flytposts5 = 0;
                double flytto = 0;
                double flytto2 = 0;

                report5 += "<table class='ATDtableheader'><thead><tr><th>Flying Training</th></tr></thead></table>";
                report5 += "<table class='ATDtableheader2'><thead><tr><th class='col14'></th><th class='col15'>Event</th><th class='col16'></th></tr></thead></table>";
                report5 += "<table class='ATDtableheader3'><thead><tr><th class='col17'></th><th class='col18'>CTR</th><th class='col19'>AF</th><th class='col20'>Pilot</th><th class='col21'>CSO/SMA</th><th class='col22'>LM</th></tr></thead></table>";
                report5 += "<table class='ATDtable'><thead><tr>";
                report5 += "<th style='min-width: 150px; width: 150px; text-align: left; border-left: 1px solid;'>Identifier</th><th style='min-width: 396px; width: 396px; text-align: left;'>Title</th><th>MP</th><th>Sortie</th><th>Supt</th><th>Sortie</th><th>Supt</th><th>Sortie</th><th>Supt</th><th>Sortie</th><th>Supt</th><th>Sortie</th><th style='border-right: 1px solid;'>Supt</th></tr>";
                report5 += "</thead>";
                report5 += "<tbody>";

                SqlConnection soicon33 = new SqlConnection(soicon);
                soicon33.Open();

                // Selects lessons with mediaiku 10 or 11, the two ids the Summary report labels
                // FLGT and ACF.
                SqlCommand soilist33 = new SqlCommand("SELECT * from builds_list b, lesson l where b.buildid=" + buildid + " and b.lessid = l.lessid and (l.mediaiku = 10 or l.mediaiku = 11)");
                soilist33.Connection = soicon33;
                SqlDataReader soireader33 = soilist33.ExecuteReader();

                while (soireader33.Read())
                {
                    string lessnum = HttpUtility.HtmlEncode(soireader33["lessnumber"].ToString());
                    string lesstitle = HttpUtility.HtmlEncode(soireader33["lesstitle"].ToString());
                    string mp = soireader33["MP"].ToString();
                    string dayscheck = soireader33["duration"].ToString();
                    double duration = Convert.ToDouble(dayscheck);

                    dayscheck = duration.ToString("#,##0.0");

                    string pre = soireader33["prebrief"].ToString();
                    double pretime = Convert.ToDouble(pre);
                    string post = soireader33["postbrief"].ToString();
                    double posttime = Convert.ToDouble(post);
                    double tottime = pretime + posttime;
                    string totaltime = tottime.ToString("#,##0.0");

                    string mediaikuz = soireader33["mediaiku"].ToString();
                    string review = soireader33["review"].ToString();

                    // Checks for media id 1 with review "1" to show "R", the same check as in the
                    // ATD report.
                    if (mediaikuz == "1" && review == "1")
                    {
                        dayscheck = "R";
                    }

                    string pilot = soireader33["pilot"].ToString();
                    string cso = soireader33["cso"].ToString();
                    string sma = soireader33["sma"].ToString();
                    string lm = soireader33["lm"].ToString();

                    // The AF group: flytto sums sortie hours and flytto2 sums support for MP 1 and
                    // 2.
                    if (mp == "1" || mp == "2")
                    {
                        flytto = flytto + duration;

                        flytto2 = flytto2 + tottime;
                        // The Pilot sums are flyttos (sortie) and flytpres (support).
                        if (pilot == "True")
                        {
                            flyttos = flyttos + duration;

                            flytpres = flytpres + tottime;
                        }

                        // The CSO/SMA sums are flyttos2 (sortie) and flytposts (support).
                        if (cso == "True" || sma == "True")
                        {
                            flyttos2 = flyttos2 + duration;

                            flytposts = flytposts + tottime;

                        }

                        // The LM sums are flytposts2 (sortie) and flytposts3 (support).
                        if (lm == "True")
                        {
                            flytposts2 = flytposts2 + duration;

                            flytposts3 = flytposts3 + tottime;
                        }
                    }

                    // The CTR group: flytposts4 sums sortie hours and flytposts5 sums support for
                    // MP 2 and 3. Roles are added only for MP 3, so MP 2 counts once.
                    if (mp == "2" || mp == "3")
                    {
                        flytposts4 = flytposts4 + duration;

                        flytposts5 = flytposts5 + tottime;

                        if (mp == "3" && pilot == "True")
                        {
                            flyttos = flyttos + duration;

                            flytpres = flytpres + tottime;
                        }

                        if (mp == "3" && (cso == "True" || sma == "True"))
                        {
                            flyttos2 = flyttos2 + duration;

                            flytposts = flytposts + tottime;
                        }

                        if (mp == "3" && lm == "True")
                        {
                            flytposts2 = flytposts2 + duration;

                            flytposts3 = flytposts3 + tottime;
                        }
                    }

                    // Same cell layout as the ATD rows: C fills the CTR pair, A fills the AF pair,
                    // and any other code fills both.
                    if (mp == "3")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>C</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else if (mp == "1")
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>A</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    else
                    {
                        if (pilot == "True" && sma == "False" && cso == "False" && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && (sma == "True" || cso == "True") && lm == "False")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td></tr>";
                        }
                        else if (pilot == "True" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else if (pilot == "False" && sma == "False" && cso == "False" && lm == "True")
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td>" + dayscheck + "</td><td>" + totaltime + "</td></tr>";
                        }
                        else
                        {
                            report5 = report5 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>B</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td>" + dayscheck + "</td><td>" + totaltime + "</td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                        }
                    }
                    // Counts every flying row.
                    numberofevents7 = numberofevents7 + 1;

                }

                // Maps the totals to the columns: totals/totals4 are CTR, totals7/totals8 are AF,
                // total/totals9 are Pilot, totals2/totals5 are CSO/SMA, and totals3/totals6 are
                // LM, each as sortie and then support.
                string totals = flytposts4.ToString("#,##0.0");
                string total = flyttos.ToString("#,##0.0");
                string totals2 = flyttos2.ToString("#,##0.0");
                string totals3 = flytposts2.ToString("#,##0.0");
                string totals4 = flytposts5.ToString("#,##0.0");
                string totals5 = flytposts.ToString("#,##0.0");
                string totals6 = flytposts3.ToString("#,##0.0");
                string totals7 = flytto.ToString("#,##0.0");
                string totals8 = flytto2.ToString("#,##0.0");
                string totals9 = flytpres.ToString("#,##0.0");

                report5 += "<tr><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                // The totals row uses the same order as the header: CTR, AF, Pilot, CSO/SMA, LM.
                report5 = report5 + "<tr><td style='text-align: left;'>" + numberofevents7.ToString() + " Events</td><td style='text-align: left;'>Total Hours:</td><td></td><td>" + totals + "</td><td>" + totals4 + "</td><td>" + totals7 + "</td><td>" + totals8 + "</td><td>" + total + "</td><td>" + totals9 + "</td><td>" + totals2 + "</td><td>" + totals5 + "</td><td>" + totals3 + "</td><td>" + totals6 + "</td></tr>";

                soicon33.Dispose();

                report5 += "</tbody>";
                report5 += "</table>";

                // Collects the Spt report, which lists every row of the build with its hours,
                // pre-mission and post-mission support split into CTR and AF, and its media.
                string report6 = "";

                int numberofevents8 = 0;
                // premp sums row durations for the total column. premp2 and postmp2 are the CTR
                // pre and post sums, and premp3 and postmp3 are the AF pre and post sums.
                double premp = 0;
                double premp2 = 0;
                double postmp2 = 0;
                double premp3 = 0;
                double postmp3 = 0;

                report6 += "<h3 style='text-align: center'>Spt Report</h3><br/>";

                report6 += "<div id='adobediv'><img src='../images/adobe.png' onclick='exporttopdf();' style='width: 30px; height: 32px; cursor: pointer;' title='Export to PDF' /></div><br/>";

                report6 += "<table class='spttableheader'><thead><tr><th>Support Hour Breakdown</th></tr></thead></table>";
                report6 += "<table class='spttableheader2'><thead><tr><th class='col23'></th><th class='col24'>CTR</th><th class='col25'>AF</th><th class='col26'></th></tr></thead></table>";
                report6 += "<table class='spttable'><thead><tr>";
                // Nine columns: Identifier, Title, MP, a total hours column, CTR Pre-Msn and
                // Post-Msn, AF Pre-Msn and Post-Msn, and Media.
                report6 += "<th style='min-width: 150px; width: 150px; text-align: left; border-left: 1px solid;'>Identifier</th><th style='min-width: 396px; width: 396px; text-align: left;'>Title</th><th>MP</th><th>Total<br/>Supt<br/>Hours</th><th>Pre-Msn</th><th>Post-Msn</th><th>Pre-Msn</th><th>Post-Msn</th><th style='width: 136.5px; min-width: 136.5px; border-right: 1px solid;'>Media</th></tr>";
                report6 += "</thead>";
                report6 += "<tbody>";

                SqlConnection soicon34 = new SqlConnection(soicon);
                soicon34.Open();

                // Joins the mp and mediaiku tables, so MP here is the text stored in the mp table
                // rather than the lesson's numeric code. Rows without a matching mp or mediaiku
                // record drop out, and ORDER BY b.id keeps insertion order.
                SqlCommand soilist34 = new SqlCommand("SELECT l.subtype, l.lessnumber, l.lesstitle, b.duration, b.prebrief, b.postbrief, b.review, m.mp, a.media, l.mediaiku from Builds_list b, lesson l, mp m, mediaiku a where b.buildid=" + buildid + " and b.lessid=l.lessid and m.id=l.mp and l.mediaiku=a.id order by b.id");
                soilist34.Connection = soicon34;
                SqlDataReader soireader34 = soilist34.ExecuteReader();

                while (soireader34.Read())
                {


                    string lessnum = HttpUtility.HtmlEncode(soireader34["lessnumber"].ToString());
                    string lesstitle = HttpUtility.HtmlEncode(soireader34["lesstitle"].ToString());
                    string media = HttpUtility.HtmlEncode(soireader34["media"].ToString());
                    // Encoding leaves plain letters such as "C" and "A" unchanged, so the
                    // comparisons below still match them.
                    string mp = HttpUtility.HtmlEncode(soireader34["MP"].ToString());
                    string dur12 = soireader34["duration"].ToString();
                    // Parsed with the current culture. A NULL duration throws.
                    double duration = Convert.ToDouble(dur12);

                    // The Total Supt Hours cell shows this formatted duration, not the sum of pre
                    // and post.
                    dur12 = duration.ToString("#,##0.0");

                    string pre1 = soireader34["prebrief"].ToString();
                    double prehours = Convert.ToDouble(pre1);
                    string post1 = soireader34["postbrief"].ToString();
                    double posthours = Convert.ToDouble(post1);

                    // Formatted with one decimal so that zero values can be recognised as "0.0"
                    // and blanked below.
                    pre1 = prehours.ToString("#,##0.0");
                    post1 = posthours.ToString("#,##0.0");

                    string mediaikuz = soireader34["mediaiku"].ToString();
                    string review = soireader34["review"].ToString();

                    // Review rows on media id 1 show "R" instead of the duration, while premp
                    // still adds the duration.
                    if (mediaikuz == "1" && review == "1")
                    {
                        dur12 = "R";
                    }

                    string subtype = soireader34["subtype"].ToString();

                    // When the lesson has a subtype, the media column shows "ATD" for
                    // subtypecategory 0 and "FLY" for any other category, replacing the mediaiku
                    // name. Lessons without a subtype keep their media name.
                    if (subtype != "")
                    {
                        SqlConnection soicon8 = new SqlConnection(soicon);
                        soicon8.Open();

                        // The subtype id is used in the query as text.
                        SqlCommand soilist8 = new SqlCommand("select * from subtypes where id=" + subtype);
                        soilist8.Connection = soicon8;
                        SqlDataReader soireader8 = soilist8.ExecuteReader();

                        while (soireader8.Read())
                        {
                            string type = soireader8["subtypecategory"].ToString();

                            if (type == "0")
                            {
                                media = "ATD";
                            }
                            else
                            {
                                media = "FLY";
                            }
                        }

                        soicon8.Dispose();
                    }

                    // A zero pre-brief shows as an empty cell. The sums still add the zero.
                    if (pre1 == "0.0")
                    {
                        pre1 = "";
                    }

                    if (post1 == "0.0")
                    {
                        post1 = "";
                    }

                    // "C" rows fill the CTR pair, "A" rows fill the AF pair, and every other MP
                    // text fills both. For example, a "B" row with pre 0.5 and post 0.3 adds 0.5
                    // and 0.3 to both the CTR and AF sums.
                    if (mp == "C")
                    {
                        premp2 = premp2 + prehours;
                        postmp2 = postmp2 + posthours;
                        report6 = report6 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>" + mp + "</td><td>" + dur12 + "</td><td>" + pre1 + "</td><td>" + post1 + "</td><td></td><td></td><td>" + media + "</td></tr>";
                    }
                    else if (mp == "A")
                    {
                        premp3 = premp3 + prehours;
                        postmp3 = postmp3 + posthours;
                        report6 = report6 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>" + mp + "</td><td>" + dur12 + "</td><td></td><td></td><td>" + pre1 + "</td><td>" + post1 + "</td><td>" + media + "</td></tr>";
                    }
                    else
                    {
                        premp2 = premp2 + prehours;
                        postmp2 = postmp2 + posthours;
                        premp3 = premp3 + prehours;
                        postmp3 = postmp3 + posthours;
                        report6 = report6 + "<tr><td style='text-align: left;'>" + lessnum + "</td><td style='text-align: left;'>" + lesstitle + "</td><td>" + mp + "</td><td>" + dur12 + "</td><td>" + pre1 + "</td><td>" + post1 + "</td><td>" + pre1 + "</td><td>" + post1 + "</td><td>" + media + "</td></tr>";
                    }

                    // Counts every row and adds its duration to premp, review rows included.
                    numberofevents8 = numberofevents8 + 1;
                    premp = premp + duration;

                }

                // Closes the Spt reader. All six report strings are complete at this point.
                soicon34.Dispose();

                report6 += "<tr><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>";
                // The totals are printed through double.ToString() without the one-decimal
                // pattern, so 3 shows "3" and 2.5 shows "2.5".
                report6 = report6 + "<tr><td style='text-align: left;'>Total Events: " + numberofevents8.ToString() + "</td><td></td><td></td><td>" + premp.ToString() + "</td><td>" + premp2.ToString() + "</td><td>" + postmp2.ToString() + "</td><td>" + premp3.ToString() + "</td><td>" + postmp3.ToString() + "</td><td></td></tr>";

                report6 += "</tbody>";
                report6 += "</table>";

                // Chooses which finished report to show. "1" is Summary, "2" Flow, "3" Acad, "4"
                // ATD, "5" Fly and "6" Spt. Any other value leaves Label2 unassigned, although all
                // six reports have already been built.
                if (name == "1")
                {
                    // The report markup goes into Label.Text, which renders it as HTML. That is
                    // why the database text inside the reports is encoded.
                    Label2.Text = report1;
                }
                else if (name == "2")
                {
                    Label2.Text = report2;
                }
                else if (name == "3")
                {
                    Label2.Text = report3;
                }
                else if (name == "4")
                {
                    Label2.Text = report4;
                }
                else if (name == "5")
                {
                    Label2.Text = report5;
                }
                else if (name == "6")
                {
                    Label2.Text = report6;
                }
            }
        }
    }
}
