// Part of the stand-in for SQL Server's System.Data.SqlClient that hands on to SQLite: rewrites
// the T-SQL the pages send into SQLite's dialect (TOP, CONVERT, ISNULL, + on strings, dbo.,
// information_schema.tables, CURRENT_TIMESTAMP, SCOPE_IDENTITY), never inside string literals, and
// works out the declared type of the column each parameter and literal is stored in or
// compared with, so values can be converted the way SQL Server converts them implicitly.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    internal enum TK { Space, Word, Quoted, Str, Num, Param, Op, Expr }

    internal sealed class Tok
    {
        public TK K; public string T;
        public Tok(TK k, string t) { K = k; T = t; }
        public bool Is(string word) { return (K == TK.Word || K == TK.Op) && string.Equals(T, word, StringComparison.OrdinalIgnoreCase); }
    }

    /// <summary>A statement ready for SQLite.</summary>
    internal sealed class PreparedSql
    {
        public string Sql;
        /// <summary>Parameter (lower case, with @) to the declared type of its column; null when none was found.</summary>
        public Dictionary<string, string> Params = new Dictionary<string, string>();
        public bool ChangesSchema;
        public bool UsesTransaction;
    }

    internal static class TSql
    {
        /// <summary>
        /// CURRENT_TIMESTAMP becomes this local time as text in whole seconds. SQL Server returns a
        /// datetime value with fractions of a second.
        /// </summary>
        const string Now = "strftime('%Y-%m-%d %H:%M:%S','now','localtime')";
        /// <summary>
        /// Every table and view in sqlite_master is reported with table_type 'BASE TABLE', schema
        /// 'dbo' and catalog 'main'. SQL Server's INFORMATION_SCHEMA.TABLES gives views the type
        /// 'VIEW' and names the database as catalog.
        /// </summary>
        const string InfoTables = "(SELECT name COLLATE NOCASE AS table_name, 'BASE TABLE' AS table_type, 'dbo' AS table_schema, 'main' AS table_catalog FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%')";

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "from", "where", "set", "on", "left", "right", "inner", "outer", "full", "cross", "join",
            "order", "group", "having", "limit", "union", "except", "intersect", "values", "as", "natural",
            "using", "and", "or", "not", "default", "into", "update", "delete", "insert", "null", "is", "in",
            "like", "between", "case", "when", "then", "else", "end", "exists", "by", "desc", "asc", "distinct",
        };
        static readonly HashSet<string> Compare = new HashSet<string> { "=", "<>", "!=", "<", ">", "<=", ">=" };

        // ---- lexing -------------------------------------------------------------------------

        static bool WordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#'; }

        internal static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                int st = i;
                TK k;
                if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; k = TK.Space; }
                else if (c == '-' && i + 1 < n && s[i + 1] == '-')
                {
                    while (i < n && s[i] != '\n') i++;
                    list.Add(new Tok(TK.Space, " ")); continue;
                }
                else if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? n : e + 2;
                    list.Add(new Tok(TK.Space, " ")); continue;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    if (c != '\'') st = ++i;   // N'...' is an ordinary string to SQLite
                    i++;
                    while (i < n)
                    {
                        if (s[i] != '\'') i++;
                        else if (i + 1 < n && s[i + 1] == '\'') i += 2;
                        else { i++; break; }
                    }
                    k = TK.Str;
                }
                else if (c == '[' || c == '"')
                {
                    int e = s.IndexOf(c == '[' ? ']' : '"', i + 1);
                    i = e < 0 ? n : e + 1;
                    k = TK.Quoted;
                }
                else if (c == '@')
                {
                    i++;
                    bool global = i < n && s[i] == '@';
                    if (global) i++;
                    while (i < n && WordChar(s[i])) i++;
                    k = global ? TK.Word : TK.Param;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    k = TK.Num;
                }
                else if (char.IsLetter(c) || c == '_' || c == '#') { while (i < n && WordChar(s[i])) i++; k = TK.Word; }
                else
                {
                    string two = i + 1 < n ? s.Substring(i, 2) : "";
                    i += (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "!<" || two == "!>") ? 2 : 1;
                    k = TK.Op;
                }
                list.Add(new Tok(k, s.Substring(st, i - st)));
            }
            return list;
        }

        static int Next(List<Tok> t, int i) { i++; while (i < t.Count && t[i].K == TK.Space) i++; return i; }
        static int Prev(List<Tok> t, int i) { i--; while (i >= 0 && t[i].K == TK.Space) i--; return i; }
        static bool At(List<Tok> t, int i, string word) { return i >= 0 && i < t.Count && t[i].Is(word); }

        static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Is("(")) depth++;
                else if (t[i].Is(")") && --depth == 0) return i;
            }
            return t.Count - 1;
        }

        static string Render(List<Tok> t, int from, int to)
        {
            var sb = new StringBuilder();
            for (int i = from; i <= to && i < t.Count; i++) sb.Append(t[i].T);
            return sb.ToString();
        }

        static string Unquote(string s)
        {
            if (s.Length >= 2 && (s[0] == '[' || s[0] == '"')) return s.Substring(1, s.Length - 2);
            return s;
        }

        static bool IsName(Tok t) { return t.K == TK.Quoted || (t.K == TK.Word && !Keywords.Contains(t.T)); }

        // ---- rewriting ----------------------------------------------------------------------

        internal static PreparedSql Prepare(string sql, SqliteConnection db, string path)
        {
            var t = Lex(sql ?? "");
            var result = new PreparedSql();

            // SCOPE_IDENTITY() becomes last_insert_rowid(), which gives the connection's last
            // inserted rowid as an integer, or 0 if there is none, where SQL Server gives a
            // numeric value or NULL. Only a + beside a string literal becomes ||. A + between two
            // columns or parameters stays SQLite's numeric addition, where SQL Server would join
            // two strings.
            for (int i = 0; i < t.Count; i++)
            {
                Tok x = t[i];
                int nx = Next(t, i);
                if (x.K == TK.Param) x.T = x.T.ToLowerInvariant();
                else if ((x.K == TK.Word || x.K == TK.Quoted) && Unquote(x.T).Equals("dbo", StringComparison.OrdinalIgnoreCase) && At(t, nx, "."))
                {
                    t.RemoveRange(i, nx - i + 1); i--;
                }
                else if (x.Is("information_schema") && At(t, nx, ".") && At(t, Next(t, nx), "tables"))
                {
                    t.RemoveRange(i, Next(t, nx) - i + 1);
                    t.Insert(i, new Tok(TK.Expr, InfoTables));
                }
                else if (x.Is("isnull") && At(t, nx, "(")) x.T = "IFNULL";
                else if (x.Is("scope_identity") && At(t, nx, "(")) x.T = "last_insert_rowid";
                else if (x.Is("current_timestamp")) { x.K = TK.Expr; x.T = Now; }
                else if (x.Is("+") && ((Prev(t, i) >= 0 && t[Prev(t, i)].K == TK.Str) || (nx < t.Count && t[nx].K == TK.Str)))
                    x.T = "||";
            }

            // CONVERT(type, expr[, style]), innermost first.
            for (int i = t.Count - 1; i >= 0; i--)
            {
                int open = Next(t, i);
                if (!t[i].Is("convert") || !At(t, open, "(")) continue;
                int close = Close(t, open);
                var args = new List<string>();
                int depth = 0, from = open + 1;
                for (int j = open + 1; j <= close; j++)
                {
                    if (t[j].Is("(")) depth++;
                    else if (t[j].Is(")") && depth > 0) depth--;
                    else if ((t[j].Is(",") && depth == 0) || j == close) { args.Add(Render(t, from, j - 1).Trim()); from = j + 1; }
                }
                if (args.Count < 2) continue;
                string text = ConvertCall(args);
                t.RemoveRange(i, close - i + 1);
                t.Insert(i, new Tok(TK.Expr, text));
            }

            // SELECT [DISTINCT] TOP n / TOP (n) ... -> SELECT ... LIMIT n
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("select")) continue;
                int k = Next(t, i);
                if (At(t, k, "distinct") || At(t, k, "all")) k = Next(t, k);
                if (!At(t, k, "top")) continue;
                int m = Next(t, k), end;
                string n;
                if (m < t.Count && (t[m].K == TK.Num || t[m].K == TK.Param)) { n = t[m].T; end = m; }
                else if (At(t, m, "(") && Next(t, m) < t.Count && At(t, Next(t, Next(t, m)), ")")) { n = t[Next(t, m)].T; end = Next(t, Next(t, m)); }
                else continue;
                if (At(t, Next(t, end), "percent")) continue;
                t.RemoveRange(k, end - k + 1);
                t.Insert(k, new Tok(TK.Space, " "));
                int pos = t.Count, d = 0;
                for (int j = k; j < t.Count; j++)
                {
                    if (t[j].Is("(")) d++;
                    else if (t[j].Is(")") && d-- == 0) { pos = j; break; }
                    else if (t[j].Is(";") && d == 0) { pos = j; break; }
                }
                // LIMIT goes at the end of the statement, or before the closing parenthesis of a
                // subquery. After a UNION it therefore limits the whole compound result, whereas
                // SQL Server's TOP limits only the SELECT it is written in.
                t.Insert(pos, new Tok(TK.Expr, " LIMIT " + n));
            }

            // Declared types of the columns values go to, statement by statement.
            int start = 0;
            for (int i = 0; i <= t.Count; i++)
                if (i == t.Count || t[i].Is(";")) { Type(t, start, i, db, path, result); start = i + 1; }

            result.Sql = Render(t, 0, t.Count - 1);
            return result;
        }

        // CONVERT(varchar, date, 101), the one conversion the pages ask for: the date as mm/dd/yyyy.
        static string ConvertCall(List<string> a)
        {
            // The target type in the first argument is never read. Style 101 gives mm/dd/yyyy, and
            // every other call becomes a cast to TEXT, so CONVERT(int, x) yields text here where
            // SQL Server yields an int.
            return a.Count > 2 && a[2].Trim() == "101" ? "strftime('%m/%d/%Y', " + a[1] + ")" : "CAST(" + a[1] + " AS TEXT)";
        }

        // ---- column types -------------------------------------------------------------------

        static readonly ConcurrentDictionary<string, List<KeyValuePair<string, string>>> schema =
            new ConcurrentDictionary<string, List<KeyValuePair<string, string>>>();

        internal static void ForgetSchema() { schema.Clear(); }

        /// <summary>Columns (name, declared type) of a table, in order; cached.</summary>
        internal static List<KeyValuePair<string, string>> Columns(SqliteConnection db, string path, string table)
        {
            string key = path + "|" + table.ToLowerInvariant();
            List<KeyValuePair<string, string>> cols;
            if (schema.TryGetValue(key, out cols)) return cols;
            {
                cols = new List<KeyValuePair<string, string>>();
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")";
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) cols.Add(new KeyValuePair<string, string>(r.GetString(1), r.IsDBNull(2) ? "" : r.GetString(2)));
                }
            }
            if (cols.Count > 0) schema[key] = cols;   // a table not there yet is looked up again
            return cols;
        }

        static string ColumnType(SqliteConnection db, string path, string table, string col)
        {
            foreach (var c in Columns(db, path, table))
                if (string.Equals(c.Key, col, StringComparison.OrdinalIgnoreCase)) return c.Value;
            return null;
        }

        static void Type(List<Tok> t, int a, int b, SqliteConnection db, string path, PreparedSql result)
        {
            int first = a < t.Count && t[a].K == TK.Space ? Next(t, a) : a;
            if (first >= b) return;
            if (At(t, first, "create") || At(t, first, "alter") || At(t, first, "drop")) result.ChangesSchema = true;
            for (int i = a; i < b; i++)
                if (t[i].Is("begin") || t[i].Is("commit") || t[i].Is("rollback") || t[i].Is("savepoint")) result.UsesTransaction = true;

            // Tables and their aliases.
            var tables = new List<string>();
            var alias = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = a; i < b; i++)
            {
                if (!(t[i].Is("from") || t[i].Is("join") || t[i].Is("update") || t[i].Is("into"))) continue;
                bool from = t[i].Is("from");
                int j = Next(t, i);
                while (j < b && IsName(t[j]))
                {
                    string name = Unquote(t[j].T);
                    tables.Add(name);
                    alias[name] = name;
                    int k = Next(t, j);
                    if (At(t, k, "as")) k = Next(t, k);
                    if (k < b && IsName(t[k])) { alias[Unquote(t[k].T)] = name; k = Next(t, k); }
                    if (!from || !At(t, k, ",")) break;
                    j = Next(t, k);
                }
            }

            Func<string, string, string> typeOf = (qualifier, col) =>
            {
                string table;
                if (qualifier != null) return alias.TryGetValue(qualifier, out table) ? ColumnType(db, path, table, col) : null;
                foreach (string tb in tables) { string ty = ColumnType(db, path, tb, col); if (ty != null) return ty; }
                return null;
            };
            // The column whose name ends at i, or starts at i.
            Func<int, string> before = i =>
            {
                if (i < a || !IsName(t[i])) return null;
                int dot = Prev(t, i);
                if (At(t, dot, ".") && Prev(t, dot) >= a && IsName(t[Prev(t, dot)])) return typeOf(Unquote(t[Prev(t, dot)].T), Unquote(t[i].T));
                return typeOf(null, Unquote(t[i].T));
            };
            Func<int, string> after = i =>
            {
                if (i >= b || !IsName(t[i])) return null;
                int dot = Next(t, i);
                if (At(t, dot, ".") && Next(t, dot) < b && IsName(t[Next(t, dot)])) return typeOf(Unquote(t[i].T), Unquote(t[Next(t, dot)].T));
                return typeOf(null, Unquote(t[i].T));
            };

            // INSERT INTO t (columns) VALUES (values), ...: values map to columns by position.
            var target = new Dictionary<int, string>();
            if (At(t, first, "insert"))
            {
                int into = Next(t, first);
                if (At(t, into, "into")) into = Next(t, into);
                if (into < b && IsName(t[into]))
                {
                    string table = Unquote(t[into].T);
                    var cols = new List<string>();
                    int k = Next(t, into);
                    if (At(t, k, "("))
                    {
                        int close = Close(t, k);
                        for (int j = k + 1; j < close; j++) if (IsName(t[j])) cols.Add(Unquote(t[j].T));
                        k = Next(t, close);
                    }
                    else foreach (var c in Columns(db, path, table)) cols.Add(c.Key);
                    if (At(t, k, "values"))
                    {
                        k = Next(t, k);
                        while (At(t, k, "("))
                        {
                            int close = Close(t, k), col = 0, depth = 0, count = 0, single = -1;
                            for (int j = k + 1; j <= close; j++)
                            {
                                if (t[j].K == TK.Space) continue;
                                if (j == close || (depth == 0 && t[j].Is(",")))
                                {
                                    if (count == 1 && col < cols.Count) target[single] = ColumnType(db, path, table, cols[col]);
                                    col++; count = 0; continue;
                                }
                                if (t[j].Is("(")) depth++;
                                if (t[j].Is(")")) depth--;
                                count++; single = j;
                            }
                            k = Next(t, close);
                            if (!At(t, k, ",")) break;
                            k = Next(t, k);
                        }
                    }
                }
            }

            for (int i = a; i < b; i++)
            {
                Tok x = t[i];
                if (x.K != TK.Param && x.K != TK.Str) continue;
                string type;
                if (!target.TryGetValue(i, out type))
                {
                    int p = Prev(t, i), n = Next(t, i);
                    if (p >= a && Compare.Contains(t[p].T)) type = before(Prev(t, p));
                    if (type == null && n < b && Compare.Contains(t[n].T)) type = after(Next(t, n));
                    if (type == null && At(t, p, "between")) type = before(Prev(t, p));
                    if (type == null && At(t, p, "and") && Prev(t, p) >= a && At(t, Prev(t, Prev(t, p)), "between"))
                        type = before(Prev(t, Prev(t, Prev(t, p))));
                    if (type == null && At(t, n, "between")) type = after(Next(t, n));
                }
                if (x.K == TK.Param)
                {
                    string known;
                    if (!result.Params.TryGetValue(x.T, out known) || known == null) result.Params[x.T] = type;
                }
                else if (type != null && x.T.Length >= 2 && x.T.EndsWith("'"))
                {
                    string value = x.T.Substring(1, x.T.Length - 2).Replace("''", "'");
                    x.T = SqlValues.Literal(SqlValues.ToDb(value, type));
                }
            }
        }
    }
}
