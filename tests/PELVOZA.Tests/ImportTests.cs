/*
 * Builds an .xlsx workbook in memory and uploads it through importdata.aspx, then reads the
 * imported rows straight from the Subtypes table.
 */
using OfficeOpenXml;

namespace PELVOZA.Tests;

public class ImportTests
{
    // An .xlsx workbook with a header row and the given rows.
    public static byte[] Workbook(string[] header, params object[][] rows)
    {
        using var package = new ExcelPackage();
        var sheet = package.Workbook.Worksheets.Add("Sheet1");
        for (int c = 0; c < header.Length; c++) sheet.Cells[1, c + 1].Value = header[c];
        for (int r = 0; r < rows.Length; r++)
            for (int c = 0; c < rows[r].Length; c++) sheet.Cells[r + 2, c + 1].Value = rows[r][c];
        return package.GetAsByteArray();
    }

    [Fact]
    public void SubtypesImportFromExcel()
    {
        var s = new Site();
        string a = Site.Unique("Alpha"), b = Site.Unique("Beta");
        // The page's hidden form fields are sent back with the Upload button, ctl02, so the
        // postback runs the import.
        var fields = Site.Hidden(s.Get("importdata.aspx")).Append(("ctl02", "Upload")).ToArray();
        s.PostFile("importdata.aspx", fields, "FileUpload1", "subtypes.xlsx", Workbook(new[] { "Id", "subtype" }, new object[] { 901, a }, new object[] { 902, b }));
        // Site.Sql gives rows separated by newlines and columns separated by "|".
        Assert.Equal($"901|{a}\n902|{b}", Site.Sql($"select Id, subtype from Subtypes where subtype in ('{a}','{b}') order by Id"));
    }
}
