// Stand-in for the ACE/Jet OleDb provider (System.Data.OleDb), which does not exist on Linux.
// Fill puts a sheet's rows into a DataTable the way DbDataAdapter.Fill does: sheet columns go to
// the table's columns of the same name (converted to their types), columns the table lacks are
// added, and the filled rows are accepted (unchanged).
using System;
using System.Collections.Generic;

namespace System.Data.OleDb
{
    public class OleDbDataAdapter : IDisposable
    {
        private readonly string selectCommandText;
        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            connection = selectConnection;
        }

        public int Fill(DataTable dataTable)
        {
            ExcelSheet sheet = connection.FindSheet(selectCommandText);
            var columns = new List<DataColumn>();
            for (int c = 0; c < sheet.Columns.Count; c++)
            {
                string name = sheet.Columns[c];
                DataColumn column = dataTable.Columns[name];
                if (column == null)
                    column = dataTable.Columns.Add(name, ColumnType(sheet, c));
                columns.Add(column);
            }
            foreach (object[] values in sheet.Rows)
            {
                DataRow row = dataTable.NewRow();
                for (int c = 0; c < columns.Count; c++)
                    row[columns[c]] = values[c];
                dataTable.Rows.Add(row);
                row.AcceptChanges();
            }
            return sheet.Rows.Count;
        }

        public void Dispose()
        {
        }

        // The type of the column's values when they all have one, as ACE types a column.
        private static Type ColumnType(ExcelSheet sheet, int c)
        {
            Type type = null;
            foreach (object[] values in sheet.Rows)
            {
                if (values[c] == DBNull.Value)
                    continue;
                if (type == null)
                    type = values[c].GetType();
                else if (type != values[c].GetType())
                    return typeof(object);
            }
            return type ?? typeof(string);
        }
    }
}
