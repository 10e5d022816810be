/*
 * Updates one FEEDBACK row from a posted form, building the UPDATE statement at run time. The
 * lesson id, date, type and comments are always written. Each of the 21 rating fields in
 * feedbackinputs is added only when the form sends a non-empty value for it, so a blank field
 * keeps its stored value. The SQL fragments and their parameters are collected in two parallel
 * lists, joined, and run on one connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Collections.Specialized;
using System.Data.SqlClient;
namespace PELVOZA.CAT
{
    public partial class editFeedback : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection frmrequest = Request.Form;
            string editid = frmrequest["fbid"];
            string lessid = frmrequest["lessid"];

            string feedbackdate = frmrequest["feedback_date"];
     


            string feedbacktype = frmrequest["feedback_type"];
            string comments = frmrequest["comments"];

            // Each name is used three ways at once: as the form field name, the column name and
            // the parameter name. All three must match.
            string[] feedbackinputs =
                {
                   "duration_rxn",
                    "duration_sugg",
                    "content_rxn",
                    "flow_rxn",
                    "functlty_rxn",
                    "inc_know_rxn",
                    "sense_rxn",
                    "objectvs_rxn",
                    "accuracy_rxn",
                    "engaging_rxn",
                    "needs_mm_rxn",
                    "needs_ui_rxn",
                    "issues_rxn",
                    "sg_used_rxn",
                    "sg_value_rxn",
                    "ci_style_rxn",
                    "ppt_value_rxn",
                    "ppt_fit_rxn",
                    "ppt_amt_rxn",
                    "format_rxn",
                    "need_aids_rxn"
                };
            List<string> feedbackvalues = new List<string>();
            List<SqlParameter> feedbackparams = new List<SqlParameter>();
            // The first fragment carries the UPDATE and SET keywords plus the fixed columns. Every
            // later fragment is appended after a comma.
            feedbackvalues.Add("UPDATE FEEDBACK SET lessid=@lessid,feedback_date=@feedback_date,feedback_type=@feedback_type");
            feedbackparams.Add(new SqlParameter("@lessid", lessid));
            feedbackparams.Add(new SqlParameter("@feedback_date", feedbackdate));
            feedbackparams.Add(new SqlParameter("@feedback_type", feedbacktype));

            for (int b = 0; b < feedbackinputs.Length; b++)
            {
                string targetitem = feedbackinputs[b];
                string returneditem = frmrequest[targetitem];
                // Null or empty values are skipped, so an unanswered field does not overwrite its
                // column with an empty string.
                if (!string.IsNullOrEmpty(returneditem))
                {
                    // Column names placed into the SQL text come only from the fixed array, never
                    // from the request. The posted value is bound as a parameter.
                    feedbackvalues.Add(targetitem + "=@" + targetitem);
                    feedbackparams.Add(new SqlParameter("@" + targetitem, returneditem));
                }
            }

            // The comments assignment and the WHERE clause share the last fragment, so they always
            // follow the optional columns. For example, if only flow_rxn is posted, the text
            // becomes "UPDATE FEEDBACK SET
            // lessid=@lessid,feedback_date=@feedback_date,feedback_type=@feedback_type,flow_rxn=@flow_rxn,comments=@comments
            // where id=@id".
            feedbackvalues.Add("comments=@comments where id=@id");
            feedbackparams.Add(new SqlParameter("@comments", comments));
            feedbackparams.Add(new SqlParameter("@id", editid));
            string connetionString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection cnn = new SqlConnection(connetionString);
            string feedbackcombined = string.Join(",", feedbackvalues.ToArray());
            SqlCommand cmdcrdnml = new SqlCommand(feedbackcombined, cnn);
            cmdcrdnml.Parameters.AddRange(feedbackparams.ToArray());
            // The finally block disposes the connection even when Open or the update throws. The
            // exception still propagates, so the success script is not written.
            try
            {
                cnn.Open();
                int result = cmdcrdnml.ExecuteNonQuery();
            }
            finally
            {
                cnn.Dispose();
            }
            Response.Write("<script>alert('Feedback Updated')</script>");
            Response.Write("<script>window.location.href='../CAT/Feedback.aspx'</script>");

        }
    }

}
