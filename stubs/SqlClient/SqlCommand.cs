// Stands in for SQL Server's System.Data.SqlClient.SqlCommand and hands on to SQLite
// (Mono.Data.Sqlite): the T-SQL is rewritten for SQLite (TSql), parameter values are converted
// for the columns they meet (SqlValues), and results are read whole at once so that no SQLite
// statement stays open after the call (readers the pages never close hold no lock).
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlCommand : IDisposable
    {
        public SqlCommand() { }
        public SqlCommand(string cmdText) { CommandText = cmdText; }
        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }
        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection) { Transaction = transaction; }

        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        /// <summary>
        /// CommandType is kept but never read, so StoredProcedure runs CommandText as SQL text
        /// instead of calling a procedure as the real class does.
        /// </summary>
        public CommandType CommandType { get; set; } = CommandType.Text;
        public int CommandTimeout { get; set; } = 30;
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();
        public SqlTransaction Transaction { get; set; }

        public SqlDataReader ExecuteReader()
        {
            int affected;
            return new SqlDataReader(Run(true, out affected), affected);
        }

        public int ExecuteNonQuery()
        {
            int affected;
            Run(false, out affected);
            return affected;
        }

        public object ExecuteScalar()
        {
            int affected;
            List<ResultSet> sets = Run(true, out affected);
            if (sets.Count == 0 || sets[0].Rows.Count == 0) return null;
            return sets[0].Rows[0][0];
        }

        public void Dispose() { }

        List<ResultSet> Run(bool read, out int affected)
        {
            // State is never checked, so a closed connection is not refused here as the real class
            // refuses it.
            if (Connection == null) throw new InvalidOperationException("Connection property has not been initialized.");
            if (string.IsNullOrWhiteSpace(CommandText)) throw new InvalidOperationException("CommandText property has not been initialized");
            string path = Connection.FilePath;
            // The connection's open transaction is used and the command's own Transaction property
            // is ignored; the real class throws when they do not match.
            SqlTransaction held = Connection.Transaction;
            SqliteConnection db = held != null ? held.Db : SqlitePool.Rent(path);
            bool keep = true;
            try
            {
                PreparedSql prepared = TSql.Prepare(CommandText, db, path);
                keep = !prepared.UsesTransaction;
                var sets = new List<ResultSet>();
                using (SqliteCommand cmd = db.CreateCommand())
                {
                    cmd.CommandText = prepared.Sql;
                    cmd.CommandTimeout = CommandTimeout;
                    foreach (SqlParameter p in Parameters)
                    {
                        string type;
                        if (!prepared.Params.TryGetValue(p.Key, out type)) continue;   // not in the text
                        cmd.Parameters.Add(new SqliteParameter(p.Key, SqlValues.ToDb(p.Value, type)));
                    }
                    if (read)
                    {
                        using (SqliteDataReader r = cmd.ExecuteReader())
                        {
                            do { if (r.FieldCount > 0) sets.Add(ResultSet.Read(r)); } while (r.NextResult());
                            affected = r.RecordsAffected;
                        }
                    }
                    else affected = cmd.ExecuteNonQuery();
                }
                if (prepared.ChangesSchema) TSql.ForgetSchema();
                return sets;
            }
            finally
            {
                if (held == null) { if (keep) SqlitePool.Return(path, db); else db.Dispose(); }
            }
        }
    }

    /// <summary>One result of a command, read whole.</summary>
    internal sealed class ResultSet
    {
        public string[] Names;
        public string[] DeclTypes;
        public Type[] Types;
        public List<object[]> Rows = new List<object[]>();

        internal static ResultSet Read(SqliteDataReader r)
        {
            int n = r.FieldCount;
            var rs = new ResultSet { Names = new string[n], DeclTypes = new string[n], Types = new Type[n] };
            for (int i = 0; i < n; i++)
            {
                rs.Names[i] = r.GetName(i);
                try { rs.DeclTypes[i] = r.GetDataTypeName(i) ?? ""; } catch (Exception) { rs.DeclTypes[i] = ""; }
            }
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    object raw;
                    if (r.IsDBNull(i)) raw = DBNull.Value;
                    else
                    {
                        // Mono.Data.Sqlite converts by the declared type and throws on text it
                        // cannot parse (e.g. a bad date); then the text itself is taken.
                        try { raw = r.GetValue(i); }
                        catch (Exception) { try { raw = r.GetString(i); } catch (Exception) { raw = DBNull.Value; } }
                    }
                    row[i] = SqlValues.FromDb(raw, rs.DeclTypes[i]);
                }
                rs.Rows.Add(row);
            }
            for (int i = 0; i < n; i++)
            {
                Type type = null;
                foreach (object[] row in rs.Rows)
                {
                    if (row[i] is DBNull) continue;
                    if (type == null) type = row[i].GetType();
                    else if (type != row[i].GetType()) { type = typeof(object); break; }
                }
                rs.Types[i] = type ?? TypeOf(SqlValues.KindOf(rs.DeclTypes[i]));
            }
            return rs;
        }

        static Type TypeOf(ColKind k)
        {
            switch (k)
            {
                case ColKind.Int: return typeof(int);
                case ColKind.BigInt: return typeof(long);
                case ColKind.SmallInt: return typeof(short);
                case ColKind.TinyInt: return typeof(byte);
                case ColKind.Bit: return typeof(bool);
                case ColKind.Date: case ColKind.DateTime: return typeof(DateTime);
                case ColKind.Decimal: return typeof(decimal);
                case ColKind.Float: return typeof(double);
                default: return typeof(string);
            }
        }
    }
}
