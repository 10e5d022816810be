// Stands in for SQL Server's System.Data.SqlClient.SqlConnection and hands on to SQLite
// (Mono.Data.Sqlite). "Data Source=App_Data/PELVOZA.db": a relative path is taken from the
// web root (AppDomain.CurrentDomain.BaseDirectory). No SQLite connection is held between
// commands: each command borrows one from a small pool and gives it back, so connections the
// pages never close leak nothing.
using System.Collections.Concurrent;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        public SqlConnection() { }
        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }
        public ConnectionState State { get; private set; } = ConnectionState.Closed;

        public void Open() { State = ConnectionState.Open; }
        public void Close()
        {
            if (Transaction != null) Transaction.Rollback();
            State = ConnectionState.Closed;
        }
        public void Dispose() { Close(); }

        /// <summary>Holds one SQLite connection, with its transaction, until Commit or Rollback;
        /// every command on this connection runs on it meanwhile.</summary>
        public SqlTransaction BeginTransaction()
        {
            if (Transaction != null) throw new InvalidOperationException("SqlConnection does not support parallel transactions.");
            return Transaction = new SqlTransaction(this, SqlitePool.Rent(FilePath));
        }

        internal SqlTransaction Transaction;

        /// <summary>Full path of the SQLite file named by the connection string.</summary>
        internal string FilePath
        {
            get
            {
                string source = null;
                foreach (string part in (ConnectionString ?? "").Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq < 0) continue;
                    string key = part.Substring(0, eq).Trim().ToLowerInvariant().Replace(" ", "");
                    if (key == "datasource" || key == "server" || key == "attachdbfilename" || key == "filename")
                        source = part.Substring(eq + 1).Trim().Trim('"', '\'');
                }
                if (string.IsNullOrEmpty(source))
                    throw new InvalidOperationException("The ConnectionString property has not been initialized.");
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                if (source.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
                {
                    string dataDir = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                                     ?? Path.Combine(baseDir, "App_Data");
                    source = Path.Combine(dataDir, source.Substring(15).TrimStart('/', '\\'));
                }
                if (!Path.IsPathRooted(source)) source = Path.Combine(baseDir, source);
                return Path.GetFullPath(source);
            }
        }
    }

    public class SqlTransaction
    {
        readonly SqlConnection connection;
        internal SqliteConnection Db;
        readonly SqliteTransaction transaction;

        internal SqlTransaction(SqlConnection connection, SqliteConnection db)
        {
            this.connection = connection;
            Db = db;
            transaction = db.BeginTransaction();
        }

        public void Commit() { End(true); }
        public void Rollback() { End(false); }

        void End(bool commit)
        {
            if (Db == null) throw new InvalidOperationException("This SqlTransaction has completed; it is no longer usable.");
            bool ended = false;
            try { if (commit) transaction.Commit(); else transaction.Rollback(); ended = true; }
            finally
            {
                // A connection whose transaction could not end goes back to no one.
                if (ended) SqlitePool.Return(connection.FilePath, Db); else Db.Dispose();
                Db = null;
                connection.Transaction = null;
            }
        }
    }

    /// <summary>Idle SQLite connections per database file, set up for several at once
    /// (WAL journal, busy timeout).</summary>
    internal static class SqlitePool
    {
        static readonly ConcurrentDictionary<string, ConcurrentBag<SqliteConnection>> idle =
            new ConcurrentDictionary<string, ConcurrentBag<SqliteConnection>>();

        internal static SqliteConnection Rent(string path)
        {
            SqliteConnection c;
            ConcurrentBag<SqliteConnection> bag;
            if (idle.TryGetValue(path, out bag) && bag.TryTake(out c)) return c;
            // "Journal Mode=Default": Mono.Data.Sqlite would otherwise set journal_mode=DELETE on
            // every open, before any busy timeout is in force.
            c = new SqliteConnection("Data Source=" + path + ";Journal Mode=Default;Synchronous=Normal");
            c.Open();
            Exec(c, "PRAGMA busy_timeout=15000");
            Exec(c, "PRAGMA journal_mode=WAL");
            return c;
        }

        internal static void Return(string path, SqliteConnection c)
        {
            var bag = idle.GetOrAdd(path, p => new ConcurrentBag<SqliteConnection>());
            if (bag.Count < 16) bag.Add(c); else c.Dispose();
        }

        internal static void Exec(SqliteConnection c, string sql)
        {
            using (var cmd = c.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }
    }
}
