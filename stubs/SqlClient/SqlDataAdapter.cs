// Stands in for SQL Server's System.Data.SqlClient.SqlDataAdapter (Fill only) and hands on to
// SQLite through SqlCommand. Like SQL Server's, Fill needs no open connection.
namespace System.Data.SqlClient
{
    /// <summary>
    /// Unlike the library's SqlDataAdapter, which derives from DbDataAdapter, this class only
    /// implements IDisposable. It cannot be passed where a DbDataAdapter or IDataAdapter is
    /// expected, and its Dispose does nothing.
    /// </summary>
    public class SqlDataAdapter : IDisposable
    {
        public SqlDataAdapter() { }
        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            SelectCommand = new SqlCommand(selectCommandText, selectConnection);
        }
        public SqlDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new SqlConnection(selectConnectionString)) { }

        public SqlCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            using (SqlDataReader r = SelectCommand.ExecuteReader()) return Load(dataTable, r);
        }

        /// <summary>Each result goes into a table "Table", "Table1", ... of the set.</summary>
        public int Fill(DataSet dataSet)
        {
            int rows = 0, n = 0;
            using (SqlDataReader r = SelectCommand.ExecuteReader())
            {
                if (r.FieldCount == 0) return 0;
                do
                {
                    string name = n == 0 ? "Table" : "Table" + n;
                    n++;
                    DataTable t = dataSet.Tables.Contains(name) ? dataSet.Tables[name] : dataSet.Tables.Add(name);
                    rows += Load(t, r);
                } while (r.NextResult());
            }
            return rows;
        }

        public void Dispose() { }

        static int Load(DataTable table, SqlDataReader r)
        {
            int n = r.FieldCount;
            var map = new int[n];
            for (int i = 0; i < n; i++)
            {
                string name = r.GetName(i);
                if (string.IsNullOrEmpty(name)) name = "Column" + (i + 1);
                if (!table.Columns.Contains(name) || ColumnTaken(map, i, table.Columns.IndexOf(name)))
                {
                    string unique = name;
                    for (int k = 1; table.Columns.Contains(unique); k++) unique = name + k;
                    table.Columns.Add(unique, r.GetFieldType(i));
                    name = unique;
                }
                map[i] = table.Columns.IndexOf(name);
            }
            int rows = 0;
            table.BeginLoadData();
            while (r.Read())
            {
                var values = new object[table.Columns.Count];
                for (int i = 0; i < values.Length; i++) values[i] = null;   // null: the column's default
                for (int i = 0; i < n; i++) values[map[i]] = r.GetValue(i);
                table.LoadDataRow(values, true);
                rows++;
            }
            table.EndLoadData();
            return rows;
        }

        static bool ColumnTaken(int[] map, int upTo, int column)
        {
            for (int i = 0; i < upTo; i++) if (map[i] == column) return true;
            return false;
        }
    }
}
