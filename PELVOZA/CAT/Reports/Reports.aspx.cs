/*
 * Builds the reports page on each load. After a session check, it reads lessons, pubs and SOIs
 * from the database named by the Database1.mdf connection string and turns each set of rows into
 * an HTML option list that is placed in labels. It then runs eleven count queries over lessons
 * with status 1. Only for a member whose catroles is 1 or 3 are those counts placed into an audit
 * panel in Label7. Each query opens its own connection from the same connection string and
 * disposes it after reading.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT.Reports
{
    public partial class Reports : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, postbacks included, so the lists and counts are rebuilt each time
        /// the page is served.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
			// UserName decides whether the session is still live; UserID, read later for the role
			// lookup, comes from the same session.
			if (Session["UserName"] == null)
			{
				// The alert and redirect run in the browser, so the server still finishes
				// rendering the page; return only skips the database work, leaving every label
				// with its markup text.
				Response.Write("<script>alert('Session Timeout')</script>");
				Response.Write("<script>window.location.href='../Default.aspx'</script>");
				return;
			}
			string s = "";
			string connString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
			// The placeholder gets value 0, set apart from the lessid values of the options that
			// follow it.
			s += "<option value='0'>Select Lesson</option>";
			SqlConnection newConnection = new SqlConnection(connString);
			newConnection.Open();
			// Rows arrive in LESSNUMBER order, which becomes the order of the options.
			SqlCommand newCommand = new SqlCommand("SELECT * from Lesson where (MP != 1) and (status != 2) order by LESSNUMBER");
			newCommand.Connection = newConnection;
			SqlDataReader newReader = newCommand.ExecuteReader();
			while (newReader.Read())
			{
				string lessid = newReader["lessid"].ToString();
				string lessnum = newReader["LESSNUMBER"].ToString();
				string title = newReader["LESSTITLE"].ToString();
				// Each field is HTML-encoded because Label.Text is emitted as raw markup, so a
				// title such as A<B shows as text instead of opening a tag. Example: lessid 7,
				// LESSNUMBER 12 and title Intro give <option value='7'>12 | Intro</option>.
				s = s + "<option value='" + HttpUtility.HtmlEncode(lessid) + "'>" + HttpUtility.HtmlEncode(lessnum) + " | " + HttpUtility.HtmlEncode(title) + "</option>";
			}
			// The reader is not used again after this, and the next query opens a connection of
			// its own.
			newConnection.Dispose();
			// The same lesson list goes to three labels, each rendering its own copy.
			Label1.Text = s;
			Label2.Text = s;
			Label3.Text = s;
			string publist = "";
			publist += "<option value='0'>Select Pub</option>";
			SqlConnection pubConnection = new SqlConnection(connString);
			pubConnection.Open();
			// Pubs follow the lesson pattern, ordered by pubnumber and shown as number | name.
			SqlCommand pubCommand = new SqlCommand("SELECT * from PUBS order by pubnumber");
			pubCommand.Connection = pubConnection;
			SqlDataReader pubReader = pubCommand.ExecuteReader();
			while (pubReader.Read())
			{
				string pubid = pubReader["pubid"].ToString();
				string pubnumber = pubReader["pubnumber"].ToString();
				string pubname = pubReader["pubname"].ToString();
				publist = publist + "<option value='" + HttpUtility.HtmlEncode(pubid) + "'>" + HttpUtility.HtmlEncode(pubnumber) + " | " + HttpUtility.HtmlEncode(pubname) + "</option>";
			}
			pubConnection.Dispose();
			Label4.Text = publist;
			string soilist = "";
			soilist += "<option value='0'>Select SOI</option>";
			SqlConnection soiConnection = new SqlConnection(connString);
			soiConnection.Open();
			// SOIs are ordered by title, and their options show only the title, with no number.
			SqlCommand soiCommand = new SqlCommand("SELECT * from SOI order by soititle");
			soiCommand.Connection = soiConnection;
			SqlDataReader soiReader = soiCommand.ExecuteReader();
			while (soiReader.Read())
			{
				string soiid = soiReader["soiid"].ToString();
				string soititle = soiReader["soititle"].ToString();
				soilist = soilist + "<option value='" + HttpUtility.HtmlEncode(soiid) + "'>" + HttpUtility.HtmlEncode(soititle) + "</option>";
			}
			soiConnection.Dispose();
			Label5.Text = soilist;
			// One SOI list is shared by Label5 and Label6.
			Label6.Text = soilist;


			// Handling counting totals
			string totals = "";
			SqlConnection newConnection2 = new SqlConnection(connString);
			newConnection2.Open();
			// count(*) without GROUP BY returns exactly one row, so the loop runs once and totals
			// ends up holding one formatted number. The status = 1 filter here is narrower than
			// the status != 2 filter used for the lesson list.
			SqlCommand newCommand2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1)");
			newCommand2.Connection = newConnection2;
			SqlDataReader newReader2 = newCommand2.ExecuteReader();
			while (newReader2.Read())
			{
				string num = newReader2["totalnum"].ToString();
				// Parsing the count back to int lets the numeric format string below apply.
				int number = Int32.Parse(num);
				// #,##0 groups thousands and keeps at least one digit: 1234 becomes 1,234 with the
				// current culture's separator, and 0 stays 0.
				num = number.ToString("#,##0");
				totals += num;
			}
			newConnection2.Dispose();


			// Handling counting totals
			string totals1 = "";
			SqlConnection newConnec1t2 = new SqlConnection(connString);
			newConnec1t2.Open();
			// The four mediaiku counts fill the first audit table: value 1 goes under CAI, 2 under
			// LDE, 4 under Performance and 3 under LD.
			SqlCommand newComman1d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (mediaiku = 1)");
			newComman1d2.Connection = newConnec1t2;
			SqlDataReader newRead1er2 = newComman1d2.ExecuteReader();
			while (newRead1er2.Read())
			{
				string num = newRead1er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				totals1 += num;
			}
			newConnec1t2.Dispose();


			string total3 = "";
			SqlConnection new3Con3nection2 = new SqlConnection(connString);
			new3Con3nection2.Open();
			SqlCommand new3Com3man3d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (mediaiku = 2)");
			new3Com3man3d2.Connection = new3Con3nection2;
			SqlDataReader new3Rea3d3er2 = new3Com3man3d2.ExecuteReader();
			while (new3Rea3d3er2.Read())
			{
				string num = new3Rea3d3er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				total3 += num;
			}
			new3Con3nection2.Dispose();


			string total4 = "";
			SqlConnection new4Con4nection2 = new SqlConnection(connString);
			new4Con4nection2.Open();
			// total4 holds the count for mediaiku 4 and total5 the count for mediaiku 3, matching
			// the Performance and LD columns.
			SqlCommand new4Com4man4d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (mediaiku = 4)");
			new4Com4man4d2.Connection = new4Con4nection2;
			SqlDataReader new4Rea4d4er2 = new4Com4man4d2.ExecuteReader();
			while (new4Rea4d4er2.Read())
			{
				string num = new4Rea4d4er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				total4 += num;
			}
			new4Con4nection2.Dispose();


			string total5 = "";
			SqlConnection new5Con5nection2 = new SqlConnection(connString);
			new5Con5nection2.Open();
			SqlCommand new5Com5man5d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (mediaiku = 3)");
			new5Com5man5d2.Connection = new5Con5nection2;
			SqlDataReader new5Rea5d5er2 = new5Com5man5d2.ExecuteReader();
			while (new5Rea5d5er2.Read())
			{
				string num = new5Rea5d5er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				total5 += num;
			}
			new5Con5nection2.Dispose();


			// Handling counting totals
			string totals2 = "";
			SqlConnection newConnec2t2 = new SqlConnection(connString);
			newConnec2t2.Open();
			// Each airframe count compares one column with the string 'True'. The results fill the
			// second audit table in the same left-to-right order as its headers, ending with
			// FTRUCKER under FT RUCKER.
			SqlCommand newComman2d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (HC130J = 'True')");
			newComman2d2.Connection = newConnec2t2;
			SqlDataReader newRead2er2 = newComman2d2.ExecuteReader();
			while (newRead2er2.Read())
			{
				string num = newRead2er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				totals2 += num;
			}
			newConnec2t2.Dispose();


			// Handling counting totals
			string totals3 = "";
			SqlConnection newConnec3t2 = new SqlConnection(connString);
			newConnec3t2.Open();
			SqlCommand newComman3d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (MC130J = 'True')");
			newComman3d2.Connection = newConnec3t2;
			SqlDataReader newRead3er2 = newComman3d2.ExecuteReader();
			while (newRead3er2.Read())
			{
				string num = newRead3er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				totals3 += num;
			}
			newConnec3t2.Dispose();


			// Handling counting totals
			string totals4 = "";
			SqlConnection newConnec4t2 = new SqlConnection(connString);
			newConnec4t2.Open();
			SqlCommand newComman4d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (UH1N = 'True')");
			newComman4d2.Connection = newConnec4t2;
			SqlDataReader newRead4er2 = newComman4d2.ExecuteReader();
			while (newRead4er2.Read())
			{
				string num = newRead4er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				totals4 += num;
			}
			newConnec4t2.Dispose();


			// Handling counting totals
			string totals5 = "";
			SqlConnection newConnec5t2 = new SqlConnection(connString);
			newConnec5t2.Open();
			SqlCommand newComman5d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (HH60 = 'True')");
			newComman5d2.Connection = newConnec5t2;
			SqlDataReader newRead5er2 = newComman5d2.ExecuteReader();
			while (newRead5er2.Read())
			{
				string num = newRead5er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				totals5 += num;
			}
			newConnec5t2.Dispose();


			// Handling counting totals
			string totals6 = "";
			SqlConnection newConnec6t2 = new SqlConnection(connString);
			newConnec6t2.Open();
			SqlCommand newComman6d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (CV22 = 'True')");
			newComman6d2.Connection = newConnec6t2;
			SqlDataReader newRead6er2 = newComman6d2.ExecuteReader();
			while (newRead6er2.Read())
			{
				string num = newRead6er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				totals6 += num;
			}
			newConnec6t2.Dispose();


			// Handling counting totals
			string totals10 = "";
			SqlConnection newConnec10t2 = new SqlConnection(connString);
			newConnec10t2.Open();
			SqlCommand newComman10d2 = new SqlCommand("SELECT count(*) as totalnum from lesson where (MP != 1) and (status = 1) and (FTRUCKER = 'True')");
			newComman10d2.Connection = newConnec10t2;
			SqlDataReader newRead10er2 = newComman10d2.ExecuteReader();
			while (newRead10er2.Read())
			{
				string num = newRead10er2["totalnum"].ToString();
				int number = Int32.Parse(num);
				num = number.ToString("#,##0");
				totals10 += num;
			}
			newConnec10t2.Dispose();


			string print = "";
			// UserID keys the Members lookup and is passed as the @id parameter, not joined into
			// the SQL text.
			string id = Session["UserID"].ToString();
			SqlConnection string1Connection = new SqlConnection(connString);
			string1Connection.Open();
			SqlCommand string1Command = new SqlCommand("SELECT * from Members where id=@id");
			string1Command.Parameters.AddWithValue("@id", id);
			string1Command.Connection = string1Connection;
			SqlDataReader string1Reader = string1Command.ExecuteReader();
			while (string1Reader.Read())
			{
				string roles = string1Reader["catroles"].ToString();
				// Only catroles 1 or 3 see the audit panel; any other role, or no matching member
				// row, leaves print empty, so Label7 renders nothing.
				if ((roles == "1") || (roles == "3"))
				{
					// All counts were queried before this check, so they are computed even when
					// the panel is not shown. The two buttons call the client-side functions
					// audit1 and audit2, labelled as Excel exports.
					print = "<div id='audits' class='divouter'>" +
						"<h3>Courseware Audits</h3><br />" +
						 "<div class='divinner'><br />" +
						 "<h4>Total Active Lessons: " + totals + "</h4><br />" +
						 // Media IKU Totals table
						 "<table><thead><tr>" +
						 "<th style='width: 100px;'><u>CAI</u></th>" +
						 "<th style='width: 100px;'><u>LDE</u></th>" +
						 "<th style='width: 100px;'><u>Performance</u></th>" +
						 "<th style='width: 100px;'><u>LD</u></th>" +
						 "</tr></thead><tbody><tr>" +
						 "<td>" + totals1 + "</td>" +
						 "<td>" + total3 + "</td>" +
						 "<td>" + total4 + "</td>" +
						 "<td>" + total5 + "</td>" +
						 "</tr></tbody></table><br /><br />" +

						 // Airframe Totals table
						 "<table id='airframes'><thead><tr>" +
						 "<th style='width: 100px;'><u>HC130J</u></th>" +
						 "<th style='width: 100px;'><u>MC130J</u></th>" +
						 "<th style='width: 100px;'><u>UH1N</u></th>" +
						 "<th style='width: 100px;'><u>HH60</u></th>" +
						 "<th style='width: 100px;'><u>CV22</u></th>" +
						 "<th style='width: 100px;'><u>FT RUCKER</u></th>" +
						 "</tr></thead><tbody><tr>" +
						 "<td>" + totals2 + "</td>" +
						 "<td>" + totals3 + "</td>" +
						 "<td>" + totals4 + "</td>" +
						 "<td>" + totals5 + "</td>" +
						 "<td>" + totals6 + "</td>" +
						 "<td>" + totals10 + "</td>" +
						 "</tr></tbody></table><br /><br />" +

						 "<button class='button' onclick='audit1()'>Lesson and Objectives<br />without TTLs/MIs (Excel)<br /><br /><img src='../images/excel.png' style='width: 32px; height: 30px;' /></button>" +
						 "<br /><br />" +
						 "<button class='button' onclick='audit2()'>Basic Lesson Info (Excel)<br /><br /><img src='../images/excel.png' style='width: 32px; height: 30px;' /></button>" +
						 "<br /><br /></div><br />" +
						 "</div>";
				}
			}
			string1Connection.Dispose();
			// Label7 receives either the whole audit panel or an empty string.
			Label7.Text = print;
			// End of CAT Reports Content //
		}
    }
}
