/*
 * Returns the tasks of one task group as plain text for a caller to parse. Smartsheet_Tasks rows
 * whose taskgroup equals the phaseid query value are written in tasknumber order as 'id~taskname|'
 * entries.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.smartsheet
{
    public class gettasks : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string selectid = Request.QueryString["phaseid"];

            string SYNOLOR_WEB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection connection = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING);
            connection.Open();
            SqlCommand mycommand = new SqlCommand("SELECT * from Smartsheet_Tasks where taskgroup=@taskgroup order by tasknumber");
            mycommand.Parameters.AddWithValue("@taskgroup", selectid);
            mycommand.Connection = connection;
            SqlDataReader myreader = mycommand.ExecuteReader();
            while (myreader.Read())
            {
                string id = myreader["id"].ToString();
                string taskname = myreader["taskname"].ToString();
                // The task with id 1 is never listed. Example output: '2~Draft|3~Review|'. A group
                // with no other tasks writes nothing.
                if(id != "1")
                {
                    Response.Write(id + "~" + taskname + "|");
                }
            }
            connection.Dispose();
        }
    }
}
