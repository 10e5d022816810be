// Part of the stand-in for SQL Server's System.Data.SqlClient that hands on to SQLite: turns
// values into what SQLite should store (by the declared type of the column they go to) and
// turns what SQLite returns into the .NET types SQL Server's client returns.
using System.Globalization;

namespace System.Data.SqlClient
{
    internal enum ColKind { None, Int, BigInt, SmallInt, TinyInt, Bit, DateTime, Date, Decimal, Float, Text, Other }

    internal static class SqlValues
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly CultureInfo EnUs = CultureInfo.GetCultureInfo("en-US");
        /// <summary>
        /// ToDb writes dates in this format, so fractions of a second are dropped on the way in.
        /// SQL Server's DATETIME keeps them to about three milliseconds.
        /// </summary>
        const string IsoFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>Date strings taken as dates wherever they go: en-US (M/d/yyyy with an
        /// optional time, as DateTime.ToString() gives) and ISO.</summary>
        static readonly string[] DateFormats =
        {
            "M/d/yyyy", "M/d/yyyy h:mm tt", "M/d/yyyy h:mm:ss tt", "M/d/yyyy H:mm", "M/d/yyyy H:mm:ss",
            "yyyy-MM-dd", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
        };

        internal static ColKind KindOf(string declType)
        {
            if (string.IsNullOrWhiteSpace(declType)) return ColKind.None;
            string t = declType.ToUpperInvariant();
            int paren = t.IndexOf('(');
            if (paren >= 0) t = t.Substring(0, paren);
            t = t.Trim();
            if (t == "BIGINT") return ColKind.BigInt;
            if (t == "SMALLINT") return ColKind.SmallInt;
            if (t == "TINYINT") return ColKind.TinyInt;
            if (t.Contains("INT")) return ColKind.Int;
            if (t == "BIT" || t.StartsWith("BOOL")) return ColKind.Bit;
            if (t == "DATE") return ColKind.Date;
            if (t.Contains("DATE")) return ColKind.DateTime;
            if (t == "DECIMAL" || t == "NUMERIC" || t.Contains("MONEY")) return ColKind.Decimal;
            if (t == "FLOAT" || t == "REAL" || t.StartsWith("DOUBLE")) return ColKind.Float;
            if (t.Contains("CHAR") || t.Contains("TEXT") || t.Contains("CLOB")) return ColKind.Text;
            return ColKind.Other;
        }

        internal static bool TryParseDate(string s, bool loose, out DateTime d)
        {
            s = s.Trim();
            if (DateTime.TryParseExact(s, DateFormats, EnUs, DateTimeStyles.None, out d)) return true;
            return loose && DateTime.TryParse(s, EnUs, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        static string Iso(DateTime d) { return d.ToString(IsoFormat, Inv); }

        static bool IsNumber(object v)
        {
            return v is int || v is long || v is short || v is byte || v is double || v is float || v is decimal
                || v is uint || v is ulong || v is ushort || v is sbyte;
        }

        /// <summary>A value on its way into SQLite; declType is the declared type of the column
        /// it is stored in or compared with (null when not known).</summary>
        internal static object ToDb(object v, string declType)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            string s = v as string;
            switch (KindOf(declType))
            {
                case ColKind.Int: case ColKind.BigInt: case ColKind.SmallInt: case ColKind.TinyInt:
                    if (s != null)
                    {
                        long n;
                        if (s.Trim().Length == 0) return 0L;
                        if (long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out n)) return n;
                    }
                    break;
                case ColKind.Bit:
                    if (s != null)
                    {
                        string t = s.Trim().ToLowerInvariant();
                        if (t == "true" || t == "1") return 1L;
                        if (t == "false" || t == "0" || t == "") return 0L;
                    }
                    else if (IsNumber(v)) return Convert.ToDecimal(v) != 0 ? 1L : 0L;
                    break;
                case ColKind.DateTime: case ColKind.Date:
                    {
                        bool dateOnly = KindOf(declType) == ColKind.Date;
                        DateTime d;
                        // The offset of a DateTimeOffset is dropped here. A DATETIMEOFFSET column,
                        // whose declared type contains DATE, also reads back as DateTime, where
                        // SQL Server's client keeps the offset and returns DateTimeOffset.
                        if (v is DateTimeOffset) v = ((DateTimeOffset)v).DateTime;
                        if (v is DateTime) d = (DateTime)v;
                        else if (s != null && s.Trim().Length == 0) d = new DateTime(1900, 1, 1);
                        else if (s == null || !TryParseDate(s, true, out d)) break;
                        return Iso(dateOnly ? d.Date : d);
                    }
                case ColKind.Float:
                case ColKind.Decimal:
                    if (s != null)
                    {
                        double x;
                        if (s.Trim().Length == 0 && KindOf(declType) == ColKind.Float) return 0.0;
                        if (double.TryParse(s.Trim(), NumberStyles.Float, Inv, out x)) return x;
                    }
                    break;
                case ColKind.Text:
                    if (v is bool) return (bool)v ? "1" : "0";
                    if (IsNumber(v)) return Convert.ToString(v, Inv);
                    break;
                case ColKind.None:
                case ColKind.Other:
                    if (s != null)
                    {
                        DateTime d;
                        if (TryParseDate(s, false, out d)) return Iso(d);
                    }
                    break;
            }
            if (v is DateTime) return Iso((DateTime)v);
            if (v is DateTimeOffset) return Iso(((DateTimeOffset)v).DateTime);
            if (v is bool) return (bool)v ? 1L : 0L;
            // A decimal is stored as a double, as are strings parsed for DECIMAL columns above.
            // Digits past a double's precision are lost, where SQL Server's DECIMAL and MONEY keep
            // the exact value.
            if (v is decimal) return (double)(decimal)v;
            if (v is Guid || v is char || v is TimeSpan) return v.ToString();
            if (v is Enum) return Convert.ToInt64(v);
            return v;
        }

        /// <summary>A value as SQLite returned it, as SQL Server's client would give it for the
        /// declared type (INT Int32, BIGINT Int64, BIT Boolean, DATE/DATETIME DateTime, DECIMAL
        /// decimal, FLOAT double, text string). Expressions: integers come back as Int32.</summary>
        internal static object FromDb(object v, string declType)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            string s = v as string;
            if (v is bool && KindOf(declType) != ColKind.Bit) v = (bool)v ? 1 : 0;
            try
            {
                switch (KindOf(declType))
                {
                    case ColKind.Int: case ColKind.BigInt: case ColKind.SmallInt: case ColKind.TinyInt:
                        {
                            long n;
                            if (s != null) { if (!long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out n)) return s; }
                            else if (IsNumber(v)) n = (long)Math.Truncate(Convert.ToDecimal(v));
                            else return v;
                            ColKind k = KindOf(declType);
                            if (k == ColKind.BigInt) return n;
                            if (k == ColKind.SmallInt && n >= short.MinValue && n <= short.MaxValue) return (short)n;
                            if (k == ColKind.TinyInt && n >= 0 && n <= 255) return (byte)n;
                            if (n >= int.MinValue && n <= int.MaxValue) return (int)n;
                            return n;
                        }
                    case ColKind.Bit:
                        if (v is bool) return v;
                        if (IsNumber(v)) return Convert.ToDecimal(v) != 0;
                        if (s != null)
                        {
                            string t = s.Trim().ToLowerInvariant();
                            if (t == "true" || t == "1") return true;
                            if (t == "false" || t == "0" || t == "") return false;
                        }
                        return v;
                    case ColKind.DateTime: case ColKind.Date:
                        {
                            DateTime d;
                            if (s != null && TryParseDate(s, true, out d)) return d;
                            return v;
                        }
                    case ColKind.Decimal:
                        {
                            decimal m;
                            if (IsNumber(v)) return Convert.ToDecimal(v);
                            if (s != null && decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out m)) return m;
                            return v;
                        }
                    case ColKind.Float:
                        {
                            double x;
                            if (IsNumber(v)) return Convert.ToDouble(v);
                            if (s != null && double.TryParse(s.Trim(), NumberStyles.Float, Inv, out x)) return x;
                            return v;
                        }
                    case ColKind.Text:
                        if (s != null || v is byte[]) return v;
                        if (v is DateTime) return Iso((DateTime)v);
                        return Convert.ToString(v, Inv);
                    case ColKind.None:
                        if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue) return (int)(long)v;
                        return v;
                }
            }
            catch (OverflowException) { }
            return v;
        }

        /// <summary>The SQL text of a literal value.</summary>
        internal static string Literal(object v)
        {
            if (v == null || v is DBNull) return "NULL";
            if (v is string) return "'" + ((string)v).Replace("'", "''") + "'";
            if (v is double) return ((double)v).ToString("R", Inv);
            return Convert.ToString(v, Inv);
        }
    }
}
