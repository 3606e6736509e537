// Stand-in for SQL Server: values between TDS, T-SQL variables and SQLite, and the T-SQL functions
// that SQLite lacks (getdate, dateadd, datediff, datepart, year, month, day, CONVERT and '+').
// A datetime is kept in SQLite as text "yyyy-MM-dd HH:mm:ss.fff", which sorts and compares as dates do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Values
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        /// <summary>A datetime as stored.</summary>
        public static readonly Regex StoredDate = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$");
        static readonly string[] DateFormats =
        {
            "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d", "yyyy-M-dTH:m:s.FFFFFFF", "yyyy-M-dTH:m:s",
            "yyyy/M/d H:m:s.FFFFFFF", "yyyy/M/d H:m:s", "yyyy/M/d H:m", "yyyy/M/d", "yyyy.M.d", "yyyyMMdd", "yyyy",
            "M/d/yyyy H:m:s.FFFFFFF", "M/d/yyyy H:m:s", "M/d/yyyy h:m:s tt", "M/d/yyyy H:m", "M/d/yyyy"
        };

        /// <summary>CONVERT styles of a datetime to text.</summary>
        static readonly Dictionary<int, string> Styles = new Dictionary<int, string>
        {
            { 20, "yyyy-MM-dd HH:mm:ss" }, { 120, "yyyy-MM-dd HH:mm:ss" }, { 21, "yyyy-MM-dd HH:mm:ss.fff" }, { 121, "yyyy-MM-dd HH:mm:ss.fff" },
            { 23, "yyyy-MM-dd" }, { 101, "MM/dd/yyyy" }, { 102, "yyyy.MM.dd" }, { 108, "HH:mm:ss" }, { 111, "yyyy/MM/dd" }, { 112, "yyyyMMdd" },
            { 126, "yyyy-MM-ddTHH:mm:ss.fff" }
        };

        public static string DateText(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Invariant); }

        public static DateTime? ToDateTime(object v)
        {
            v = v is DBNull ? null : v;
            if (v == null) return null;
            if (v is DateTime) return (DateTime)v;
            if (v is string)
            {
                DateTime d;
                if (TryDate((string)v, out d)) return d;
                throw new TSqlException(241, "Conversion failed when converting date and/or time from character string.");
            }
            return Base1900.AddDays(ToDouble(v));
        }

        public static bool TryDate(string text, out DateTime date)
        {
            if (text.Trim().Length == 0)
            {
                // An empty string is 1900-01-01 as a datetime.
                date = Base1900;
                return true;
            }
            return DateTime.TryParseExact(text.Trim(), DateFormats, Invariant, DateTimeStyles.AllowWhiteSpaces, out date);
        }

        public static string ToText(object v)
        {
            switch (v)
            {
                case null: return null;
                case DBNull _: return null;
                case string s: return s;
                case DateTime d: return DateText(d);
                case bool b: return b ? "1" : "0";
                case Guid g: return g.ToString().ToUpperInvariant();
                case double f: return f.ToString("R", Invariant);
                case float f: return f.ToString("R", Invariant);
                case byte[] b: return "0x" + Convert.ToHexString(b);
                default: return Convert.ToString(v, Invariant);
            }
        }

        public static long ToInteger(object v)
        {
            switch (v)
            {
                case bool b: return b ? 1 : 0;
                case double f: return (long)Math.Truncate(f);
                case float f: return (long)Math.Truncate(f);
                case decimal m: return (long)Math.Truncate(m);
                case string s:
                    long n;
                    double x;
                    s = s.Trim();
                    if (long.TryParse(s, NumberStyles.Integer, Invariant, out n)) return n;
                    if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1;
                    if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0;
                    if (s.Length > 0 && double.TryParse(s, NumberStyles.Float, Invariant, out x) && x == Math.Truncate(x)) return (long)x;
                    throw new TSqlException(245, "Conversion failed when converting the nvarchar value '" + s + "' to data type int.");
                default: return Convert.ToInt64(v, Invariant);
            }
        }

        public static double ToDouble(object v)
        {
            if (v is string)
            {
                double x;
                if (double.TryParse(((string)v).Trim(), NumberStyles.Float, Invariant, out x)) return x;
                throw new TSqlException(8114, "Error converting data type nvarchar to numeric.");
            }
            return v is bool ? ((bool)v ? 1 : 0) : Convert.ToDouble(v, Invariant);
        }

        public static decimal ToDecimal(object v)
        {
            return v is string || v is bool ? (decimal)ToDouble(v) : Convert.ToDecimal(v, Invariant);
        }

        /// <summary>A value as SQLite takes it as a parameter.</summary>
        public static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case decimal m: return (double)m;
                case float f: return (double)f;
                case DateTime d: return DateText(d);
                case Guid g: return ToText(g);
                case string _: return v;
                case byte[] _: return v;
                case double _: return v;
                case DBNull _: return v;
                default: return Convert.ToInt64(v, Invariant);
            }
        }

        /// <summary>A value as a variable or column of the T-SQL type holds it (as SQLite stores it).</summary>
        public static object Coerce(object v, string type, int style = -1)
        {
            v = v is DBNull ? null : v;
            if (v == null) return null;
            int paren = type.IndexOf('(');
            string name = paren < 0 ? type : type.Substring(0, paren);
            string[] size = paren < 0 ? new string[0] : type.Substring(paren + 1).TrimEnd(')').Split(',');
            switch (name)
            {
                case "int": case "bigint": case "smallint": case "tinyint":
                    return ToInteger(v);
                case "bit":
                    return ToInteger(v) != 0 ? 1L : 0L;
                case "decimal": case "numeric":
                    return Math.Round(ToDouble(v), size.Length > 1 ? int.Parse(size[1]) : 0);
                case "money": case "smallmoney":
                    return Math.Round(ToDouble(v), 4);
                case "float": case "real":
                    return ToDouble(v);
                case "datetime": case "smalldatetime": case "date": case "datetime2":
                    DateTime d = ToDateTime(v).Value;
                    return DateText(name == "date" ? d.Date : d);
                case "uniqueidentifier":
                    return ToText(v).ToUpperInvariant();
                case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "sysname":
                    string s = ToText(v);
                    string format;
                    if (style >= 0 && (v is DateTime || v is string && StoredDate.IsMatch(s)))
                    {
                        DateTime date = ToDateTime(v).Value;
                        s = Styles.TryGetValue(style, out format) ? date.ToString(format, Invariant)
                            : date.ToString("MMM", Invariant) + " " + date.Day.ToString().PadLeft(2) + " " + date.Year + " "
                              + (date.Hour % 12 == 0 ? 12 : date.Hour % 12).ToString().PadLeft(2) + date.ToString(":mmtt", Invariant);
                    }
                    int length = size.Length == 0 ? (style >= 0 ? 30 : 0) : size[0] == "max" ? 0 : int.Parse(size[0]);
                    if (length > 0 && s.Length > length) s = s.Substring(0, length);
                    return name.EndsWith("char") && !name.Contains("var") && length > 0 ? s.PadRight(length) : s;
                default:
                    return ToSqlite(v);
            }
        }
    }

    /// <summary>The T-SQL functions, made for each SQLite connection.</summary>
    static class Functions
    {
        public static void Register(SqliteConnection db)
        {
            db.CreateFunction("getdate", () => Values.DateText(DateTime.Now), false);
            db.CreateFunction("sysdatetime", () => Values.DateText(DateTime.Now), false);
            db.CreateFunction("getutcdate", () => Values.DateText(DateTime.UtcNow), false);
            db.CreateFunction("sysutcdatetime", () => Values.DateText(DateTime.UtcNow), false);
            db.CreateFunction("tsql_add", (object a, object b) => Add(a, b));
            db.CreateFunction("tsql_convert", (string type, object v) => Values.Coerce(v, type, 0));
            db.CreateFunction("tsql_convert", (string type, object v, object style) => Values.Coerce(v, type, Convert.ToInt32(style)));
            db.CreateFunction("dateadd", (string unit, object n, object d) => Date(d) == null ? null : Values.DateText(DateAdd(unit, Values.ToInteger(n), Date(d).Value)));
            db.CreateFunction("datediff", (string unit, object a, object b) => Date(a) == null || Date(b) == null ? (object)null : DateDiff(unit, Date(a).Value, Date(b).Value));
            db.CreateFunction("datepart", (string unit, object d) => Date(d) == null ? (object)null : DatePart(unit, Date(d).Value));
            db.CreateFunction("year", (object d) => Date(d) == null ? (object)null : (long)Date(d).Value.Year);
            db.CreateFunction("month", (object d) => Date(d) == null ? (object)null : (long)Date(d).Value.Month);
            db.CreateFunction("day", (object d) => Date(d) == null ? (object)null : (long)Date(d).Value.Day);
            // The bytes of a value: two a character for text (nvarchar/ntext).
            db.CreateFunction("datalength", (object v) => v == null || v is DBNull ? (object)null : v is byte[] ? ((byte[])v).LongLength : 2L * Values.ToText(v).Length);
            db.CreateFunction("charindex", (string find, string text) => find == null || text == null ? (object)null : (long)text.IndexOf(find, StringComparison.OrdinalIgnoreCase) + 1);
            // Every table is in the schema dbo, whose id is 1.
            db.CreateFunction("schema_id", (string name) => string.Equals(name, "dbo", StringComparison.OrdinalIgnoreCase) ? 1L : (object)null);
            db.CreateFunction("schema_name", (object id) => Values.ToInteger(id) == 1 ? "dbo" : null);
            db.CreateFunction("quotename", (string name) => name == null ? null : "[" + name.Replace("]", "]]") + "]");
        }

        static DateTime? Date(object v) { return Values.ToDateTime(v); }

        /// <summary>'+': strings joined when both are strings, else a sum; a datetime plus a number adds days.</summary>
        static object Add(object a, object b)
        {
            if (a == null || b == null || a is DBNull || b is DBNull) return null;
            if (a is string && b is string) return (string)a + (string)b;
            if (a is string && Values.StoredDate.IsMatch((string)a)) return Values.DateText(Date(a).Value.AddDays(Values.ToDouble(b)));
            if (a is long && b is long) return (long)a + (long)b;
            if (a is string && !(b is double) && long.TryParse((string)a, out long x)) return x + (long)b;
            if (b is string && !(a is double) && long.TryParse((string)b, out long y)) return (long)a + y;
            return Values.ToDouble(a) + Values.ToDouble(b);
        }

        static string Unit(string unit)
        {
            switch (unit)
            {
                case "yy": case "yyyy": return "year";
                case "qq": case "q": return "quarter";
                case "mm": case "m": return "month";
                case "dy": case "y": return "dayofyear";
                case "dd": case "d": return "day";
                case "wk": case "ww": return "week";
                case "dw": case "w": return "weekday";
                case "hh": return "hour";
                case "mi": case "n": return "minute";
                case "ss": case "s": return "second";
                case "ms": return "millisecond";
                default: return unit;
            }
        }

        static DateTime DateAdd(string unit, long n, DateTime d)
        {
            switch (Unit(unit))
            {
                case "year": return d.AddYears((int)n);
                case "quarter": return d.AddMonths((int)n * 3);
                case "month": return d.AddMonths((int)n);
                case "week": return d.AddDays(n * 7);
                case "hour": return d.AddHours(n);
                case "minute": return d.AddMinutes(n);
                case "second": return d.AddSeconds(n);
                case "millisecond": return d.AddMilliseconds(n);
                default: return d.AddDays(n);
            }
        }

        /// <summary>DATEDIFF counts the boundaries of the unit crossed between a and b.</summary>
        static long DateDiff(string unit, DateTime a, DateTime b)
        {
            switch (Unit(unit))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "week": return ((b.Date - a.Date).Days + (int)a.DayOfWeek - (int)b.DayOfWeek) / 7;
                case "hour": return (Floor(b, TimeSpan.TicksPerHour) - Floor(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": return (Floor(b, TimeSpan.TicksPerMinute) - Floor(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": return (Floor(b, TimeSpan.TicksPerSecond) - Floor(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                case "millisecond": return (long)(b - a).TotalMilliseconds;
                default: return (b.Date - a.Date).Days;
            }
        }

        static long Floor(DateTime d, long unit) { return d.Ticks - d.Ticks % unit; }

        static long DatePart(string unit, DateTime d)
        {
            switch (Unit(unit))
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "week": return (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1;
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                case "millisecond": return d.Millisecond;
                default: return d.Day;
            }
        }
    }
}
