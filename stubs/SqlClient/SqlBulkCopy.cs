// Stands in for SQL Server's System.Data.SqlClient.SqlBulkCopy and hands on to SQLite: the rows
// of a DataTable are inserted in one transaction, through ColumnMappings (source column name to
// destination column name) when given, else by matching names. As SQL Server's does by
// default, it leaves out the identity column (in SQLite: an INTEGER PRIMARY KEY) so that new
// ids are given.
using System.Collections.Generic;
using System.Linq;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlBulkCopy : IDisposable
    {
        readonly SqlConnection connection;

        public SqlBulkCopy(SqlConnection connection) { this.connection = connection; }

        public string DestinationTableName { get; set; }
        public SqlBulkCopyColumnMappingCollection ColumnMappings { get; } = new SqlBulkCopyColumnMappingCollection();

        public void WriteToServer(DataTable table)
        {
            string dest = DestinationTableName.Trim();
            // Only a dbo prefix is stripped; any other schema name stays part of the SQLite table
            // name.
            if (dest.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) dest = dest.Substring(4);
            else if (dest.StartsWith("[dbo].", StringComparison.OrdinalIgnoreCase)) dest = dest.Substring(6);
            dest = dest.Trim('[', ']');

            string path = connection.FilePath;
            SqliteConnection db = SqlitePool.Rent(path);
            try
            {
                List<KeyValuePair<string, string>> columns = TSql.Columns(db, path, dest);
                string identity = Identity(db, dest);
                var pairs = new List<KeyValuePair<DataColumn, KeyValuePair<string, string>>>();
                // Without ColumnMappings the stub pairs columns by name, where the real
                // SqlBulkCopy pairs them by ordinal position, so a DataTable whose column order
                // differs from the table's loads differently there.
                IEnumerable<KeyValuePair<string, string>> wanted = ColumnMappings.Count > 0
                    ? ColumnMappings.Items.Select(m => new KeyValuePair<string, string>(m.SourceColumn, m.DestinationColumn))
                    : table.Columns.Cast<DataColumn>().Select(c => new KeyValuePair<string, string>(c.ColumnName, c.ColumnName));
                foreach (var w in wanted)
                {
                    DataColumn source = table.Columns[w.Key];
                    var target = columns.FirstOrDefault(c => string.Equals(c.Key, w.Value, StringComparison.OrdinalIgnoreCase));
                    if (source == null || target.Key == null)
                        throw new InvalidOperationException("The given ColumnMapping does not match up with any column in the source or destination.");
                    if (!string.Equals(target.Key, identity, StringComparison.OrdinalIgnoreCase))
                        pairs.Add(new KeyValuePair<DataColumn, KeyValuePair<string, string>>(source, target));
                }
                string sql = "INSERT INTO \"" + dest + "\" (" + string.Join(", ", pairs.Select(p => "\"" + p.Value.Key + "\""))
                             + ") VALUES (" + string.Join(", ", pairs.Select((p, i) => "@p" + i)) + ")";
                if (pairs.Count == 0) sql = "INSERT INTO \"" + dest + "\" DEFAULT VALUES";
                SqlitePool.Exec(db, "BEGIN IMMEDIATE");
                try
                {
                    using (SqliteCommand cmd = db.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        foreach (DataRow row in table.Rows)
                        {
                            if (row.RowState == DataRowState.Deleted) continue;
                            cmd.Parameters.Clear();
                            for (int i = 0; i < pairs.Count; i++)
                                cmd.Parameters.Add(new SqliteParameter("@p" + i, SqlValues.ToDb(row[pairs[i].Key], pairs[i].Value.Value)));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    SqlitePool.Exec(db, "COMMIT");
                }
                catch
                {
                    SqlitePool.Exec(db, "ROLLBACK");
                    throw;
                }
            }
            finally { SqlitePool.Return(path, db); }
        }

        /// <summary>The INTEGER PRIMARY KEY column (SQLite's rowid, SQL Server's identity), if any.</summary>
        static string Identity(SqliteConnection db, string table)
        {
            string key = null;
            int keys = 0;
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = "PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")";
                using (SqliteDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        if (Convert.ToInt32(r.GetValue(5)) > 0)
                        {
                            keys++;
                            if (string.Equals(r.GetString(2), "INTEGER", StringComparison.OrdinalIgnoreCase)) key = r.GetString(1);
                        }
            }
            return keys == 1 ? key : null;
        }

        /// <summary>
        /// Close and Dispose do nothing here, since the SQLite connection goes back to the pool at
        /// the end of each WriteToServer.
        /// </summary>
        public void Close() { }
        public void Dispose() { }
    }

    public class SqlBulkCopyColumnMapping
    {
        public SqlBulkCopyColumnMapping(string sourceColumn, string destinationColumn)
        {
            SourceColumn = sourceColumn;
            DestinationColumn = destinationColumn;
        }
        public string SourceColumn { get; set; }
        public string DestinationColumn { get; set; }
    }

    public class SqlBulkCopyColumnMappingCollection
    {
        internal readonly List<SqlBulkCopyColumnMapping> Items = new List<SqlBulkCopyColumnMapping>();
        public int Count { get { return Items.Count; } }
        public SqlBulkCopyColumnMapping Add(string sourceColumn, string destinationColumn)
        {
            var m = new SqlBulkCopyColumnMapping(sourceColumn, destinationColumn);
            Items.Add(m);
            return m;
        }
        public void Clear() { Items.Clear(); }
    }
}
