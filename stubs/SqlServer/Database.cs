// Stand-in for SQL Server (not Microsoft code): one SQLite file per database name, with the
// catalog (sysobjects) and the T-SQL built-in functions that SQLite lacks.
using System.Globalization;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServer;

public class SqlError : Exception
{
    public int Number;
    public SqlError(string message, int number = 50000) : base(message) { Number = number; }
}

public enum ColKind { Int, BigInt, Float, Bit, DateTime, Decimal, String, Binary }
public class Column { public string Name; public ColKind Kind; public byte Precision = 18, Scale = 4; }
public class ResultSet { public List<Column> Columns = new(); public List<object[]> Rows = new(); }

public class Database
{
    public static string Folder = ".";
    static readonly Dictionary<string, Database> all = new(StringComparer.OrdinalIgnoreCase);

    public readonly string Name;
    public readonly SqliteConnection Conn;
    public readonly object Lock = new();
    public int TxnOwner;                         // session that began the open transaction
    public readonly Dictionary<string, (string text, object parsed)> Modules = new(StringComparer.OrdinalIgnoreCase);
    Dictionary<string, string> columnKinds;      // column name -> "text" | "num" | "mixed"

    public static Database Get(string name)
    {
        if (string.IsNullOrWhiteSpace(name)) name = "master";
        lock (all)
        {
            if (!all.TryGetValue(name, out var db)) all[name] = db = new Database(name);
            return db;
        }
    }

    Database(string name)
    {
        Name = name;
        Directory.CreateDirectory(Folder);
        Conn = new SqliteConnection("Data Source=" + Path.Combine(Folder, name + ".db"));
        Conn.Open();
        Exec("PRAGMA journal_mode=WAL");
        Exec("CREATE TABLE IF NOT EXISTS __modules (name TEXT COLLATE NOCASE PRIMARY KEY, xtype TEXT, definition TEXT, id INTEGER)");
        // Unlike SQL Server's sysobjects, this view lists no system objects, keys or constraints:
        // only user tables and views (xtype U or V) plus the rows of __modules, and a table's id
        // is its SQLite rowid.
        Exec("CREATE VIEW IF NOT EXISTS sysobjects AS " +
             "SELECT name COLLATE NOCASE AS name, rowid AS id, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS xtype, " +
             "CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type FROM sqlite_master " +
             "WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%' AND name NOT LIKE '\\_\\_%' ESCAPE '\\' AND name <> 'sysobjects' " +
             "UNION ALL SELECT name, id, xtype, xtype FROM __modules");
        RegisterFunctions();
    }

    public void Exec(string sql)
    {
        using var c = Conn.CreateCommand();
        c.CommandText = sql;
        c.ExecuteNonQuery();
    }

    public void SchemaChanged() => columnKinds = null;

    /// <summary>Whether a column of this name is text in every table that has it.</summary>
    public string ColumnKind(string column)
    {
        if (columnKinds == null)
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var tables = new List<string>();
            using (var c = Conn.CreateCommand())
            {
                c.CommandText = "SELECT name FROM sqlite_master WHERE type='table' UNION ALL SELECT name FROM sqlite_temp_master WHERE type='table'";
                using var r = c.ExecuteReader();
                while (r.Read()) tables.Add(r.GetString(0));
            }
            foreach (var tname in tables)
            {
                using var c = Conn.CreateCommand();
                c.CommandText = "SELECT name, type FROM pragma_table_info($t)";
                c.Parameters.AddWithValue("$t", tname);
                using var r = c.ExecuteReader();
                while (r.Read())
                {
                    string kind = KindOf(r.GetString(1)) is ColKind.String ? "text" : "num";
                    string col = r.GetString(0);
                    map[col] = map.TryGetValue(col, out var old) && old != kind ? "mixed" : kind;
                }
            }
            columnKinds = map;
        }
        return columnKinds.TryGetValue(column, out var k) ? k : null;
    }

    /// <summary>The column kind that a declared T-SQL type gives.</summary>
    public static ColKind? KindOf(string decl) => KindOf(decl, out _, out _);
    public static ColKind? KindOf(string decl, out byte precision, out byte scale)
    {
        precision = 18; scale = 4;
        if (string.IsNullOrWhiteSpace(decl)) return null;
        string d = decl.Trim().ToUpperInvariant();
        int p = d.IndexOf('(');
        string head = (p < 0 ? d : d[..p]).Trim();
        if (p >= 0)
        {
            var args = d[(p + 1)..].TrimEnd(')', ' ').Split(',');
            if (byte.TryParse(args[0].Trim(), out var pr)) precision = pr;
            scale = args.Length > 1 && byte.TryParse(args[1].Trim(), out var sc) ? sc : (byte)0;
        }
        switch (head)
        {
            case "INT": case "INTEGER": case "SMALLINT": case "TINYINT": return ColKind.Int;
            case "BIGINT": return ColKind.BigInt;
            case "FLOAT": case "REAL": case "DOUBLE": return ColKind.Float;
            case "BIT": return ColKind.Bit;
            case "DATETIME": case "DATETIME2": case "SMALLDATETIME": case "DATE": return ColKind.DateTime;
            case "DECIMAL": case "NUMERIC": return ColKind.Decimal;
            case "MONEY": case "SMALLMONEY": precision = 19; scale = 4; return ColKind.Decimal;
            case "VARBINARY": case "BINARY": case "IMAGE": case "BLOB": case "TIMESTAMP": return ColKind.Binary;
            case "CHAR": case "VARCHAR": case "NCHAR": case "NVARCHAR": case "TEXT": case "NTEXT": case "XML":
            case "UNIQUEIDENTIFIER": case "SYSNAME": return ColKind.String;
        }
        return null;
    }

    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly string[] DateFormats =
    {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss",
        "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-dd HH:mm", "MM/dd/yyyy HH:mm:ss", "MM/dd/yyyy"
    };

    public static DateTime? ParseDate(object v, int style = 0)
    {
        if (v == null) return null;
        if (v is DateTime dt) return dt;
        if (v is long or double) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v));
        string s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
        if (style == 103 && DateTime.TryParseExact(s, new[] { "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d1)) return d1;
        if (DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
        if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
        throw new SqlError("Conversion failed when converting date and/or time from character string.", 241);
    }

    /// <summary>CONVERT/CAST: a value turned into the T-SQL type, in the form this store keeps it.</summary>
    public static object Convert_(string type, object v, int style = 0)
    {
        if (v == null) return null;
        var kind = KindOf(type, out _, out byte scale);
        var inv = CultureInfo.InvariantCulture;
        switch (kind)
        {
            case ColKind.Int:
            case ColKind.BigInt:
                if (v is string si)
                {
                    if (long.TryParse(si.Trim(), NumberStyles.Integer, inv, out var l)) return l;
                    throw new SqlError($"Conversion failed when converting the varchar value '{si}' to data type int.", 245);
                }
                return v is byte[] ? 0L : (long)Math.Truncate(Convert.ToDouble(v, inv));
            case ColKind.Bit:
                // Only "true" in any case or "1" gives 1, and every other string, such as "2" or
                // "abc", gives 0; SQL Server gives 1 for any nonzero numeric string and rejects
                // non-numeric text with a conversion error.
                if (v is string sb) return sb.Equals("true", StringComparison.OrdinalIgnoreCase) || sb.Trim() == "1" ? 1L : 0L;
                return Convert.ToDouble(v, inv) != 0 ? 1L : 0L;
            case ColKind.Float:
                return v is string sf ? double.Parse(sf.Trim(), inv) : Convert.ToDouble(v, inv);
            case ColKind.Decimal:
                // Decimals are kept here as a double rounded to the declared scale, and the
                // precision is ignored. They can carry binary rounding error and never overflow:
                // CONVERT(DECIMAL(5,2), 123456.789) gives 123456.79 here, where SQL Server raises
                // an arithmetic overflow error.
                return Math.Round(v is string sd ? double.Parse(sd.Trim(), inv) : Convert.ToDouble(v, inv), scale);
            case ColKind.DateTime:
                {
                    var d = ParseDate(v, style).Value;
                    if (type.Trim().StartsWith("DATE", StringComparison.OrdinalIgnoreCase) && type.Trim().Length == 4) d = d.Date;
                    return d.ToString(DateFormat, inv);
                }
            case ColKind.Binary:
                return v is byte[] ? v : System.Text.Encoding.UTF8.GetBytes(Convert.ToString(v, inv));
            default:
                {
                    string s;
                    if (v is double dv) s = dv.ToString("0.############", inv);
                    else if (v is byte[] bv) s = System.Text.Encoding.UTF8.GetString(bv);
                    else s = Convert.ToString(v, inv);
                    // This store keeps dates as text, so a string that reads as a date is
                    // reformatted by the style here. SQL Server applies a style only when the
                    // source is a date or time type and returns a string source unchanged.
                    if (style != 0 && v is string && DateTime.TryParseExact(s, DateFormats, inv, DateTimeStyles.None, out var d))
                        s = style switch
                        {
                            103 => d.ToString("dd/MM/yyyy", inv), 101 => d.ToString("MM/dd/yyyy", inv), 112 => d.ToString("yyyyMMdd", inv),
                            120 => d.ToString("yyyy-MM-dd HH:mm:ss", inv), 23 => d.ToString("yyyy-MM-dd", inv), _ => d.ToString(DateFormat, inv)
                        };
                    int p = type.IndexOf('(');
                    if (p > 0 && int.TryParse(type[(p + 1)..].TrimEnd(')', ' '), out int n) && n > 0 && s.Length > n) s = s[..n];
                    return s;
                }
        }
    }

    static DateTime D(object v) => ParseDate(v).Value;
    static string Ds(DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);

    /// <summary>
    /// Weekday always counts Sunday as 1, and weeks always start on Sunday. SQL Server does this
    /// only under its default DATEFIRST of 7, and Part takes no first-day setting.
    /// </summary>
    static int Part(string part, DateTime d) => part.ToLowerInvariant() switch
    {
        "year" or "yy" or "yyyy" => d.Year,
        "month" or "mm" or "m" => d.Month,
        "day" or "dd" or "d" => d.Day,
        "hour" or "hh" => d.Hour,
        "minute" or "mi" or "n" => d.Minute,
        "second" or "ss" or "s" => d.Second,
        "quarter" or "qq" or "q" => (d.Month - 1) / 3 + 1,
        "dayofyear" or "dy" or "y" => d.DayOfYear,
        "weekday" or "dw" => (int)d.DayOfWeek + 1,
        "week" or "wk" or "ww" => CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday),
        _ => throw new SqlError($"'{part}' is not a recognized datepart option.")
    };

    void RegisterFunctions()
    {
        Conn.CreateFunction("tsql_convert", (object[] a) => Convert_((string)a[0], a[1], a.Length > 2 && a[2] != null ? Convert.ToInt32(a[2]) : 0));
        Conn.CreateFunction("tsql_getdate", (object[] a) => Ds(DateTime.Now));
        Conn.CreateFunction("tsql_newid", (object[] a) => Guid.NewGuid().ToString().ToUpperInvariant());
        Conn.CreateFunction("tsql_len", (object[] a) => a[0] == null ? null : (object)(long)Convert_("NVARCHAR", a[0]).ToString().TrimEnd(' ').Length);
        // A negative length gives an empty string here, where SQL Server's LEFT raises an invalid
        // length error.
        Conn.CreateFunction("tsql_left", (object[] a) => a[0] == null ? null : Sub(Convert_("NVARCHAR", a[0]).ToString(), 0, Convert.ToInt32(a[1])));
        Conn.CreateFunction("tsql_right", (object[] a) =>
        {
            if (a[0] == null) return null;
            var s = Convert_("NVARCHAR", a[0]).ToString(); int n = Math.Min(s.Length, Convert.ToInt32(a[1]));
            return s[(s.Length - n)..];
        });
        Conn.CreateFunction("tsql_charindex", (object[] a) =>
        {
            if (a[0] == null || a[1] == null) return null;
            string find = a[0].ToString(), s = a[1].ToString();
            int start = a.Length > 2 && a[2] != null ? Math.Max(1, Convert.ToInt32(a[2])) : 1;
            if (start > s.Length) return (object)0L;
            return (object)(long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
        });
        Conn.CreateFunction("tsql_datepart", (object[] a) => a[1] == null ? null : (object)(long)Part((string)a[0], D(a[1])));
        Conn.CreateFunction("tsql_dateadd", (object[] a) =>
        {
            if (a[2] == null || a[1] == null) return null;
            var d = D(a[2]); int n = Convert.ToInt32(a[1]);
            // An unrecognized date part adds milliseconds here instead of raising SQL Server's
            // datepart error.
            d = ((string)a[0]).ToLowerInvariant() switch
            {
                "year" or "yy" or "yyyy" => d.AddYears(n), "month" or "mm" or "m" => d.AddMonths(n),
                "day" or "dd" or "d" or "dayofyear" or "dy" or "y" or "weekday" or "dw" => d.AddDays(n),
                "week" or "wk" or "ww" => d.AddDays(7 * n), "hour" or "hh" => d.AddHours(n),
                "minute" or "mi" or "n" => d.AddMinutes(n), "second" or "ss" or "s" => d.AddSeconds(n),
                "quarter" or "qq" or "q" => d.AddMonths(3 * n), _ => d.AddMilliseconds(n)
            };
            return Ds(d);
        });
        Conn.CreateFunction("tsql_datediff", (object[] a) =>
        {
            if (a[1] == null || a[2] == null) return null;
            DateTime x = D(a[1]), y = D(a[2]);
            // Year, month, hour and minute are counted as crossed boundaries, as in SQL Server.
            // Second is the truncated elapsed time here, so 0.9 s to 1.1 s gives 0 where SQL
            // Server gives 1. Week, quarter, millisecond and every other part fall to the
            // day-boundary count, where SQL Server counts that part's own boundaries.
            return (object)(long)(((string)a[0]).ToLowerInvariant() switch
            {
                "year" or "yy" or "yyyy" => y.Year - x.Year,
                "month" or "mm" or "m" => (y.Year - x.Year) * 12 + y.Month - x.Month,
                "hour" or "hh" => (long)(y.Date.AddHours(y.Hour) - x.Date.AddHours(x.Hour)).TotalHours,
                "minute" or "mi" or "n" => (long)(new DateTime(y.Year, y.Month, y.Day, y.Hour, y.Minute, 0) - new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, 0)).TotalMinutes,
                "second" or "ss" or "s" => (long)(y - x).TotalSeconds,
                _ => (long)(y.Date - x.Date).TotalDays
            });
        });
        Conn.CreateFunction("tsql_isnumeric", (object[] a) => a[0] is long or double || (a[0] is string s && double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out _)) ? 1L : 0L);
        // A negative count gives an empty string here, whereas SQL Server's REPLICATE returns
        // NULL.
        Conn.CreateFunction("tsql_replicate", (object[] a) => a[0] == null ? null : string.Concat(Enumerable.Repeat(a[0].ToString(), Math.Max(0, Convert.ToInt32(a[1])))));
    }

    static string Sub(string s, int start, int n) => s.Substring(start, Math.Max(0, Math.Min(n, s.Length - start)));

    /// <summary>Runs one SQLite statement with named parameters; rows come back with their declared types.</summary>
    public (ResultSet rs, long changes) Run(string sql, Func<string, object> param, List<string> hints = null)
    {
        var db = Conn.Handle;
        int rc = raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt st, out string _);
        if (rc != raw.SQLITE_OK)
        {
            Console.Error.WriteLine("SQLite: " + sql);
            throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
        }
        try
        {
            int np = raw.sqlite3_bind_parameter_count(st);
            for (int k = 1; k <= np; k++)
                Bind(st, k, param(raw.sqlite3_bind_parameter_name(st, k).utf8_to_string()));
            int nc = raw.sqlite3_column_count(st);
            ResultSet rs = null;
            string[] decl = null;
            if (nc > 0)
            {
                rs = new ResultSet();
                decl = new string[nc];
                for (int c = 0; c < nc; c++)
                {
                    decl[c] = raw.sqlite3_column_decltype(st, c).utf8_to_string();
                    if (decl[c] == null && hints != null && c < hints.Count) decl[c] = hints[c];
                    string name = raw.sqlite3_column_name(st, c).utf8_to_string();
                    // an expression without an alias has no name, as in SQL Server
                    if (name.Contains('(') || name.Contains('\'') || name.StartsWith('@') || double.TryParse(name, out _)) name = "";
                    rs.Columns.Add(new Column { Name = name });
                }
            }
            while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
            {
                var row = new object[nc];
                for (int c = 0; c < nc; c++)
                    row[c] = raw.sqlite3_column_type(st, c) switch
                    {
                        raw.SQLITE_INTEGER => raw.sqlite3_column_int64(st, c),
                        raw.SQLITE_FLOAT => raw.sqlite3_column_double(st, c),
                        raw.SQLITE_TEXT => raw.sqlite3_column_text(st, c).utf8_to_string(),
                        raw.SQLITE_BLOB => raw.sqlite3_column_blob(st, c).ToArray(),
                        _ => null
                    };
                rs.Rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
            if (rs != null) Type(rs, decl);
            return (rs, raw.sqlite3_changes(db));
        }
        finally { raw.sqlite3_finalize(st); }
    }

    static void Bind(sqlite3_stmt st, int k, object v)
    {
        switch (v)
        {
            case null: raw.sqlite3_bind_null(st, k); break;
            case long l: raw.sqlite3_bind_int64(st, k, l); break;
            case int i: raw.sqlite3_bind_int64(st, k, i); break;
            case bool b: raw.sqlite3_bind_int64(st, k, b ? 1 : 0); break;
            case double d: raw.sqlite3_bind_double(st, k, d); break;
            case decimal m: raw.sqlite3_bind_double(st, k, (double)m); break;
            case DateTime dt: raw.sqlite3_bind_text(st, k, Ds(dt)); break;
            case byte[] bytes: raw.sqlite3_bind_blob(st, k, bytes); break;
            default: raw.sqlite3_bind_text(st, k, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
        }
    }

    static readonly System.Text.RegularExpressions.Regex DateLike = new(@"^\d{4}-\d{2}-\d{2}[ T]\d{2}:\d{2}:\d{2}");

    /// <summary>Gives each column its kind: the declared type, else what its values are.</summary>
    static void Type(ResultSet rs, string[] decl)
    {
        for (int c = 0; c < rs.Columns.Count; c++)
        {
            var col = rs.Columns[c];
            var kind = KindOf(decl[c], out col.Precision, out col.Scale);
            var values = rs.Rows.Select(r => r[c]).Where(v => v != null).ToList();
            if (kind == null)
            {
                if (values.Count == 0) kind = ColKind.String;
                else if (values.All(v => v is long)) kind = values.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? ColKind.Int : ColKind.BigInt;
                else if (values.All(v => v is long or double)) kind = ColKind.Float;
                else if (values.All(v => v is byte[])) kind = ColKind.Binary;
                else if (values.All(v => v is string s && DateLike.IsMatch(s))) kind = ColKind.DateTime;
                else kind = ColKind.String;
            }
            col.Kind = kind.Value;
            for (int r = 0; r < rs.Rows.Count; r++)
            {
                var v = rs.Rows[r][c];
                if (v == null) continue;
                try
                {
                    rs.Rows[r][c] = col.Kind switch
                    {
                        ColKind.Int => (object)Convert.ToInt32(v is string s0 ? Convert_("INT", s0) : v is double d0 ? (long)d0 : v),
                        ColKind.BigInt => Convert.ToInt64(v is string s1 ? Convert_("BIGINT", s1) : v is double d1 ? (long)d1 : v),
                        ColKind.Float => Convert.ToDouble(v is string s2 ? Convert_("FLOAT", s2) : v),
                        ColKind.Decimal => Convert.ToDecimal(v is string s3 ? Convert_("FLOAT", s3) : v, CultureInfo.InvariantCulture),
                        ColKind.Bit => Convert.ToInt64(v is string s4 ? Convert_("BIT", s4) : v) != 0,
                        ColKind.DateTime => ParseDate(v).Value,
                        ColKind.Binary => v is byte[] ? v : System.Text.Encoding.UTF8.GetBytes(v.ToString()),
                        _ => Convert_("NVARCHAR", v)
                    };
                }
                catch (Exception) when (col.Kind != ColKind.String)
                {
                    // a value the declared type cannot hold: the column goes out as text
                    col.Kind = ColKind.String;
                    for (int k = 0; k < rs.Rows.Count; k++)
                        if (rs.Rows[k][c] != null) rs.Rows[k][c] = rs.Rows[k][c] is DateTime dd ? Ds(dd) : Convert_("NVARCHAR", rs.Rows[k][c]);
                    break;
                }
            }
        }
    }
}
