// Stands in for SQL Server's System.Data.SqlClient.SqlDataReader over rows SQLite returned
// (read whole by SqlCommand). A real DbDataReader; column names match without case, a
// missing column throws IndexOutOfRangeException, as SQL Server's does.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlTypes;

namespace System.Data.SqlClient
{
    public class SqlDataReader : DbDataReader
    {
        readonly List<ResultSet> sets;
        readonly int affected;
        int set, row = -1;
        bool closed;
        Dictionary<string, int> ordinals;

        internal SqlDataReader(List<ResultSet> sets, int affected)
        {
            this.sets = sets;
            this.affected = affected;
        }

        ResultSet Current { get { return set < sets.Count ? sets[set] : null; } }

        object[] Row
        {
            get
            {
                if (Current == null || row < 0 || row >= Current.Rows.Count)
                    throw new InvalidOperationException("Invalid attempt to read when no data is present.");
                return Current.Rows[row];
            }
        }

        public override bool Read()
        {
            if (Current == null || row >= Current.Rows.Count) return false;
            return ++row < Current.Rows.Count;
        }

        public override bool NextResult()
        {
            if (set >= sets.Count) return false;
            set++; row = -1; ordinals = null;
            return set < sets.Count;
        }

        public override bool HasRows { get { return Current != null && Current.Rows.Count > 0; } }
        public override int FieldCount { get { return Current == null ? 0 : Current.Names.Length; } }
        public override int RecordsAffected { get { return affected; } }
        public override bool IsClosed { get { return closed; } }
        public override int Depth { get { return 0; } }
        /// <summary>
        /// Close only sets IsClosed. Read, NextResult and the getters keep working afterwards,
        /// whereas the library's reader throws InvalidOperationException once it is closed.
        /// </summary>
        public override void Close() { closed = true; }

        public override string GetName(int ordinal) { return Current.Names[ordinal]; }
        public override string GetDataTypeName(int ordinal) { return Current.DeclTypes[ordinal]; }
        public override Type GetFieldType(int ordinal) { return Current.Types[ordinal]; }

        public override int GetOrdinal(string name)
        {
            if (ordinals == null)
            {
                ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                if (Current != null)
                    for (int i = 0; i < Current.Names.Length; i++)
                        if (!ordinals.ContainsKey(Current.Names[i])) ordinals[Current.Names[i]] = i;
            }
            int o;
            if (name != null && ordinals.TryGetValue(name, out o)) return o;
            throw new IndexOutOfRangeException(name);
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override object GetValue(int ordinal)
        {
            object[] r = Row;
            if (ordinal < 0 || ordinal >= r.Length) throw new IndexOutOfRangeException();
            return r[ordinal];
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }

        object NotNull(int ordinal)
        {
            object v = GetValue(ordinal);
            if (v is DBNull) throw new SqlNullValueException("Data is Null. This method or property cannot be called on Null values.");
            return v;
        }

        /// <summary>
        /// The library's getters throw InvalidCastException when the column's type is not the one
        /// asked for. These getters convert through Convert instead, so GetInt32 on a BIGINT or a
        /// numeric string succeeds, or overflows.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(NotNull(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(NotNull(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(NotNull(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(NotNull(ordinal), Globalization.CultureInfo.InvariantCulture); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(NotNull(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(NotNull(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(NotNull(ordinal)); }
        public override Guid GetGuid(int ordinal) { object v = NotNull(ordinal); return v is Guid ? (Guid)v : new Guid(v.ToString()); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(NotNull(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(NotNull(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(NotNull(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(NotNull(ordinal)); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] data = NotNull(ordinal) as byte[] ?? Text.Encoding.UTF8.GetBytes(GetString(ordinal));
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string s = GetString(ordinal);
            if (buffer == null) return s.Length;
            int n = (int)Math.Max(0, Math.Min(length, s.Length - dataOffset));
            s.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, false); }

        public override DataTable GetSchemaTable()
        {
            if (Current == null) return null;
            var t = new DataTable("SchemaTable");
            t.Columns.Add("ColumnName", typeof(string));
            t.Columns.Add("ColumnOrdinal", typeof(int));
            t.Columns.Add("ColumnSize", typeof(int));
            t.Columns.Add("DataType", typeof(Type));
            t.Columns.Add("DataTypeName", typeof(string));
            t.Columns.Add("AllowDBNull", typeof(bool));
            t.Columns.Add("IsKey", typeof(bool));
            t.Columns.Add("IsUnique", typeof(bool));
            t.Columns.Add("IsReadOnly", typeof(bool));
            t.Columns.Add("IsAutoIncrement", typeof(bool));
            for (int i = 0; i < FieldCount; i++)
                t.Rows.Add(GetName(i), i, -1, GetFieldType(i), GetDataTypeName(i), true, false, false, false, false);
            return t;
        }
    }
}
