/*
 * Inserts one Feedback row from a posted form, naming in the insert only those optional rating
 * fields that arrived with a value. It builds the column list and the matching placeholder list in
 * one pass and adds a SqlParameter for each field it includes. It then runs the insert and writes
 * script that alerts and sends the browser to Feedback.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class AddFeedback : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Collections.Specialized.NameValueCollection coll = Request.Form;
            String lessid = coll["lessid"];
            String feedback_date = coll["feedback_date"];
            String feedback_type = coll["feedback_type"];
            String comments = coll["comments"];
            // The 21 optional field names. Each one is also the column name and, with an @ prefix,
            // the parameter name, so a posted field is stored only if its name appears here.
            String[] formElementNames = { "duration_rxn", "duration_sugg", "content_rxn", "flow_rxn", "functlty_rxn", "inc_know_rxn", "sense_rxn", "objectvs_rxn", "accuracy_rxn", "engaging_rxn", "needs_mm_rxn", "needs_ui_rxn", "issues_rxn", "sg_used_rxn", "sg_value_rxn", "ci_style_rxn", "ppt_value_rxn", "ppt_fit_rxn", "ppt_amt_rxn", "format_rxn", "need_aids_rxn", };
            System.Collections.Generic.List<string> insertElements = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> insertValues = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> insertParameters = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
            // The pieces in insertElements are later joined with ", ", so this first piece ends
            // without a comma and the column names that follow slot in after it.
            insertElements.Add($"insert into Feedback (lessid, feedback_date, feedback_type");
            for (int j = 0; j < formElementNames.Length; j++)
            {
                string formEl = formElementNames[j];
                // Absent or empty fields are left out of both lists, so their columns are not
                // named in the insert at all. Each column name and its placeholder are added in
                // the same loop pass, which keeps the two lists in matching order.
                if (!string.IsNullOrEmpty(coll[formEl]))
                {
                    insertElements.Add(formEl);
                    insertValues.Add("@" + formEl);
                    insertParameters.Add(new System.Data.SqlClient.SqlParameter("@" + formEl, coll[formEl]));
                }
            }
            // Example: with only duration_rxn and flow_rxn filled, the join yields insert into
            // Feedback (lessid, feedback_date, feedback_type, duration_rxn, flow_rxn, comments)
            // values (@lessid,@feedback_date,@feedback_type, @duration_rxn, @flow_rxn, @comments).
            insertElements.Add("comments) values (@lessid,@feedback_date,@feedback_type");
            insertElements.AddRange(insertValues);
            insertElements.Add("@comments)");
            String connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(connectionString);
            string sqlInsert = String.Join(", ", insertElements.ToArray());
            System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand(sqlInsert, myConnection);
            myCommand2.Parameters.AddWithValue("@lessid", lessid);
            // Only feedback_date is replaced with an empty string when missing; lessid,
            // feedback_type and comments are passed exactly as read.
            myCommand2.Parameters.AddWithValue("@feedback_date", feedback_date ?? String.Empty);
            myCommand2.Parameters.AddWithValue("@feedback_type", feedback_type);
            myCommand2.Parameters.AddWithValue("@comments", comments);
            myCommand2.Parameters.AddRange(insertParameters.ToArray());
            // The finally block disposes the connection whether or not the insert throws; on an
            // exception the alert and redirect below are not written.
            try
            {
                myConnection.Open();
                myCommand2.ExecuteNonQuery();
            }
            finally
            {
                myConnection.Dispose();
            }

            // The alert shows the generated statement text, which holds column names and
            // placeholders but not the submitted values.
            Response.Write($"<script>alert(\"Feedback Added\\nUsed: {sqlInsert}\")</script>");
            Response.Write("<script>window.location.href='../CAT/Feedback.aspx'</script>");
        }
    }
}
