/*
 * Loads rows from an uploaded Excel workbook into the dbo.Subtypes table. Upload accepts only .xls
 * or .xlsx and saves the file under ~/files/ with a random name. It opens the file through OLE DB
 * with the connection string configured for that format and reads the first sheet the provider
 * lists into a DataTable. SqlBulkCopy then writes that table's Id and subtype columns to the
 * database.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OfficeOpenXml;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;

namespace PELVOZA
{
    public class importdata : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.FileUpload FileUpload1;
        

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Upload(object sender, EventArgs e)
        {
            //Retreive FileName and Extension.
            string extension = Path.GetExtension(FileUpload1.PostedFile.FileName).ToLowerInvariant();
            // The extension is lower-cased first, so "REPORT.XLSX" passes. Any other type returns
            // before anything is saved, which also means the switch below always matches one case.
            if (extension != ".xls" && extension != ".xlsx")
            {
                return;
            }
            // The GUID in "N" format is 32 hex digits without hyphens, so each upload gets its own
            // file name and earlier files are not overwritten.
            string filename = Server.MapPath("~/files/") + Guid.NewGuid().ToString("N") + extension;
            FileUpload1.SaveAs(filename);
                string conString = string.Empty;

                //Validate file is xls or xlsx.
                switch (extension)
                {
                    case ".xls": //Excel 97-03.
                        conString = ConfigurationManager.ConnectionStrings["Excel03ConString"].ConnectionString;
                        break;
                    case ".xlsx": //Excel 07 and above.
                        conString = ConfigurationManager.ConnectionStrings["Excel07+ConString"].ConnectionString;
                        break;
                }
            
                // string.Format puts the saved file's full path wherever the configured template
                // has {0}.
                conString = string.Format(conString, filename);
                using (OleDbConnection connExcel = new OleDbConnection(conString))
                {
                    connExcel.Open();
                    // The first row of the provider's table schema names the sheet that is read.
                    // For a workbook with several sheets, that is whichever sheet the provider
                    // lists first.
                    string sheet1 = connExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows[0]["TABLE_NAME"].ToString();
                DataTable dt = new DataTable();
                // Declaring Id as int and subtype as string up front makes Fill convert the
                // sheet's same-named columns to those types.
                dt.Columns.AddRange(new DataColumn[2] { new DataColumn("Id", typeof(int)), new DataColumn("subtype", typeof(string)) });
                using (OleDbDataAdapter oda = new OleDbDataAdapter("SELECT * FROM [" + sheet1 + "]", connExcel))
                {
                    oda.Fill(dt);
                }
                connExcel.Close();
                string consString = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                using (SqlConnection con = new SqlConnection(consString))
                {
                    using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(con))
                    {
                        //Set the database table name.
                        sqlBulkCopy.DestinationTableName = "dbo.Subtypes";

                        //[OPTIONAL]: Map the Excel columns with that of the database table
                        sqlBulkCopy.ColumnMappings.Add("Id", "Id");
                        // With explicit mappings, only Id and subtype are copied, so any other
                        // column that Fill adds is ignored.
                        sqlBulkCopy.ColumnMappings.Add("subtype", "subtype");
                    
                        con.Open();
                        sqlBulkCopy.WriteToServer(dt);
                        con.Close();
                    }
                }


            }
        }
    }
}
