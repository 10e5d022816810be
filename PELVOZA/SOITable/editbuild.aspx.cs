/*
 * Replaces a build's whole schedule with the table posted from the editor. The form field
 * tabledata holds every cell joined by "~", fourteen cells per row, and buildid names the build.
 * The cells are checked in order: some row must be day "1", days must never decrease, and the
 * first row may carry no prerequisites. Only then are all Builds_list rows of the build deleted
 * and the posted rows inserted with fresh row numbers, inside one transaction so a failing insert
 * leaves the old schedule in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class editbuild : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // get form values
            NameValueCollection formtitle = Request.Form;
            string buildid = formtitle["buildid"];
            string tableoutputdata = formtitle["tabledata"];


            // check for buildid
            if (buildid == "")
            {
                // An empty buildid stops here with a script redirect back to the editor.
                Response.Write("<script>alert('Error: No Build ID!')</script>");
                Response.Write("<script>window.location.href='../SOITable/editsoitable.aspx'</script>");
                return;
            }

            // ~ count
            char tilde = '~';
            int tildeCount = tableoutputdata.Count(f => (f == tilde));
            tildeCount++;
            // Cells count as tildes plus one, and integer division drops any partial row. Example:
            // two rows give 28 cells and 27 tildes, so (27 + 1) / 14 = 2.
            int rowcount = tildeCount / 14;
            string[] alldata = new string[] { "" };
            alldata = tableoutputdata.Split('~');

            // output data to list
            List<string> alldatalist = new List<string>();

            int i = 1;
            int j = 0;
            // Collects cell 0 of each row, the day value, stepping 14 cells at a time.
            for (i = 1; i <= rowcount; i++)
            {
                string daydata = alldata[j];
                alldatalist.Add(daydata);
                j += 14;
            }

            string[] arr = alldatalist.ToArray();
            // Passes when any row's day is exactly "1", not only the first row's.
            if (!arr.Contains("1"))
            {
                Response.Write("<script>alert('Error: The first row must be Day 1!')</script>");
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "goBackJS", " window.history.back();", true);
                return;
            }

            // Each day is compared with the one before it and must be at least as large, so
            // repeats are allowed. Example: days 1, 1, 2 pass; 1, 3, 2 fail at the third row.
            // Every day must parse as an integer.
            for (int c=0;c<arr.Length;c++)
            {
                if(c != 0)
                {
                    int prevval = int.Parse(arr[c]);
                    int nextval = int.Parse(arr[c - 1]);
                    if(prevval < nextval)
                    {
                        Response.Write("<script>alert('Error: Your days are not in numerical order!')</script>");
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "goBackJS", " window.history.back();", true);
                        return;
                    }
                }
            }

            i = 1;
            j = 0;
            // Cells 7, 9, 11 and 13 are the four prerequisite columns; blanks become "None" here,
            // and the inserts below read the same array, so they store "None" too.
            for (i = 1; i <= rowcount; i++)
            {
                if(alldata[j+7] == "") { alldata[j + 7] = "None"; }
                if(alldata[j+9] == "") { alldata[j + 9] = "None"; }
                if(alldata[j+11] == "") { alldata[j + 11] = "None"; }
                if(alldata[j+13] == "") { alldata[j + 13] = "None"; }
                if (i == 1)
                {
                    if(alldata[j+7] != "None" || alldata[j + 9] != "None" || alldata[j + 11] != "None" || alldata[j + 13] != "None")
                    {
                        Response.Write("<script>alert('Error: You cannot select Prereqs on the first row!')</script>");
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "goBackJS", " window.history.back();", true);
                        return;
                    }
                }
                j += 14;
            }

            string connectionstring;
            connectionstring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // delete row
            SqlConnection deleteConnection = new SqlConnection(connectionstring);
            SqlCommand deleteCommand = new SqlCommand("DELETE FROM Builds_list WHERE buildid=@buildid", deleteConnection);
            deleteCommand.Parameters.AddWithValue("@buildid", buildid);
            deleteConnection.Open();
            // The delete and every insert share this transaction on one connection.
            SqlTransaction transaction = deleteConnection.BeginTransaction();
            try
            {
                deleteCommand.Transaction = transaction;
                deleteCommand.ExecuteNonQuery();

                // now loop through and insert each row with correct data
                i = 1;
                j = 0;
                for (i = 1; i <= rowcount; i++)
                {
                    var daydata = alldata[j];
                    alldatalist.Add(daydata);

                    
                    string lessonid = alldata[j + 1];

                    // Cells 2 to 4 are duration, prebrief and postbrief; an "R" in any of them is
                    // stored as "0".
                    if(alldata[j+2] == "R") { alldata[j + 2] = "0"; }

                    if (alldata[j + 3] == "R") { alldata[j + 3] = "0"; }

                    if (alldata[j + 4] == "R") { alldata[j + 4] = "0"; }

                    // insert row
                    SqlCommand insertCommand = new SqlCommand("insert into Builds_list (buildid, row_number, day, lessid, duration, prebrief, postbrief, num_missions, pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs) values (@buildid, @row_number, @day, @lessid, @duration, @prebrief, @postbrief, @num_missions, @pilot, @pilot_prereqs, @cso, @cso_prereqs, @sma, @sma_prereqs, @lm, @lm_prereqs)", deleteConnection, transaction);
                    insertCommand.Parameters.AddWithValue("@buildid", buildid);
                    // Row numbers restart at 1 in posted order, which is why the old rows are
                    // deleted rather than updated.
                    insertCommand.Parameters.AddWithValue("@row_number", i);
                    insertCommand.Parameters.AddWithValue("@day", daydata);
                    insertCommand.Parameters.AddWithValue("@lessid", lessonid);
                    insertCommand.Parameters.AddWithValue("@duration", alldata[j + 2]);
                    insertCommand.Parameters.AddWithValue("@prebrief", alldata[j + 3]);
                    insertCommand.Parameters.AddWithValue("@postbrief", alldata[j + 4]);
                    insertCommand.Parameters.AddWithValue("@num_missions", alldata[j + 5]);
                    insertCommand.Parameters.AddWithValue("@pilot", alldata[j + 6]);
                    insertCommand.Parameters.AddWithValue("@pilot_prereqs", alldata[j + 7]);
                    insertCommand.Parameters.AddWithValue("@cso", alldata[j + 8]);
                    insertCommand.Parameters.AddWithValue("@cso_prereqs", alldata[j + 9]);
                    insertCommand.Parameters.AddWithValue("@sma", alldata[j + 10]);
                    insertCommand.Parameters.AddWithValue("@sma_prereqs", alldata[j + 11]);
                    insertCommand.Parameters.AddWithValue("@lm", alldata[j + 12]);
                    insertCommand.Parameters.AddWithValue("@lm_prereqs", alldata[j + 13]);
                    insertCommand.ExecuteNonQuery();

                    j += 14;
                }

                transaction.Commit();
            }
            catch
            {
                // Any failure also undoes the delete, then the exception is rethrown so no success
                // message is written.
                transaction.Rollback();
                throw;
            }
            finally
            {
                deleteConnection.Dispose();
            }

            Response.Write("<script>alert('Build Updated')</script>");
            // Reached only after a commit; the user goes to the active builds list.
            Response.Write("<script>window.location.href='../SOITable/activesoibuilds.aspx'</script>");
        }
    }
}
