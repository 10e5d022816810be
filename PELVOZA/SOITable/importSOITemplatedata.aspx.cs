/*
 * Imports an uploaded Excel sheet of template rows into the Builds_templates table for the SOI id
 * posted in the form field importsoiid. Page_Load checks the session, saves the upload under
 * ~/files/, reads the first sheet through OLE DB, and fills blank optional cells in each row with
 * defaults. It then maps the row's lesson number, and each comma-separated prerequisite list, to
 * lesson ids from the lesson table and inserts the row. Lookups run on their own short-lived
 * connections, while all inserts share one SQL transaction that is committed only after the last
 * spreadsheet row. Each outcome is reported by writing an alert script followed by a redirect back
 * to newsoitable.aspx with the same soiid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class importSOITemplatedata : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request to the page, so the whole import happens in one pass. The form
        /// must carry importsoiid and a file field named myfile. Without a file, nothing is
        /// imported and the method falls through to its final return with no message.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing UserName in session counts as timed out, so the user is sent to the site's
            // default page before any file is read or saved.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            System.Collections.Specialized.NameValueCollection coll;
            coll = Request.Form;
            string returnsoiid = coll["importsoiid"];
            // The posted id is written into the single-quoted JavaScript redirect strings below.
            // Encoding it here keeps quotes or backslashes in the id from breaking out of those
            // strings. The raw value is still used as the @soiid parameter of each insert.
            string returnsoiidScript = HttpUtility.JavaScriptStringEncode(returnsoiid);
            if (Request.Files["myfile"] != null)
            {

                HttpPostedFile myFile = Request.Files["myfile"];
                // GetFileName drops any client-side directory part of the uploaded name, so both
                // the save path and the OLE DB data source end up directly under ~/files/.
                string fileName = System.IO.Path.GetFileName(myFile.FileName);
                string filePath = Server.MapPath("~/files/") + System.IO.Path.GetFileName(myFile.FileName);
                // This SQL Server connection string is shared by the transaction connection and
                // every lookup connection opened in the row loop.
                string conStr = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                string excelcon = string.Empty;
                string fileExtension = System.IO.Path.GetExtension(myFile.FileName);
                // The extension is lower-cased first, so "Plan.XLSX" matches the ".xlsx" case. Any
                // other extension, including none, is rejected before the file is saved.
                switch (fileExtension.ToLowerInvariant())
                {
                    case ".xls": //Excel 97-03.
                        // Each Excel connection string is used as a format string. Its {0}
                        // placeholder is filled with the saved file path at the string.Format call
                        // below.
                        excelcon = System.Configuration.ConfigurationManager.ConnectionStrings["Excel03ConString"].ConnectionString;
                        break;
                    case ".xlsx": //Excel 07 and above.
                        excelcon = System.Configuration.ConfigurationManager.ConnectionStrings["Excel07+ConString"].ConnectionString;
                        break;
                    default:
                        Response.Write("<script>alert('ERROR: Only .xls and .xlsx files can be imported!')</script>");
                        Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");
                        return;
                }
                // The upload must be on disk before the OLE DB connection opens, because the Excel
                // provider reads the file from the path formatted into excelcon. A file with the
                // same name under ~/files/ is replaced.
                myFile.SaveAs(Server.MapPath(System.IO.Path.Combine("~/files/", fileName)));
                // Starts at 1 and is raised only after a successful insert. It is stored as
                // row_number and quoted in the blank-field errors, so with one lesson match per
                // row it equals the 1-based position of the data row in the sheet.
                int rownumber = 1;
                excelcon = string.Format(excelcon, filePath);

                //Create OleDB Connection and OleDb Command.
                using (System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection(excelcon))
                using (System.Data.SqlClient.SqlConnection myconnect3 = new System.Data.SqlClient.SqlConnection(conStr))
                {
                    con.Open();
                    //Rows are kept only when every row imports; an error return rolls them back at Dispose.
                    myconnect3.Open();
                    // Every Builds_templates insert is bound to this transaction on myconnect3.
                    // None of the lookup connections opened later take part in it.
                    System.Data.SqlClient.SqlTransaction importtran = myconnect3.BeginTransaction();

                    // Takes TABLE_NAME from the first row of the provider's table schema as the
                    // sheet to read, so a workbook with several sheets is imported from that one
                    // only. A workbook reporting no tables fails here with an index error.
                    string sheet1 = con.GetOleDbSchemaTable(
                         System.Data.OleDb.OleDbSchemaGuid.Tables,
                         null).Rows[0]["TABLE_NAME"].ToString();

                    System.Data.DataTable dtTable = new System.Data.DataTable();
                    dtTable.Columns.AddRange(new System.Data.DataColumn[16] {
                        new System.Data.DataColumn("Id", typeof(int)) ,
                        new System.Data.DataColumn("day",typeof(int)),
                        new System.Data.DataColumn("lessid",typeof(string)),
                        new System.Data.DataColumn("duration",typeof(double)),
                        new System.Data.DataColumn("prebrief",typeof(double)),
                        new System.Data.DataColumn("postbrief",typeof(double)),
                        new System.Data.DataColumn("num_missions",typeof(int)),
                        new System.Data.DataColumn("pilot",typeof(bool)),
                        new System.Data.DataColumn("pilot_prereqs",typeof(string)),
                        new System.Data.DataColumn("cso",typeof(bool)),
                        new System.Data.DataColumn("cso_prereqs",typeof(string)),
                        new System.Data.DataColumn("sma",typeof(bool)),
                        new System.Data.DataColumn("sma_prereqs",typeof(string)),
                        new System.Data.DataColumn("lm",typeof(bool)),
                        new System.Data.DataColumn("lm_prereqs",typeof(string)),
                        new System.Data.DataColumn("review",typeof(int))
                    });
                    // The sheet name is bracketed because Excel table names such as Sheet1$ or
                    // names containing spaces are not plain identifiers.
                    System.Data.OleDb.OleDbCommand oconn =
                             new System.Data.OleDb.OleDbCommand
                                      ("SELECT * FROM [" + sheet1 + "]", con);
                    System.Data.OleDb.OleDbDataReader dr =
                                             oconn.ExecuteReader();

                    // These hold the current row's cells as text. Each one is overwritten at the
                    // top of every loop pass, so a value never carries over from the previous row.
                    string day = "";
                    string lessid = "";
                    string duration = "";
                    string prebrief = "";
                    string postbrief = "";
                    string num_missions = "";
                    string pilot = "";
                    string pilot_prereqs = "";
                    string cso = "";
                    string cso_prereqs = "";
                    string sma = "";
                    string sma_prereqs = "";
                    string lm = "";
                    string lm_prereqs = "";
                    string review = "";
                    // Cells are read by position, not by header name. The columns must be in this
                    // order: day, lesson number, duration, prebrief, postbrief, num_missions,
                    // pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs,
                    // review. A sheet with fewer than 15 columns fails at GetValue.
                    while (dr.Read())
                    {
                        // An empty Excel cell comes back as DBNull, whose ToString() is "", so the
                        // blank checks below also catch empty cells.
                        day = dr.GetValue(0).ToString();
                        lessid = dr.GetValue(1).ToString();
                        duration = dr.GetValue(2).ToString();
                        prebrief = dr.GetValue(3).ToString();
                        postbrief = dr.GetValue(4).ToString();
                        num_missions = dr.GetValue(5).ToString();
                        pilot = dr.GetValue(6).ToString();
                        pilot_prereqs = dr.GetValue(7).ToString();
                        cso = dr.GetValue(8).ToString();
                        cso_prereqs = dr.GetValue(9).ToString();
                        sma = dr.GetValue(10).ToString();
                        sma_prereqs = dr.GetValue(11).ToString();
                        lm = dr.GetValue(12).ToString();
                        lm_prereqs = dr.GetValue(13).ToString();
                        review = dr.GetValue(14).ToString();
                        // day and lesson number are the only required cells. A blank in either
                        // stops the whole import, and the open transaction is discarded when the
                        // using block disposes its connection.
                        if (day == "")
                        {
                            Response.Write("<script>alert('ERROR: day field cannot be blank! Check Row Number: " + rownumber.ToString() + "')</script>");
                            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");
                            con.Close();           
                            return;
                        }

                        if (lessid == "")
                        {
                            Response.Write("<script>alert('ERROR: lessid field cannot be blank! Check Row Number: " + rownumber.ToString() + "')</script>");
                            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");
                            con.Close();
                            return;
                        }

                        // Blank numeric cells become "0", blank role flags become "False", and
                        // blank prerequisite cells become "None". For example, a row of day 3,
                        // lesson A1 and nothing else is stored with duration 0, pilot False,
                        // pilot_prereqs None and review 0.
                        if (duration == "")
                        {
                            duration = "0";

                        }
                        if (prebrief == "")
                        {
                            prebrief = "0";

                        }
                        if (postbrief == "")
                        {
                            postbrief = "0";

                        }
                        if (num_missions == "")
                        {
                            num_missions = "0";

                        }
                        if (pilot == "")
                        {
                            pilot = "False";

                        }
                        if (cso == "")
                        {
                            cso = "False";

                        }
                        if (sma == "")
                        {
                            sma = "False";

                        }
                        if (lm == "")
                        {
                            lm = "False";

                        }
                        // "None" marks a prerequisite list as empty. It skips the lookup block
                        // below and is stored as the literal text None.
                        if (pilot_prereqs == "")
                        {
                            pilot_prereqs = "None";

                        }
                        if (cso_prereqs == "")
                        {
                            cso_prereqs = "None";

                        }
                        if (sma_prereqs == "")
                        {
                            sma_prereqs = "None";

                        }
                        if (lm_prereqs == "")
                        {
                            lm_prereqs = "None";

                        }
                        if (review == "")
                        {
                            review = "0";

                        }

                        // The lesson lookup runs on a fresh connection per spreadsheet row,
                        // separate from myconnect3. It is disposed explicitly at the end of the
                        // row or before each early return.
                        System.Data.SqlClient.SqlConnection myconnect = new System.Data.SqlClient.SqlConnection(conStr);
                        myconnect.Open();
                        System.Data.SqlClient.SqlCommand lesscheck = new System.Data.SqlClient.SqlCommand("SELECT * from lesson where lessnumber=@lessnumber");
                        lesscheck.Parameters.AddWithValue("@lessnumber", lessid);
                        lesscheck.Connection = myconnect;
                        System.Data.SqlClient.SqlDataReader lesscheckdr = lesscheck.ExecuteReader();
                        // An unknown lesson number goes to the else branch and aborts the import.
                        // Each matching lesson row runs the loop body once, and each pass inserts
                        // one Builds_templates row.
                        if (lesscheckdr.HasRows)
                        {
                            while (lesscheckdr.Read())
                            {
                                // From here on, lessid holds the lesson table's lessid value in
                                // place of the spreadsheet's lesson number, and that value is what
                                // gets inserted.
                                lessid = lesscheckdr["lessid"].ToString();

                                // Pilot prerequisites are given as lesson numbers separated by
                                // commas. Each one is converted to its lessid, and the ids are
                                // rejoined. For example, "A1,A2" with lessids 5 and 9 becomes
                                // "5,9".
                                if (pilot_prereqs != "None")
                                {

                                    var pilotprereqlist = new List<int>();
                                    // Split does no trimming, so "A1, A2" looks up " A2" with its
                                    // leading space. An empty piece, as in "A1,", is looked up as
                                    // "".
                                    List<string> templist = pilot_prereqs.Split(',').ToList();
                                    for (int i = 0; i < templist.Count; i++)
                                    {
                                        // Each prerequisite gets its own connection, which is
                                        // disposed after its lookup or before the early return.
                                        System.Data.SqlClient.SqlConnection myconnect4 = new System.Data.SqlClient.SqlConnection(conStr);
                                        myconnect4.Open();
                                        System.Data.SqlClient.SqlCommand lesscheck4 = new System.Data.SqlClient.SqlCommand("SELECT lessid from lesson where lessnumber=@lessnumber");
                                        lesscheck4.Parameters.AddWithValue("@lessnumber", templist[i]);
                                        lesscheck4.Connection = myconnect4;
                                        System.Data.SqlClient.SqlDataReader lesscheckdr4 = lesscheck4.ExecuteReader();
                                        if (lesscheckdr4.HasRows)
                                        {
                                            while (lesscheckdr4.Read())
                                            {
                                                string returnqery21 = lesscheckdr4["lessid"].ToString();
                                                // lessid is expected to be numeric. A non-integer
                                                // value makes Convert.ToInt32 throw, which ends the
                                                // request without the alert messages.
                                                int tempnumb = Convert.ToInt32(returnqery21);
                                                pilotprereqlist.Add(tempnumb);
                                            }
                                        }
                                        else
                                        {
                                            
                                            // The offending prerequisite text is
                                            // JavaScript-encoded before it goes into the alert
                                            // string, so a quote in a cell cannot end the string
                                            // early.
                                            Response.Write("<script>alert('ERROR: Lesson Number " + HttpUtility.JavaScriptStringEncode(templist[i]) + " does not exist in database! Check the pilot_prereqs column for errors!')</script>");
                                            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");
                                            // Both lookup connections are outside any using block,
                                            // so they are disposed here before returning. The OLE
                                            // DB and transaction connections are handled by the
                                            // using statements.
                                            myconnect.Dispose();
                                            myconnect4.Dispose();
                                            con.Close();
                                            return;
                                        }
                                        myconnect4.Dispose();
                                        
                                    }

                                    // The ids are joined in sheet order without spaces, with one
                                    // id for each lesson row that matched a number.
                                    string pilotprereqlist_string = string.Join(",", pilotprereqlist);
                                    pilot_prereqs = pilotprereqlist_string;

                                }


                                // The same conversion as for pilot prerequisites is applied to the
                                // cso list, and an unknown number aborts with a message naming the
                                // cso_prereqs column.
                                if (cso_prereqs != "None")
                                {

                                    var csoprereqlist = new List<int>();
                                    List<string> templist = cso_prereqs.Split(',').ToList();
                                    for (int i = 0; i < templist.Count; i++)
                                    {
                                        System.Data.SqlClient.SqlConnection myconnect4 = new System.Data.SqlClient.SqlConnection(conStr);
                                        myconnect4.Open();
                                        System.Data.SqlClient.SqlCommand lesscheck4 = new System.Data.SqlClient.SqlCommand("SELECT lessid from lesson where lessnumber=@lessnumber");
                                        lesscheck4.Parameters.AddWithValue("@lessnumber", templist[i]);
                                        lesscheck4.Connection = myconnect4;
                                        System.Data.SqlClient.SqlDataReader lesscheckdr4 = lesscheck4.ExecuteReader();
                                        if (lesscheckdr4.HasRows)
                                        {
                                            while (lesscheckdr4.Read())
                                            {
                                                string returnqery21 = lesscheckdr4["lessid"].ToString();
                                                int tempnumb = Convert.ToInt32(returnqery21);
                                                csoprereqlist.Add(tempnumb);
                                            }
                                        }
                                        else
                                        {
                                            
                                            Response.Write("<script>alert('ERROR: Lesson Number " + HttpUtility.JavaScriptStringEncode(templist[i]) + " does not exist in database! Check the cso_prereqs column for errors!')</script>");
                                            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");
                                            myconnect.Dispose();
                                            myconnect4.Dispose();
                                            con.Close();
                                            return;
                                        }
                                        myconnect4.Dispose();
                                        
                                    }

                                    string csoprereqlist_string = string.Join(",", csoprereqlist);
                                    cso_prereqs = csoprereqlist_string;

                                }


                                // The same conversion is applied to the sma list, and an unknown
                                // number aborts with a message naming the sma_prereqs column.
                                if (sma_prereqs != "None")
                                {

                                    var smaprereqlist = new List<int>();
                                    List<string> templist = sma_prereqs.Split(',').ToList();
                                    for (int i = 0; i < templist.Count; i++)
                                    {
                                        System.Data.SqlClient.SqlConnection myconnect4 = new System.Data.SqlClient.SqlConnection(conStr);
                                        myconnect4.Open();
                                        System.Data.SqlClient.SqlCommand lesscheck4 = new System.Data.SqlClient.SqlCommand("SELECT lessid from lesson where lessnumber=@lessnumber");
                                        lesscheck4.Parameters.AddWithValue("@lessnumber", templist[i]);
                                        lesscheck4.Connection = myconnect4;
                                        System.Data.SqlClient.SqlDataReader lesscheckdr4 = lesscheck4.ExecuteReader();
                                        if (lesscheckdr4.HasRows)
                                        {
                                            while (lesscheckdr4.Read())
                                            {
                                                string returnqery21 = lesscheckdr4["lessid"].ToString();
                                                int tempnumb = Convert.ToInt32(returnqery21);
                                                smaprereqlist.Add(tempnumb);
                                            }
                                        }
                                        else
                                        {
                                            
                                            Response.Write("<script>alert('ERROR: Lesson Number " + HttpUtility.JavaScriptStringEncode(templist[i]) + " does not exist in database! Check the sma_prereqs column for errors!')</script>");
                                            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");
                                            myconnect.Dispose();
                                            myconnect4.Dispose();
                                            con.Close();
                                            return;
                                        }
                                        myconnect4.Dispose();
                                        
                                    }

                                    string smaprereqlist_string = string.Join(",", smaprereqlist);
                                    sma_prereqs = smaprereqlist_string;

                                }


                                // The same conversion is applied to the lm list, and an unknown
                                // number aborts with a message naming the lm_prereqs column.
                                if (lm_prereqs != "None")
                                {

                                    var lmprereqlist = new List<int>();
                                    List<string> templist = lm_prereqs.Split(',').ToList();
                                    for (int i = 0; i < templist.Count; i++)
                                    {
                                        System.Data.SqlClient.SqlConnection myconnect4 = new System.Data.SqlClient.SqlConnection(conStr);
                                        myconnect4.Open();
                                        System.Data.SqlClient.SqlCommand lesscheck4 = new System.Data.SqlClient.SqlCommand("SELECT lessid from lesson where lessnumber=@lessnumber");
                                        lesscheck4.Parameters.AddWithValue("@lessnumber", templist[i]);
                                        lesscheck4.Connection = myconnect4;
                                        System.Data.SqlClient.SqlDataReader lesscheckdr4 = lesscheck4.ExecuteReader();
                                        if (lesscheckdr4.HasRows)
                                        {
                                            while (lesscheckdr4.Read())
                                            {
                                                string returnqery21 = lesscheckdr4["lessid"].ToString();
                                                int tempnumb = Convert.ToInt32(returnqery21);
                                                lmprereqlist.Add(tempnumb);
                                            }
                                        }
                                        else
                                        {
                                            
                                            Response.Write("<script>alert('ERROR: Lesson Number " + HttpUtility.JavaScriptStringEncode(templist[i]) + " does not exist in database! Check the lm_prereqs column for errors!')</script>");
                                            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");
                                            myconnect.Dispose();
                                            myconnect4.Dispose();
                                            con.Close();
                                            return;
                                        }
                                        myconnect4.Dispose();
                                        
                                    }

                                    string lmprereqlist_string = string.Join(",", lmprereqlist);
                                    lm_prereqs = lmprereqlist_string;

                                }

                                // The insert runs on myconnect3 inside importtran, so it stays
                                // uncommitted until every spreadsheet row has been processed.
                                System.Data.SqlClient.SqlCommand addrow = new System.Data.SqlClient.SqlCommand("insert into Builds_templates (soiid, row_number, day, lessid, duration, prebrief, postbrief, num_missions, pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs, review) values (@soiid, @row_number, @day, @lessid, @duration, @prebrief, @postbrief, @num_missions, @pilot, @pilot_prereqs, @cso, @cso_prereqs, @sma, @sma_prereqs, @lm, @lm_prereqs, @review)", myconnect3, importtran);
                                addrow.Parameters.AddWithValue("@soiid", returnsoiid);
                                // The row number is passed as text, and the other values stay as
                                // the strings read from the sheet. AddWithValue therefore sends
                                // every column as a string parameter, and the database converts
                                // them to the column types.
                                addrow.Parameters.AddWithValue("@row_number", rownumber.ToString());
                                addrow.Parameters.AddWithValue("@day", day);
                                addrow.Parameters.AddWithValue("@lessid", lessid);
                                addrow.Parameters.AddWithValue("@duration", duration);
                                addrow.Parameters.AddWithValue("@prebrief", prebrief);
                                addrow.Parameters.AddWithValue("@postbrief", postbrief);
                                addrow.Parameters.AddWithValue("@num_missions", num_missions);
                                addrow.Parameters.AddWithValue("@pilot", pilot);
                                addrow.Parameters.AddWithValue("@pilot_prereqs", pilot_prereqs);
                                addrow.Parameters.AddWithValue("@cso", cso);
                                addrow.Parameters.AddWithValue("@cso_prereqs", cso_prereqs);
                                addrow.Parameters.AddWithValue("@sma", sma);
                                addrow.Parameters.AddWithValue("@sma_prereqs", sma_prereqs);
                                addrow.Parameters.AddWithValue("@lm", lm);
                                addrow.Parameters.AddWithValue("@lm_prereqs", lm_prereqs);
                                addrow.Parameters.AddWithValue("@review", review);
                                addrow.ExecuteNonQuery();
                                // Incremented per insert rather than per spreadsheet row, so a
                                // lesson number matching two lesson rows advances it twice.
                                rownumber++;
                            }

                        }
                        else
                        {
                            // lessid still holds the spreadsheet's lesson number here, because no
                            // lesson row was read to replace it.
                            Response.Write("<script>alert('ERROR: Lesson Number " + HttpUtility.JavaScriptStringEncode(lessid) + " does not exist in database!')</script>");
                            Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");
                            myconnect.Dispose();
                            con.Close();
                            return;
                        }
                        // This runs only after the found-lesson path. The not-found path disposes
                        // the connection itself before returning.
                        myconnect.Dispose();
                    }
                    // The Excel reader is closed after the last row, before the commit makes all
                    // inserted rows permanent together.
                    dr.Close();
                    importtran.Commit();
                    // The success alert is written only after Commit returns. A commit failure
                    // throws instead of reaching this message.
                    Response.Write("<script>alert('Import Successful')</script>");
                    Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + returnsoiidScript + "'</script>");

                }
            }

            // Reached after a successful import, or when the request carried no myfile upload.
            return;

        }

    }
}
