/*
 * Deletes one row from a build's schedule or from an SOI template and closes the gap it leaves in
 * the row numbering. The type query value picks the table: "build" uses Builds_list grouped by
 * buildid, and anything else uses Builds_templates grouped by soiid. The selected row's row_number
 * is read first, every later row in the same group is moved up by one, and only then is the row
 * itself deleted, each step on its own connection with no transaction. The browser is then sent
 * back to the matching editor page by a written script.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELVOZA.SOITable
{
    public partial class deletelesson : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a logged-in session the page writes an alert and a script redirect to the
            // start page, and stops before touching the database.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            string id = Request.QueryString["selid"];
            string type = Request.QueryString["type"];
            string buildid = ""; string soiid = "";
            // Only one group key is read; the other stays empty, and each branch below uses just
            // its own key.
            if(type == "build")
            {
                buildid = Request.QueryString["buildid"];
            } else
            {
                soiid = Request.QueryString["soiid"];
            }
            // Stays empty when selid matches no row, which becomes a threshold that renumbers
            // nothing.
            string whererow = "";
            string connectionstring;
            connectionstring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            if (type == "build")
            {
                using (SqlConnection connection = new SqlConnection(connectionstring))
                {
                    SqlCommand command = new SqlCommand("SELECT * from Builds_list where id=@id");
                    command.Parameters.AddWithValue("@id", id);
                    command.Connection = connection;
                    connection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    // If more than one row matched, the last row read wins.
                    while (reader.Read())
                    {
                        whererow = reader["row_number"].ToString();
                    }
                    connection.Dispose();
                }
            } else
            {
                using (SqlConnection connection = new SqlConnection(connectionstring))
                {
                    SqlCommand command = new SqlCommand("SELECT * from Builds_templates where id=@id");
                    command.Parameters.AddWithValue("@id", id);
                    command.Connection = connection;
                    connection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        whererow = reader["row_number"].ToString();
                    }
                    connection.Dispose();
                }
            }

            // A missing row maps to int.MaxValue, so no rownumint can exceed it and no row is
            // renumbered; otherwise the stored row_number must parse as an integer.
            int whererowint = whererow == "" ? int.MaxValue : int.Parse(whererow);
            
            // update row numbers
            if(type == "build")
            {
                using (SqlConnection connection = new SqlConnection(connectionstring))
                { 
                    SqlCommand command = new SqlCommand("SELECT * from Builds_list where buildid=@buildid");
                    command.Parameters.AddWithValue("@buildid", buildid);
                    command.Connection = connection;
                    connection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    // Rows are shifted while the reader is still open. Example: deleting row 3 of
                    // rows 1 to 5 leaves row 3 itself alone and turns rows 4 and 5 into 3 and 4,
                    // so after the delete the numbers run 1 to 4 again.
                    while (reader.Read())
                    {
                        var id1 = reader["id"].ToString();
                        var rownum = reader["row_number"].ToString();
                        int rownumint = int.Parse(rownum);
                        int rownumnew = 0;

                        if (rownumint > whererowint)
                        {
                            rownumnew = rownumint - 1;

                            // The update runs on a separate connection, leaving the outer one to
                            // the open reader.
                            using (SqlConnection connectionupdate = new SqlConnection(connectionstring))
                            {
                                SqlCommand commanddatarow = new SqlCommand("UPDATE Builds_list set row_number=@rownum WHERE id=@id", connectionupdate);
                                commanddatarow.Parameters.AddWithValue("@rownum", rownumnew);
                                commanddatarow.Parameters.AddWithValue("@id", id1);
                                connectionupdate.Open();
                                commanddatarow.ExecuteNonQuery();
                                connectionupdate.Dispose();
                            }
                        }
                    }
                    connection.Dispose();
                }
            } else
            {
                using (SqlConnection connection = new SqlConnection(connectionstring))
                {
                    SqlCommand command = new SqlCommand("SELECT * from Builds_templates where soiid=@soiid");
                    command.Parameters.AddWithValue("@soiid", soiid);
                    command.Connection = connection;
                    connection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    // Same shift as the build branch, limited to rows of this soiid in the
                    // template table.
                    while (reader.Read())
                    {
                        var id1 = reader["id"].ToString();
                        var rownum = reader["row_number"].ToString();
                        int rownumint = int.Parse(rownum);
                        int rownumnew = 0;

                        if (rownumint > whererowint)
                        {
                            rownumnew = rownumint - 1;

                            using (SqlConnection connectionupdate = new SqlConnection(connectionstring))
                            {
                                SqlCommand commanddatarow = new SqlCommand("UPDATE Builds_templates set row_number=@rownum WHERE id=@id", connectionupdate);
                                commanddatarow.Parameters.AddWithValue("@rownum", rownumnew);
                                commanddatarow.Parameters.AddWithValue("@id", id1);
                                connectionupdate.Open();
                                commanddatarow.ExecuteNonQuery();
                                connectionupdate.Dispose();
                            }
                        }
                    }
                    connection.Dispose();
                }
            }


            // The delete runs after renumbering; the deleted row kept its number during the shift
            // because only numbers greater than it were changed.
            if(type == "build")
            {
                // delete row
                SqlConnection deleteConnection1 = new SqlConnection(connectionstring);
                SqlCommand deleteCommand1 = new SqlCommand("DELETE FROM Builds_list WHERE ID=@id", deleteConnection1);
                deleteCommand1.Parameters.AddWithValue("@id", id);
                deleteConnection1.Open();
                deleteCommand1.ExecuteNonQuery();
                deleteConnection1.Dispose();

                Response.Write("<script>alert('Row Deleted')</script>");
                // The buildid is URL-encoded and then escaped for a single-quoted JavaScript
                // string so it fits inside the written script.
                Response.Write("<script>window.location.href='../SOITable/editsoitable.aspx?buildid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(buildid)) + "'</script>");
                return;
            } else
            {
                // delete row
                SqlConnection deleteConnection = new SqlConnection(connectionstring);
                SqlCommand deleteCommand = new SqlCommand("DELETE FROM Builds_templates WHERE ID=@id", deleteConnection);
                deleteCommand.Parameters.AddWithValue("@id", id);
                deleteConnection.Open();
                deleteCommand.ExecuteNonQuery();
                deleteConnection.Dispose();

                Response.Write("<script>alert('Row Deleted')</script>");
                // Returns to the template editor for the same soiid.
                Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(soiid)) + "'</script>");
            }

            


            return;
        }
    }
}
