using System;
using System.Linq;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.smartsheet
{
    public class loadmembers2 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string selectid = Request.QueryString["selid"];
            int didi = 0;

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
                SqlConnection connection2 = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING2);
                connection2.Open();
                SqlCommand mycommand2 = new SqlCommand("SELECT * from Resources where id=@id");
                mycommand2.Parameters.AddWithValue("@id", selectid);
                mycommand2.Connection = connection2;
                SqlDataReader myreader2 = mycommand2.ExecuteReader();
                while (myreader2.Read())
                {
                    string authorpoc = myreader2["Author_POC"].ToString();
                    if (authorpoc.Contains(','))
                    {
                        var memberarray = authorpoc.Split(',');
                        for (int i = 0; i < memberarray.Length; i++)
                        {
                            if (id == memberarray[i])
                            {
                                Response.Write(id + "~" + firstname + " " + lastname + " (" + username + ")~1|");
                            }
                        }
                        var id2 = "";
                        var firstname2 = "";
                        var lastname2 = "";
                        var username2 = "";
                        string SYNOLOR_WEB_CONNECTION_STRING3 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                        SqlConnection connection3 = new SqlConnection(SYNOLOR_WEB_CONNECTION_STRING3);
                        connection3.Open();
                        SqlCommand mycommand3 = new SqlCommand();
                        var notinparams = new string[memberarray.Length];
                        for (int j = 0; j < memberarray.Length; j++)
                        {
                            notinparams[j] = "@m" + j;
                            mycommand3.Parameters.AddWithValue(notinparams[j], memberarray[j]);
                        }
                        mycommand3.CommandText = "SELECT * from MEMBERS where id NOT IN (" + string.Join(",", notinparams) + ")";
                        mycommand3.Connection = connection3;
                        SqlDataReader myreader3 = mycommand3.ExecuteReader();
                        while (myreader3.Read())
                        {
                            id2 = myreader3["id"].ToString();
                            firstname2 = myreader3["firstname"].ToString();
                            lastname2 = myreader3["lastname"].ToString();
                            username2 = myreader3["username"].ToString();
                        }
                        if (didi == 0 && id2 != "")
                        {
                            Response.Write(id2 + "~" + firstname2 + " " + lastname2 + " (" + username2 + ")~0|");
                            didi = 1;
                        }
                        connection3.Dispose();
                    }
                    else if (authorpoc == id)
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
