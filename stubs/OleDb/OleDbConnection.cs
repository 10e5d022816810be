// Stand-in for the ACE/Jet OleDb provider (System.Data.OleDb), which does not exist on Linux.
// Opens the workbook named by the connection string's Data Source (.xls or .xlsx) with
// ExcelDataReader and keeps its sheets in memory; HDR in Extended Properties says whether the
// first row holds the column names (ACE's default is YES).
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using ExcelDataReader;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the real OleDbConnection, which needs a Provider keyword and goes through the ACE/Jet
    /// engine, this stub reads only Data Source and the HDR part of Extended Properties and holds
    /// the whole workbook in memory from Open on.
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        private readonly string connectionString;
        private List<ExcelSheet> sheets;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Calling Open again re-reads the file here, where the real class throws on a connection
        /// that is already open.
        /// </summary>
        public void Open()
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string path = builder.ContainsKey("Data Source") ? (string)builder["Data Source"] : "";
            bool header = true;
            if (builder.ContainsKey("Extended Properties"))
            {
                foreach (string part in ((string)builder["Extended Properties"]).Split(';'))
                {
                    string[] pair = part.Split('=');
                    if (pair.Length == 2 && pair[0].Trim().Equals("HDR", StringComparison.OrdinalIgnoreCase))
                        header = !pair[1].Trim().Equals("NO", StringComparison.OrdinalIgnoreCase);
                }
            }

            var read = new List<ExcelSheet>();
            using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var cells = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.GetValue(i);
                        cells.Add(row);
                    }
                    read.Add(new ExcelSheet(reader.Name, cells, header));
                } while (reader.NextResult());
            }
            sheets = read;
        }

        public void Close()
        {
            sheets = null;
        }

        public void Dispose()
        {
            Close();
        }

        // One row per sheet, TABLE_NAME as ACE gives it ("Sheet1$", or 'My Sheet$' when the name
        // has other characters than letters, digits and _), in workbook order.
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // The schema Guid and restrictions are ignored and only TABLE_NAME is given, where the
            // real schema table also carries catalog, schema and type columns.
            var table = new DataTable("Tables");
            table.Columns.Add("TABLE_NAME", typeof(string));
            foreach (ExcelSheet sheet in OpenSheets())
            {
                string name = sheet.Name + "$";
                foreach (char c in sheet.Name)
                {
                    if (!char.IsLetterOrDigit(c) && c != '_')
                    {
                        name = "'" + name + "'";
                        break;
                    }
                }
                table.Rows.Add(name);
            }
            return table;
        }

        // The sheet that "SELECT * FROM [Sheet1$]" names.
        internal ExcelSheet FindSheet(string commandText)
        {
            // Only the text after FROM is taken, as a sheet name: a WHERE clause makes the lookup
            // fail and a column list is ignored, where the real provider runs the SQL.
            int from = commandText.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase);
            string name = from < 0 ? "" : commandText.Substring(from + 6).Trim();
            name = name.Trim('[', ']', ' ').Trim('\'', '"', '`');
            if (name.EndsWith("$"))
                name = name.Substring(0, name.Length - 1);
            foreach (ExcelSheet sheet in OpenSheets())
            {
                if (sheet.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return sheet;
            }
            throw new InvalidOperationException("The Microsoft Access database engine could not find the object '" + name + "$'.");
        }

        private List<ExcelSheet> OpenSheets()
        {
            if (sheets == null)
                throw new InvalidOperationException("The connection is not open.");
            return sheets;
        }
    }

    // One sheet's used range: column names and rows of values (DBNull for empty cells).
    internal class ExcelSheet
    {
        public readonly string Name;
        public readonly List<string> Columns = new List<string>();
        public readonly List<object[]> Rows = new List<object[]>();

        public ExcelSheet(string name, List<object[]> cells, bool header)
        {
            Name = name;
            int firstRow = -1, lastRow = -1, firstCol = int.MaxValue, lastCol = -1;
            for (int r = 0; r < cells.Count; r++)
            {
                for (int c = 0; c < cells[r].Length; c++)
                {
                    if (IsEmpty(cells[r][c]))
                        continue;
                    if (firstRow < 0) firstRow = r;
                    lastRow = r;
                    firstCol = Math.Min(firstCol, c);
                    lastCol = Math.Max(lastCol, c);
                }
            }
            if (firstRow < 0)
                return;

            int width = lastCol - firstCol + 1;
            for (int c = 0; c < width; c++)
            {
                object title = header ? Cell(cells[firstRow], firstCol + c) : DBNull.Value;
                Columns.Add(IsEmpty(title) ? "F" + (c + 1) : title.ToString());
            }
            for (int r = header ? firstRow + 1 : firstRow; r <= lastRow; r++)
            {
                var row = new object[width];
                for (int c = 0; c < width; c++)
                    row[c] = Cell(cells[r], firstCol + c);
                Rows.Add(row);
            }
        }

        private static object Cell(object[] row, int column)
        {
            object value = column < row.Length ? row[column] : null;
            return value ?? DBNull.Value;
        }

        private static bool IsEmpty(object value)
        {
            return value == null || value == DBNull.Value || (value is string && (string)value == "");
        }
    }
}
