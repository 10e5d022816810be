/*
 * Builds the admin task list and the task-group dropdown options. After the usual session and role
 * check, it reads Smartsheet_Tasks ordered by tasknumber. For each task it opens a second
 * connection to find the Smartsheet_Phases row whose id equals the task's taskgroup, and that
 * row's phasename becomes the group name shown in the row. The rows go into Label1. A separate
 * query over Smartsheet_Phases then builds an option list, headed by an empty placeholder, which
 * is assigned to both Label2 and Label3.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.admin.smartsheet
{
    public partial class Tasks : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;

            }
            else
            {
                // A null UserRole alongside a set UserName makes this throw.
                string UserRole = Session["UserRole"].ToString();
                if (UserRole != "1")
                {

                    Response.Write("<script>alert('Access Denied')</script>");
                    Response.Write("<script>window.location.href='../Default.aspx'</script>");
                    return;
                }
            }




            string varservices = "";



            string strcon = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(strcon);
            myConnection.Open();
            SqlCommand cmd = new SqlCommand("SELECT * from Smartsheet_Tasks order by tasknumber");
            cmd.Connection = myConnection;
            SqlDataReader myReader = cmd.ExecuteReader();
            while (myReader.Read())
            {


                string id = myReader["id"].ToString();
                string tasknumber = myReader["tasknumber"].ToString();
                string taskname = myReader["taskname"].ToString();
                string taskgroup = myReader["taskgroup"].ToString();

                // This stays empty when no phase matches, so a task whose taskgroup is blank or
                // points to a deleted phase shows an empty group cell.
                string taskgrpname = "";
                //get task group name

                SqlConnection Connection1 = new SqlConnection(strcon);
                // A separate connection is needed because myReader still holds myConnection busy,
                // and a second open reader on the same connection fails unless multiple active
                // result sets are enabled.
                Connection1.Open();
                SqlCommand command1 = new SqlCommand("SELECT * from Smartsheet_Phases where id=@id");
                // The taskgroup text is bound as the id value, leaving the database to compare it
                // with the id column.
                command1.Parameters.AddWithValue("@id", taskgroup);
                command1.Connection = Connection1;
                SqlDataReader myReader1 = command1.ExecuteReader();
                // If several phase rows matched, the last one read would win.
                while (myReader1.Read())
                {
                    string phaseid = myReader1["id"].ToString();
                    string groupname = myReader1["phasename"].ToString();
                    taskgrpname = groupname;
                }
                // The lookup connection is disposed on each pass, so one is opened and closed per
                // task row.
                Connection1.Dispose();



                // The hidden cells carry the raw taskgroup id and the task id alongside the
                // visible number, name and group name.
                varservices = varservices + "<tr><td>" + HttpUtility.HtmlEncode(tasknumber) + "</td><td>" + HttpUtility.HtmlEncode(taskname) + "</td><td>" + HttpUtility.HtmlEncode(taskgrpname) + "</td><td style='display: none'>" + HttpUtility.HtmlEncode(taskgroup) + "</td><td style='display: none'>" + HttpUtility.HtmlEncode(id) + "</td></tr>";

            }
            myConnection.Dispose();


            Label1.Text = varservices;


            //populate dropdowns


            string ddgroups = "";
            // The placeholder has an empty value, so leaving it selected posts an empty taskgroup.
            ddgroups += "<option value=''>Select Task Group</option>";
            SqlConnection myConnection2 = new SqlConnection(strcon);
            myConnection2.Open();
            SqlCommand cmd2 = new SqlCommand("SELECT * from Smartsheet_Phases order by id");
            cmd2.Connection = myConnection2;
            SqlDataReader myReader2 = cmd2.ExecuteReader();
            while (myReader2.Read())
            {
                string groupid = myReader2["id"].ToString();
                string groupname = myReader2["phasename"].ToString();
                // Only the group name is HTML-encoded; the id goes into the value attribute as
                // read.
                ddgroups = ddgroups + "<option value='" + groupid + "'>" + HttpUtility.HtmlEncode(groupname) + "</option>";
            }
            myConnection2.Dispose();

            // Label2 and Label3 receive identical option lists, built from a single query.
            Label2.Text = ddgroups;
            Label3.Text = ddgroups;
        }
    }
}
