// Stands in for SQL Server's System.Data.SqlClient.SqlParameter and SqlParameterCollection;
// the values are handed on to SQLite by SqlCommand.
using System.Collections;
using System.Collections.Generic;

namespace System.Data.SqlClient
{
    public class SqlParameter
    {
        public SqlParameter() { }
        public SqlParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }

        public string ParameterName { get; set; }
        public object Value { get; set; }

        /// <summary>The name as it is bound: lower case, with its @.</summary>
        internal string Key
        {
            get
            {
                string n = (ParameterName ?? "").Trim().ToLowerInvariant();
                return n.StartsWith("@") ? n : "@" + n;
            }
        }
    }

    /// <summary>
    /// The library's collection is a DbParameterCollection that rejects a null parameter with
    /// ArgumentNullException. This one is only IEnumerable, and Add and AddRange accept null.
    /// </summary>
    public class SqlParameterCollection : IEnumerable
    {
        readonly List<SqlParameter> items = new List<SqlParameter>();

        public int Count { get { return items.Count; } }
        public SqlParameter this[int index] { get { return items[index]; } }
        public SqlParameter this[string name]
        {
            get
            {
                string key = new SqlParameter(name, null).Key;
                foreach (SqlParameter p in items) if (p.Key == key) return p;
                throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + name + "' is not contained by this SqlParameterCollection.");
            }
        }

        public SqlParameter Add(SqlParameter value) { items.Add(value); return value; }
        public SqlParameter AddWithValue(string parameterName, object value) { return Add(new SqlParameter(parameterName, value)); }
        public void AddRange(SqlParameter[] values) { items.AddRange(values); }
        public void Clear() { items.Clear(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
