/*
 * Builds the markup for the reviews page on each load. If the session has no UserName, the page
 * writes a timeout alert and a redirect script and stops. Otherwise it reads lessons and
 * instructor members into option lists in labels, then adds action buttons that depend on the
 * current user's catroles value. Each query opens its own connection from the Database1.mdf
 * connection string and disposes it after reading. Session UserID must also be set, because the
 * role lookup reads it with ToString.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PELVOZA.CAT
{
    public partial class Reviews : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The return skips all database work, so the labels stay empty and the browser runs
            // only the alert and the redirect to the default page.
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }

            #region Populate lesson ID
            string CS = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            List<string> items = new List<string>();
            // The placeholder option has an empty value, so a form left on it posts an empty
            // string.
            items.Add("<option value=''>Select Lesson</option>");
            SqlConnection Conns = new SqlConnection(CS);
            Conns.Open();
            // Only lessons whose MP is not 1 and whose status is not 2 are listed, ordered by
            // LESSNUMBER. Rows with NULL in either column fail these SQL comparisons and are left
            // out as well.
            SqlCommand read = new SqlCommand("SELECT * from Lesson where (MP != 1) and (status != 2) order by LESSNUMBER");
            read.Connection = Conns;
            SqlDataReader sdr = read.ExecuteReader();
            while (sdr.Read())
            {
                string strlessid = sdr["lessid"].ToString();
                string lessnum = sdr["LESSNUMBER"].ToString();
                string lesstitle = sdr["LESSTITLE"].ToString();
                // Each option's value is lessid, and its visible text is "number | title" with
                // both parts HTML-encoded.
                items.Add("<option value='" + strlessid + "'>" + Server.HtmlEncode(lessnum) + " | " + Server.HtmlEncode(lesstitle) + "</option>");
            }
            Conns.Dispose();
            // The same option string goes into two labels, so both lesson dropdowns list the same
            // lessons.
            Label1.Text = Label3.Text = string.Join("", items.ToArray());
            #endregion
            
            #region Populate reviewer

            // Clearing the list is possible because the lesson options were already joined into a
            // string and copied to the labels.
            items.Clear();
            items.Add("<option value=''>Select Instructor</option>");
            SqlConnection Conns1 = new SqlConnection(CS);
            Conns1.Open();
            // Only members with catroles equal to 4 are offered in the instructor list.
            SqlCommand read1 = new SqlCommand("SELECT * from members where catroles=4");
            read1.Connection = Conns1;
            SqlDataReader sdr1 = read1.ExecuteReader();
            while (sdr1.Read())
            {
                string strid = sdr1["id"].ToString();
                string strfname = sdr1["firstname"].ToString();
                string strlname = sdr1["lastname"].ToString();
                string username = sdr1["username"].ToString();
                // Each option's value is the member id, and its text reads "last, first
                // (username)".
                items.Add("<option value='" + strid + "'>" + strlname + ", " + strfname + " (" + username + ")</option>");
            }
            Conns1.Dispose();
            Label2.Text = Label5.Text = string.Join("", items.ToArray());

            #endregion

            #region Ref / Reviewer alternate option
            string strdiv = "";
            string strid2 = Session["UserID"].ToString();
            SqlConnection Conns2 = new SqlConnection(CS);
            Conns2.Open();
            SqlCommand read2 = new SqlCommand("SELECT catroles from Members where id=@id");
            read2.Parameters.AddWithValue("@id", strid2);
            read2.Connection = Conns2;
            SqlDataReader sdr2 = read2.ExecuteReader();
            // Label4 is set only inside this loop, so a user id with no member row gets no
            // buttons.
            while (sdr2.Read())
            {
                string role = sdr2["catroles"].ToString();
                // Roles 1, 2, 4, 5 and 7 get New Review. Role 1 also gets Edit Row and Delete Row,
                // so a role-1 user sees all three buttons.
                if (role == "1" || role == "2" || role == "4" || role == "5" || role == "7")
                {
                    strdiv = strdiv + "<button class='button' onclick='newReview()'>New Review</button>&nbsp;";
                }
                if (role == "1")
                {
                    strdiv = strdiv + "<button class='button' onclick='editData()'>Edit Row</button>&nbsp;";
                    strdiv = strdiv + "<button class='button' onclick='deleteData()'>Delete Row</button>&nbsp;";
                }

                Label4.Text = strdiv;
            }
            Conns2.Dispose();
            #endregion
        }
    }
}
