/*
 * Lists every member whose smartsheet flag is 1 as plain text and marks which of them are assigned
 * to one project progress row. For each member, the row named by selid is read again over a second
 * connection. One 'id~First Last (username)~flag|' entry is written per matching row, with flag 1
 * when the member's id appears in Assigned_To. If selid matches no row, nothing is written.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.smartsheet
{
    public class loadmembers : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string selectid = Request.QueryString["selid"];

            string SYNOLOR_WEB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING);
            connection.Open();
            SqlCommand mycommand = new SqlCommand("SELECT * from MEMBERS where smartsheet=1");
            mycommand.Connection = connection;
            SqlDataReader myreader = mycommand.ExecuteReader();
            while (myreader.Read())
            {
                string id = myreader["id"].ToString();
                string firstname = myreader["firstname"].ToString();
                string lastname = myreader["lastname"].ToString();
                string username = myreader["username"].ToString();

                string SYNOLOR_WEB_CONNECTION_STRING2 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                // The outer reader keeps the first connection busy, so a second connection is
                // opened and closed once per member.
                SqlConnection connection2 = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING2);
                connection2.Open();
                SqlCommand mycommand2 = new SqlCommand("SELECT * from Smartsheet_Project_Progress where id=@id");
                mycommand2.Parameters.AddWithValue("@id", selectid);
                mycommand2.Connection = connection2;
                SqlDataReader myreader2 = mycommand2.ExecuteReader();
                while (myreader2.Read())
                {
                    string assignedto = myreader2["Assigned_To"].ToString();
                    // A comma list is split and searched for an exact id, so '12' does not match
                    // '112'. Example: '3,12' with member 12 gives flag 1.
                    if (assignedto.Contains(','))
                    {
                        Response.Write(id + "~" + firstname + " " + lastname + " (" + username + ")~" + (assignedto.Split(',').Contains(id) ? "1" : "0") + "|");
                    }
                    else if(assignedto == id)
                    {
                        Response.Write(id + "~" + firstname + " " + lastname + " (" + username + ")~1|");
                    }
                    else
                    {
                        Response.Write(id + "~" + firstname + " " + lastname + " (" + username + ")~0|");
                    }
                }
                connection2.Dispose();
            }
            connection.Dispose();
        }
    }
}
