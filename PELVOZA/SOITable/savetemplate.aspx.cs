/*
 * Takes a posted SOI id and a '~'-separated table and replaces that SOI's template rows with it.
 * The table is read in rows of 14 fields: day, lesson id, duration, prebrief, postbrief, mission
 * count, then four pairs of role value and prereqs. It must pass three checks: a day "1" exists,
 * days never decrease, and the first row has no prereqs. Empty prereqs are turned into "None", and
 * any failure writes an alert and sends the browser back. The delete of the old template and the
 * inserts of the new rows share one transaction on one connection, so either the whole new
 * template is stored or the old one stays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Specialized;

namespace PELVOZA.SOITable
{
    public partial class savetemplate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //Save the data
            NameValueCollection q = Request.Form;

            var templatesoiid = q["templatesoiid"];
            var tabledata = q["templatetabledata"];

            //Error handling to ensure that there IS an soi id
            if (templatesoiid == "")
            {
                // An empty SOI id stops here with an alert and a redirect; no template is touched.
                Response.Write("<script>alert('Error: No SOI!')</script>");
                Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx'</script>");
            }
            else
            {
                char delimiter = '~';
                // Field count is delimiters plus one, and rows are that count divided by 14 with
                // integer division. For example, 42 fields make 3 rows; 44 fields also make 3, and
                // the two extra fields are ignored.
                int num = tabledata.Count(f => f == delimiter);
                num++;
                int items2 = num / 14;
                string[] s = new string[] { "" };
                s = tabledata.Split('~');

                List<string> arr = new List<string>();
                int i = 1;
                int j = 0;
                // Gathers the day field of each row from offsets 0, 14, 28 and so on.
                while (i <= items2)
                {
                    var x = s[j];
                    arr.Add(x);
                    j = j + 14;
                    i++;
                }

                // The following check looks for the exact string "1" anywhere among the days, not
                // only in the first row.
                string[] newarr = arr.ToArray();

                //Error Handling: Ensure there is a row 1 with Day 1 in it
                if (!newarr.Contains("1"))
                {
                    Response.Write("<script>alert('Error: The first row must be Day 1!')</script>");
                    ScriptManager.RegisterStartupScript(this.Page, GetType(), "goBackJS", " window.history.back();", true);
                }
                else
                {
                    //Error Handling: Ensure that the days are in numerical order
                    for (int count = 0; count < newarr.Length; count++)
                    {
                        if (count != 0)
                        {
                            // Each day must be at least the previous one: 1,2,2 passes, while 2,1
                            // fails. int.Parse throws on a non-numeric day.
                            int currentvalue = int.Parse(newarr[count]);
                            int lastvalue = int.Parse(newarr[count - 1]);
                            if (currentvalue < lastvalue)
                            {
                                Response.Write("<script>alert('Error: Your days are not in numerical order!')</script>");
                                ScriptManager.RegisterStartupScript(this.Page, GetType(), "goBackJS", " window.history.back();", true);
                                return;
                            }
                        }
                    }

                    // Walks the rows again; prereqs sit at offsets 7, 9, 11 and 13 of each row.
                    int i2 = 1;
                    int j2 = 0;
                    while (i2 <= items2)
                    {
                        //Error Handling: Change empty prereq values to "None"
                        if (s[j2 + 7] == "")
                        {
                            // The change is made in s itself, so the insert stores "None" for a
                            // blank prereq.
                            s[j2 + 7] = "None";
                        }
                        if (s[j2 + 9] == "")
                        {
                            s[j2 + 9] = "None";
                        }
                        if (s[j2 + 11] == "")
                        {
                            s[j2 + 11] = "None";
                        }
                        if (s[j2 + 13] == "")
                        {
                            s[j2 + 13] = "None";
                        }

                        //Error Handling: Ensure that no prereqs are defined in row 1
                        if (i2 == 1)
                        {
                            // Only the first row by position is checked, whatever its day value.
                            if (s[j2 + 7] != "None" || s[j2 + 9] != "None" || s[j2 + 11] != "None" || s[j2 + 13] != "None")
                            {
                                Response.Write("<script>alert('Error: You cannot select Prereqs on the first row!')</script>");
                                ScriptManager.RegisterStartupScript(this.Page, GetType(), "goBackJS", " window.history.back();", true);
                                return;
                            }
                        }
                        j2 = j2 + 14;
                        i2++;
                    }

                    string conn4 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

                    //Check if the soi already has a template
                    SqlConnection callconn3 = new SqlConnection(conn4);
                    callconn3.Open();
                    // This query only checks whether the SOI already has template rows; its reader
                    // is used solely for HasRows.
                    SqlCommand callcmd3 = new SqlCommand("SELECT top 1 * from Builds_templates where soiid=@soiid");
                    callcmd3.Parameters.AddWithValue("@soiid", templatesoiid);
                    callcmd3.Connection = callconn3;
                    SqlDataReader callrdr3 = callcmd3.ExecuteReader();

                    SqlConnection saveconn = new SqlConnection(conn4);
                    saveconn.Open();
                    // The delete and all inserts run inside this transaction, so a failure partway
                    // leaves the earlier template in place.
                    SqlTransaction savetran = saveconn.BeginTransaction();
                    try
                    {
                        // The delete is issued only when the existence check found at least one
                        // row.
                        if (callrdr3.HasRows == true)
                        {
                            SqlCommand deletecmd = new SqlCommand("DELETE FROM Builds_templates WHERE soiid=@soiid", saveconn, savetran);
                            deletecmd.Parameters.AddWithValue("@soiid", templatesoiid);
                            deletecmd.ExecuteNonQuery();
                        }
                        callconn3.Dispose();



                        //Save row
                        int k = 1;
                        int l = 0;

                        while (k <= items2)
                        {
                            var day = s[l];
                            arr.Add(day);
                            var lessid = s[l + 1];

                            //Dose day fix
                            if (s[l + 2] == "R")
                            {
                                s[l + 2] = "0";
                            }

                            //Prebrief fix
                            if (s[l + 3] == "R")
                            {
                                s[l + 3] = "0";
                            }

                            //Postbrief fix
                            if (s[l + 4] == "R")
                            {
                                s[l + 4] = "0";
                            }

                            // A command on a connection with a pending transaction must be given
                            // that transaction, so every insert passes savetran.
                            SqlCommand cmd3 = new SqlCommand("insert into Builds_templates (soiid, row_number, day, lessid, duration, prebrief, postbrief, num_missions, pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs) values (@soiid,@row_number,@day,@lessid,@duration,@prebrief,@postbrief,@num_missions,@pilot,@pilot_prereqs,@cso,@cso_prereqs,@sma,@sma_prereqs,@lm,@lm_prereqs)", saveconn, savetran);
                            cmd3.Parameters.AddWithValue("@soiid", templatesoiid);
                            // row_number is the position in the submitted table, counting from 1,
                            // not the day.
                            cmd3.Parameters.AddWithValue("@row_number", k);
                            cmd3.Parameters.AddWithValue("@day", day);
                            cmd3.Parameters.AddWithValue("@lessid", lessid);
                            cmd3.Parameters.AddWithValue("@duration", s[l + 2]);
                            cmd3.Parameters.AddWithValue("@prebrief", s[l + 3]);
                            cmd3.Parameters.AddWithValue("@postbrief", s[l + 4]);
                            cmd3.Parameters.AddWithValue("@num_missions", s[l + 5]);
                            cmd3.Parameters.AddWithValue("@pilot", s[l + 6]);
                            cmd3.Parameters.AddWithValue("@pilot_prereqs", s[l + 7]);
                            cmd3.Parameters.AddWithValue("@cso", s[l + 8]);
                            cmd3.Parameters.AddWithValue("@cso_prereqs", s[l + 9]);
                            cmd3.Parameters.AddWithValue("@sma", s[l + 10]);
                            cmd3.Parameters.AddWithValue("@sma_prereqs", s[l + 11]);
                            cmd3.Parameters.AddWithValue("@lm", s[l + 12]);
                            cmd3.Parameters.AddWithValue("@lm_prereqs", s[l + 13]);

                            cmd3.ExecuteNonQuery();
                            // Steps to the next row's 14 fields.
                            l = l + 14;
                            k++;
                        }
                        // The commit comes only after every row is inserted. If anything throws
                        // first, the finally block disposes the connection with the transaction
                        // uncommitted, which rolls back both the delete and the inserts.
                        savetran.Commit();
                    }
                    finally
                    {
                        saveconn.Dispose();
                    }
                    Response.Write("<script>alert('Template Saved')</script>");
                    // After the success alert, the browser returns to the new SOI table page
                    // rather than the builds list.
                    Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx'</script>");
                }
            }
        }
    }
}
