/*
 * Fills the feedback page's dropdowns and action buttons from the database on each load. Without a
 * UserName in the session it writes a timeout alert and a script redirect to ../Default.aspx, then
 * stops. Otherwise it builds option markup for lessons, feedback types and reactions, each
 * starting with a hidden placeholder, and writes it into Label controls that the page emits as raw
 * HTML. One reaction list is shared by all twenty rating dropdowns. The user's catroles value then
 * decides which buttons appear.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using OfficeOpenXml;
using OfficeOpenXml.Table;

namespace PELVOZA.CAT
{
    public partial class Feedback : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The redirect is done by client script, so the browser leaves only after running it;
            // the return stops the server from building the rest.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            string mybConnString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            // The placeholder has an empty value and is disabled, selected and hidden, so it shows
            // first but cannot be picked again.
            string defaultOption = "<option value='' disabled selected hidden>";

            List<string> options = new List<string>();
            options.Add(defaultOption + "Select a lesson</option>");
            SqlConnection myConnectionx = new SqlConnection(mybConnString);
            myConnectionx.Open();
            // Lessons with MP equal to 1 or status equal to 2 are left out, and the rest are
            // ordered by lesson number.
            SqlCommand cmd2 = new SqlCommand("SELECT * from Lesson where (MP != 1) and (status != 2) order by LESSNUMBER");
            cmd2.Connection = myConnectionx;
            SqlDataReader reader2 = cmd2.ExecuteReader();
            while (reader2.Read())
            {
                string lessid = reader2["lessid"].ToString();
                string lessnumber = reader2["LESSNUMBER"].ToString();
                string lesstitle = reader2["LESSTITLE"].ToString();
                string mediaiku = reader2["MEDIAIku"].ToString();
                // The option value is lessid, and each lesson's MEDIAIku value is carried in a
                // data-mediaiku attribute on its option.
                options.Add("<option data-mediaiku='" + mediaiku + "' value='" + lessid + "'>" + Server.HtmlEncode(lessnumber) + " | " + Server.HtmlEncode(lesstitle) + "</option>");
            }
            myConnectionx.Dispose();
            lessidOpts.Text = string.Join("", options.ToArray());

            // The list is cleared and reused for each dropdown, so each one starts with its own
            // placeholder.
            options.Clear();
            options.Add(defaultOption + "Select feedback type</option>");
            SqlConnection myConnectiony = new SqlConnection(mybConnString);
            myConnectiony.Open();
            SqlCommand cmd3 = new SqlCommand("SELECT * from Feedback_Types order by sequence");
            cmd3.Connection = myConnectiony;
            SqlDataReader reader3 = cmd3.ExecuteReader();
            while (reader3.Read())
            {
                string id = reader3["id"].ToString();
                string feedback_type = reader3["feedback_type"].ToString();
                options.Add("<option value='" + id + "'>" + feedback_type + "</option>");
            }
            myConnectiony.Dispose();
            fbtypeOpts.Text = string.Join("", options.ToArray());

            options.Clear();
            options.Add(defaultOption + "Select one</option>");
            SqlConnection myConnectionz = new SqlConnection(mybConnString);
            myConnectionz.Open();
            // Reactions are listed from highest rank to lowest, and the rank itself is the
            // submitted value.
            SqlCommand cmd4 = new SqlCommand("SELECT * from Feedback_Reactions order by rank desc");
            cmd4.Connection = myConnectionz;
            SqlDataReader reader4 = cmd4.ExecuteReader();
            while (reader4.Read())
            {
                string rank = reader4["rank"].ToString();
                string descript = reader4["descript"].ToString();
                options.Add("<option value='" + rank + "'>" + descript + "</option>");
            }
            myConnectionz.Dispose();
            string rxnOpts = string.Join("", options.ToArray());
            // The same markup string is given to all twenty rating dropdowns, so they offer
            // identical choices.
            durationRxnOpts.Text = rxnOpts;
            contentRxnOpts.Text = rxnOpts;
            flowRxnOpts.Text = rxnOpts;
            functltyRxnOpts.Text = rxnOpts;
            incKnowRxnOpts.Text = rxnOpts;
            senseRxnOpts.Text = rxnOpts;
            objvsRxnOpts.Text = rxnOpts;
            accurRxnOpts.Text = rxnOpts;
            engageRxnOpts.Text = rxnOpts;
            needsMMRxnOpts.Text = rxnOpts;
            needsUIRxnOpts.Text = rxnOpts;
            issuesRxnOpts.Text = rxnOpts;
            sgUsedRxnOpts.Text = rxnOpts;
            sgValueRxnOpts.Text = rxnOpts;
            ciStyleRxnOpts.Text = rxnOpts;
            pptValueRxnOpts.Text = rxnOpts;
            pptFitRxnOpts.Text = rxnOpts;
            pptAmtRxnOpts.Text = rxnOpts;
            formatRxnOpts.Text = rxnOpts;
            needAidsRxnOpts.Text = rxnOpts;

            string buttons = "";
            string myid = Session["UserID"].ToString();
            SqlConnection myConnection = new SqlConnection(mybConnString);
            myConnection.Open();
            SqlCommand cmd = new SqlCommand("SELECT * from Members where id=@id");
            cmd.Parameters.AddWithValue("@id", myid);
            cmd.Connection = myConnection;
            SqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                string catroles = reader["catroles"].ToString();
                // catroles "1" or "5" adds New Feedback. Only "1" also adds Edit Row and Delete
                // Row, and any other role gets no buttons.
                if (catroles == "1" || catroles == "5")
                {
                    buttons = "<button class='button' onclick='newfeedback()'>New Feedback</button>&nbsp;";
                }
                if (catroles == "1")
                {
                    buttons += "<button class='button' onclick='editdata()'>Edit Row</button>&nbsp;";
                    buttons += "<button class='button' onclick='deletedata()'>Delete Row</button>&nbsp;";
                }
                // The label is set inside the loop, so if no member row matches the id,
                // buttonsHtml keeps its markup value.
                buttonsHtml.Text = buttons;
            }
            myConnection.Dispose();
        }
    }
}
