/*
 * Takes a posted SOI id and a '~'-separated table, checks it, and stores it as a new build. The
 * table is read in rows of 14 fields: day, lesson id, duration, prebrief, postbrief, mission
 * count, then four pairs of role value and prereqs (pilot, cso, sma, lm). Three checks run in
 * order: some row must have day "1", days must never decrease, and the first row may have no
 * prereqs, with empty prereqs turned into "None". Each failure writes an alert and sends the
 * browser back. When all checks pass, one Builds row is inserted, then one Builds_list row per
 * table row, and the browser goes to the active builds page.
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
    public partial class savetabledata : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //Save the data
            NameValueCollection q = Request.Form;

            var soiid = q["soiid"];
            var tabledata = q["tabledata"];

            //Error handling to ensure that there IS an soi id
            if (soiid == "")
            {
                // An empty SOI id ends the request here with an alert and a redirect, and nothing
                // is written.
                Response.Write("<script>alert('Error: No SOI!')</script>");
                Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx'</script>");
            }
            else
            {
                char delimiter = '~';
                // Field count is delimiters plus one, and rows are that count divided by 14 using
                // integer division. For example, 27 tildes give 28 fields and 2 rows; 30 fields
                // also give 2 rows, and the last two fields are ignored.
                int num = tabledata.Count(f => f == delimiter);
                num++;
                int items2 = num / 14;
                string[] s = new string[] { "" };
                s = tabledata.Split('~');

                List<string> arr = new List<string>();
                int i = 1;
                int j = 0;
                // Collects each row's first field, the day, from offsets 0, 14, 28 and so on.
                while (i <= items2)
                {
                    var x = s[j];
                    arr.Add(x);
                    j = j + 14;
                    i++;
                }

                // The day-1 check below tests for the exact string "1" anywhere in the day column,
                // not only in the first row, so "01" does not count.
                string[] newarr = arr.ToArray();

                //Error Handling: Ensure there is a row 1 with Day 1 in it
                if (!newarr.Contains("1"))
                {
                    Response.Write("<script>alert('Error: The first row must be Day 1!')</script>");
                    // The startup script sends the browser back to the form after the alert.
                    ScriptManager.RegisterStartupScript(this.Page, GetType(), "goBackJS", " window.history.back();", true);
                }
                else
                {
                    //Error Handling: Ensure that the days are in numerical order
                    for (int count = 0; count < newarr.Length; count++)
                    {
                        // Each day is compared with the one before it, so equal days pass: 1,1,2
                        // is accepted, but 1,3,2 is rejected when 2 follows 3. int.Parse throws if
                        // a day is not a number.
                        if (count != 0)
                        {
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

                    // A second pass over the same rows; the prereq columns sit at offsets 7, 9, 11
                    // and 13.
                    int i2 = 1;
                    int j2 = 0;
                    while (i2 <= items2)
                    {
                        //Error Handling: Change empty prereq values to "None"
                        if (s[j2 + 7] == "")
                        {
                            // The substitution is written back into s, so the insert later stores
                            // "None" rather than an empty string.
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
                            // "First row" means position one in the table, whatever its day value.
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
                    // Needs a UserID in session; it is stored as created_by.
                    var userid = Session["UserID"].ToString();
                    SqlConnection conn1 = new SqlConnection(conn4);
                    // The new build gets status 1, and SCOPE_IDENTITY in the same batch returns
                    // its generated id through ExecuteScalar.
                    SqlCommand cmd = new SqlCommand("insert into Builds (statusid, soiid, created_by, creation_date) values (1,@soiid,@created_by,@creation_date); select SCOPE_IDENTITY()", conn1);
                    cmd.Parameters.AddWithValue("@soiid", soiid);
                    cmd.Parameters.AddWithValue("@created_by", userid);
                    // The date is sent as text formatted by the server's current culture.
                    cmd.Parameters.AddWithValue("@creation_date", DateTime.Now.ToString());
                    conn1.Open();
                    var newbuildid = cmd.ExecuteScalar();
                    conn1.Dispose();

                    string buildid = "";
                    //Get Build id
                    SqlConnection callconn2 = new SqlConnection(conn4);
                    callconn2.Open();
                    // Reads the row back by the returned id to get buildid as a string; buildid
                    // stays empty if no row is found.
                    SqlCommand callcmd2 = new SqlCommand("SELECT top 1 * from Builds where id = @id order by id desc");
                    callcmd2.Parameters.AddWithValue("@id", newbuildid);
                    callcmd2.Connection = callconn2;
                    SqlDataReader callrdr2 = callcmd2.ExecuteReader();
                    while (callrdr2.Read())
                    {
                        buildid = callrdr2["id"].ToString();
                    }
                    callconn2.Dispose();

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
                            // An "R" in duration, prebrief or postbrief is stored as "0".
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

                        SqlConnection conn2 = new SqlConnection(conn4);
                        SqlCommand cmd3 = new SqlCommand("insert into Builds_list (buildid, row_number, day, lessid, duration, prebrief, postbrief, num_missions, pilot, pilot_prereqs, cso, cso_prereqs, sma, sma_prereqs, lm, lm_prereqs) values (@buildid,@row_number,@day,@lessid,@duration,@prebrief,@postbrief,@num_missions,@pilot,@pilot_prereqs,@cso,@cso_prereqs,@sma,@sma_prereqs,@lm,@lm_prereqs)", conn2);
                        cmd3.Parameters.AddWithValue("@buildid", buildid);
                        // row_number is the row's position, counting from 1, not its day value.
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

                        conn2.Open();
                        cmd3.ExecuteNonQuery();
                        conn2.Dispose();
                        // Moves on to the next row's 14 fields.
                        l = l + 14;
                        k++;
                    }
                    Response.Write("<script>alert('New Build Added')</script>");
                    // After the success alert, the browser goes to the active builds list.
                    Response.Write("<script>window.location.href='../SOITable/activesoibuilds.aspx'</script>");
                }
            }
        }
    }
}
