using System;
using System.Collections.Generic;
using System.Configuration;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.IO;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Web.Configuration;

using System.Data.SqlClient;

using System.Data.Sql;

namespace PELVOZA.CAT.Reports
{
    public partial class AuditReport1 : System.Web.UI.Page
    {
        // Lessons (MP not 1) with those of their objectives that no SOIMI2OBJ row links to an MI;
        // a lesson without objectives has one row with the objective cells empty.
        protected void Page_Load(object sender, EventArgs e)
        {
            string fileName = "qryLessObjNoMI_" + Guid.NewGuid().ToString("N") + ".xlsx";
            using (ExcelPackage excel = new ExcelPackage())
            {
                ExcelWorksheet excelWorksheet = excel.Workbook.Worksheets.Add("qryLessObjNoMI");
                var headerRow = new List<string[]>()
                {
                  new string[] { "LESSNUMBER", "LESSTITLE", "LESSREV", "STATUS", "MEDIAlku", "OBJNUMBER", "OBJDESC" }
                };
                string headerRange = "A1:" + Char.ConvertFromUtf32(headerRow[0].Length + 64) + "1";
                excelWorksheet.View.FreezePanes(2, 1);
                ExcelRange header = excelWorksheet.Cells[headerRange];
                header.LoadFromArrays(headerRow);
                header.Style.Fill.PatternType = ExcelFillStyle.Solid;
                header.Style.Fill.BackgroundColor.SetColor(Color.DeepSkyBlue);
                int row_cnt = 2;
                string connStr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
                using (var conn = new SqlConnection(connStr))
                {
                    conn.Open();
                    SqlCommand qry = new SqlCommand("SELECT l.LESSNUMBER, l.LESSTITLE, r.REV as LESSREV, s.STATUS, m.MEDIA as MEDIAlku, o.OBJNUMBER, o.OBJDESC" +
                                                    " FROM LESSON l LEFT JOIN OBJECTIVES o on o.LESSIDfk=l.LESSID LEFT JOIN MEDIAIku m on l.MEDIAIku=m.id LEFT JOIN STATUSIku s on l.STATUS=s.id LEFT JOIN REVIku r on l.LESSREV=r.id" +
                                                    " where l.MP!=1 and (o.OBJID is null or not exists (SELECT * from SOIMI2OBJ so where so.OBJIDFK=o.OBJID)) order by l.LESSID, o.OBJNUMBER");
                    qry.Connection = conn;
                    SqlDataReader rdr = qry.ExecuteReader();
                    while (rdr.Read())
                    {
                        var cellData = new List<object[]>()
                        {
                            new object[] { rdr["LESSNUMBER"].ToString(), rdr["LESSTITLE"].ToString(), rdr["LESSREV"].ToString(), rdr["STATUS"].ToString(),
                                           rdr["MEDIAlku"].ToString(), rdr["OBJNUMBER"].ToString(), rdr["OBJDESC"].ToString() }
                        };
                        excelWorksheet.Cells[row_cnt, 1].LoadFromArrays(cellData);
                        row_cnt++;
                    }
                    excelWorksheet.DefaultColWidth = 15d;
                    excelWorksheet.Column(1).Width = 40d;
                    excelWorksheet.Column(2).Width = 45d;
                    excelWorksheet.Column(7).Width = 120d;
                    excelWorksheet.Column(7).Style.WrapText = true;
                    var excelFile = new FileInfo(Server.MapPath("~/files/" + fileName));
                    excel.SaveAs(excelFile);
                }
            }
            Response.Redirect("../files/" + fileName, false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
