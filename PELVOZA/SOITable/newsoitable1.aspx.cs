/*
 * Builds the HTML option lists for the SOI table page and saves a new row order for an SOI's
 * template rows. Page_Load runs three queries, each on its own connection: SOI rows go to Label12,
 * and active lessons go to ten labels. Two of those labels get a list that starts with a "Select
 * Lesson" placeholder, and the other eight get the same list without it. btnSave_Click reads two
 * comma-separated lists from the rowindex and newrow inputs and pairs them by position. It first
 * looks up every row's id by its old number and only then writes the new numbers. Finally it
 * redirects back to newsoitable.aspx for the same soiid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace PELVOZA.SOITable
{
    public partial class newsoitable1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //Query for and add SOI & Lessons Dropdowns
            string loadquery2 = "";
            string loadquery3 = "";
            // The placeholder is added before the loop so it is always the first option, with
            // value 0.
            loadquery3 += "<option value='0'>Select SOI</option>";
            string conn = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            SqlConnection callconn = new SqlConnection(conn);
            callconn.Open();
            SqlCommand callcmd = new SqlCommand("SELECT * from SOI order by SOITitle");
            callcmd.Connection = callconn;
            SqlDataReader callrdr = callcmd.ExecuteReader();
            while (callrdr.Read())
            {
                loadquery2 = callrdr["SOIID"].ToString();
                string title = callrdr["SOITitle"].ToString();

                // Titles are HTML-encoded, so a title such as "A&B" shows literally in the
                // dropdown. The SOIID becomes the option value.
                loadquery3 = loadquery3 + "<option value=" + loadquery2 + ">" + HttpUtility.HtmlEncode(title) + "</option>";
            }
            callconn.Dispose();
            // A Label writes its Text into the page without encoding, so the option markup renders
            // as markup.
            Label12.Text = loadquery3;

            string loadquery = "";
            // This lesson placeholder has an empty value, unlike the SOI placeholder's 0.
            loadquery += "<option value=''>Select Lesson</option>";
            SqlConnection callconn1 = new SqlConnection(conn);
            callconn1.Open();
            // Only lessons with status 1 are listed, in LESSNUMBER order.
            SqlCommand callcmd1 = new SqlCommand("SELECT * from Lesson where status=1 order by LESSNUMBER");
            callcmd1.Connection = callconn1;
            SqlDataReader callrdr1 = callcmd1.ExecuteReader();
            while (callrdr1.Read())
            {
                string progid = callrdr1["lessid"].ToString();
                string lessnum = callrdr1["LESSNUMBER"].ToString();
                string lesstitle = callrdr1["LESSTITLE"].ToString();

                // The option text joins number and title with " | ". For example, lesson number 3
                // titled Intro shows as "3 | Intro".
                loadquery = loadquery + "<option value=" + progid + ">" + HttpUtility.HtmlEncode(lessnum) + " | " + HttpUtility.HtmlEncode(lesstitle) + "</option>";
            }
            callconn1.Dispose();
            Label2.Text = loadquery;
            Label7.Text = loadquery;

            // Same query as above; this copy differs only in having no placeholder option.
            string loadquery1 = "";
            SqlConnection callconn2 = new SqlConnection(conn);
            callconn2.Open();
            SqlCommand callcmd2 = new SqlCommand("SELECT * from Lesson where status=1 order by LESSNUMBER");
            callcmd2.Connection = callconn2;
            SqlDataReader callrdr2 = callcmd2.ExecuteReader();
            while (callrdr2.Read())
            {
                string progid = callrdr2["lessid"].ToString();
                string lessnum = callrdr2["LESSNUMBER"].ToString();
                string lesstitle = callrdr2["LESSTITLE"].ToString();

                loadquery1 = loadquery1 + "<option value=" + progid + ">" + HttpUtility.HtmlEncode(lessnum) + " | " + HttpUtility.HtmlEncode(lesstitle) + "</option>";
            }
            callconn2.Dispose();
            Label3.Text = loadquery1;
            Label4.Text = loadquery1;
            Label5.Text = loadquery1;
            Label6.Text = loadquery1;
            Label8.Text = loadquery1;
            Label9.Text = loadquery1;
            Label10.Text = loadquery1;
            Label11.Text = loadquery1;
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            string conn = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
            // The SOI id comes from the query string and scopes both the row lookups and the final
            // redirect.
            string soiid = Request.QueryString["soiid"];
            string rowindex1 = rowindex.Value;
            string newrow1 = newrow.Value;

            // With no row order submitted, nothing is written and the browser is sent back to the
            // table page.
            if(rowindex1 == null || rowindex1 == "")
            {
                // The id is URL-encoded for the query string, then JavaScript-encoded so it fits
                // inside the single-quoted script string.
                Response.Write("<script>window.location.href='../SOITable/newsoitable.aspx?soiid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(soiid)) + "'</script>");
            }
            else
            {
                List<string> rowids = new List<string>();
                List<int> rownumbers = new List<int>();
                // Entries are paired by index: rowindex "1,2" with newrow "2,1" means old row 1
                // becomes 2 and old row 2 becomes 1. int.Parse throws on any non-numeric entry,
                // and newrow needs at least as many entries as rowindex.
                string[] rowindex2 = rowindex1.Split(',');
                string[] newrow2 = newrow1.Split(',');
                for (int i2 = 0; i2 < rowindex2.Length; i2++)
                {
                    int oldvalue = int.Parse(rowindex2[i2]);
                    int newvalue = int.Parse(newrow2[i2]);
                    string rowid = "";
                    SqlConnection callconn = new SqlConnection(conn);
                    callconn.Open();
                    SqlCommand callcmd = new SqlCommand("SELECT * from builds_templates where soiid=@soiid and row_number=@row_number");
                    callcmd.Parameters.AddWithValue("@soiid", soiid);
                    callcmd.Parameters.AddWithValue("@row_number", oldvalue);
                    callcmd.Connection = callconn;
                    SqlDataReader callrdr = callcmd.ExecuteReader();
                    // If several rows share the number, the last id read is kept; if none match,
                    // rowid stays empty.
                    while (callrdr.Read())
                    {
                        rowid = callrdr["id"].ToString();
                    }
                    callconn.Dispose();
                    rowids.Add(rowid);
                    rownumbers.Add(newvalue);
                }

                // Updates start only after every lookup has finished. In the 1,2 to 2,1 swap, ids
                // A (row 1) and B (row 2) are both collected first, then A gets 2 and B gets 1. If
                // the first update ran before the second lookup, the lookup for row 2 would find A
                // instead of B.
                for(int j = 0; j < rowids.Count; j++)
                {
                    SqlConnection conn3 = new SqlConnection(conn);
                    SqlCommand cmd = new SqlCommand("UPDATE builds_templates SET row_number=@row_number where id=@id", conn3);
                    cmd.Parameters.AddWithValue("@row_number", rownumbers[j]);
                    cmd.Parameters.AddWithValue("@id", rowids[j]);
                    conn3.Open();
                    cmd.ExecuteNonQuery();
                    conn3.Dispose();
                }
                // The redirect ends the response, so nothing after it runs.
                Response.Redirect("../SOITable/newsoitable.aspx?soiid=" + soiid, true);
            }
        }
    }
}
