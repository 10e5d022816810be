/*
 * Imports an uploaded Excel sheet into the MI table and numbers the new rows. Page_Load saves the
 * posted "myfile" under ~/files/ and reads the MIID of the highest-id MI row. It then loads the
 * first sheet's Id and MIDESC columns and bulk-copies them into dbo.MI. Next it reselects the
 * newest rows, equal in number to those imported, and gives them descending MIIDs continuing from
 * the earlier value, each tagged with the posted ctsid. Finally it writes script that shows an
 * alert and redirects to CTS.aspx.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace PELVOZA.CAT
{
    public partial class importMIdata : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            NameValueCollection nvc = Request.Form;
            // ctsid may be null when the form lacks the field; it is then stored as DBNull in
            // CTSIDfk.
            string ctsid = nvc["ctsid"];

            if (Request.Files["myfile"] != null)
            {
                var file = Request.Files["myfile"];
                var fileName = Path.GetFileName(file.FileName);
                var filePath = Server.MapPath("~/files/") + Path.GetFileName(file.FileName);
                string extension = Path.GetExtension(file.FileName).ToLowerInvariant();
                // Any other extension returns silently, so nothing is saved and no response script
                // is written.
                if (extension != ".xls" && extension != ".xlsx")
                {
                    return;
                }
                file.SaveAs(Server.MapPath(Path.Combine("~/files/", fileName)));

                // caid stays 0 when MI is empty; otherwise it holds that row's MIID, and int.Parse
                // throws if that value is not an integer.
                int caid = 0;
                String constring = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                SqlConnection conn = new SqlConnection(constring);
                conn.Open();
                SqlCommand cmd = new SqlCommand("SELECT top 1 * from MI order by id desc");
                cmd.Connection = conn;
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    string DESIGAID = reader["MIID"].ToString();
                    caid = int.Parse(DESIGAID);
                }

                conn.Dispose();


                string conStr = string.Empty;
                switch (extension)
                {
                    case ".xls": //Excel 97-03.
                        conStr = ConfigurationManager.ConnectionStrings["Excel03ConString"]
                                  .ConnectionString;
                        break;
                    case ".xlsx": //Excel 07 and above.
                        conStr = ConfigurationManager.ConnectionStrings["Excel07+ConString"]
                                  .ConnectionString;
                        break;
                }

                int reccount = 0;
                conStr = String.Format(conStr, filePath);
                using (OleDbConnection connExcel =
              new OleDbConnection(conStr))
                {
                    connExcel.Open();
                    // The sheet to import is whatever table name appears in the first row of the
                    // provider's schema listing.
                    var sheet1 = connExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows[0]["TABLE_NAME"].ToString();
                    DataTable dtExcel = new DataTable();
                    // Sheet headers named Id and MIDESC fill these typed columns; other headers
                    // become extra columns that the bulk copy ignores.
                    dtExcel.Columns.AddRange(new DataColumn[2] { new DataColumn("Id", typeof(int)),
                                            new DataColumn("MIDESC", typeof(string)) });
                    using (OleDbDataAdapter oda =
                        new OleDbDataAdapter("SELECT * FROM [" +
                        sheet1 + "]", connExcel))
                    {
                        oda.Fill(dtExcel);
                        // reccount is later used to find the just-inserted rows again by taking
                        // that many highest ids.
                        reccount = dtExcel.Rows.Count;
                    }

                    connExcel.Close();
                    //After reading from Excel file.

                    string constr = ConfigurationManager.
                ConnectionStrings["Database1.mdf"]
                    .ConnectionString;
                    using (SqlConnection con = new
                    SqlConnection(constr))
                    {
                        using (SqlBulkCopy sqlBulkCopy =
                        new SqlBulkCopy(con))
                        {
                            //Set the database table name.
                            sqlBulkCopy.DestinationTableName = "dbo.MI";
                            //Map the Excel columns with that of database table
                            sqlBulkCopy.ColumnMappings.Add("Id", "Id");
                            sqlBulkCopy.ColumnMappings.Add("MIDESC", "MIDESC");

                            con.Open();
                            sqlBulkCopy.WriteToServer(dtExcel);
                            con.Close();
                        }
                    }
                }
                // Example: last MIID 10 and 3 imported rows give 13, so the newest row gets 13,
                // then 12 and 11.
                int finalcount = caid + reccount;


                SqlConnection conn1 = new SqlConnection(constring);
                conn1.Open();

                // This assumes the bulk-copied rows now hold the highest ids in MI.
                SqlCommand cmd1 = new SqlCommand("SELECT top " + reccount.ToString() + " * from MI order by id desc");
                cmd1.Connection = conn1;
                SqlDataReader reader1 = cmd1.ExecuteReader();
                while (reader1.Read())
                {
                    string ordr = reader1["id"].ToString();
                    // A separate connection is needed because conn1 is still busy with the open
                    // reader.
                    SqlConnection conn2 = new SqlConnection(constring);
                    SqlCommand cmd2 = new SqlCommand("UPDATE MI SET MIID=@miid,CTSIDfk=@ctsid where id=@id", conn2);
                    cmd2.Parameters.AddWithValue("@miid", finalcount);
                    cmd2.Parameters.AddWithValue("@ctsid", (object)ctsid ?? DBNull.Value);
                    cmd2.Parameters.AddWithValue("@id", ordr);
                    conn2.Open();
                    cmd2.ExecuteNonQuery();
                    conn2.Dispose();
                    finalcount--;
                }
                conn1.Dispose();
                Response.Write("<script>alert('Import Successful')</script>");
                // ctsid is JavaScript-encoded because it is placed inside a quoted script string.
                Response.Write("<script>window.location.href='../CAT/CTS.aspx?id=" + HttpUtility.JavaScriptStringEncode(ctsid) + "'</script>");
            }
        }
    }
}
