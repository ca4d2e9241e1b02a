// Stands in for Microsoft SQL Server (which cannot run on these machines): SQL Server data types,
// value conversions and the SQLite functions/collation that give T-SQL semantics.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStub;

public enum Kd { Unknown, Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Money, Float, Real, Text, DateTime, Date, DateTime2, Time, Guid, Binary }

public sealed class SqlError : Exception
{
    public int Number, Class;
    public SqlError(int number, string msg, int cls = 16) : base(msg) { Number = number; Class = cls; }
}

public sealed class SqlType
{
    public Kd K; public int Len; public int Prec = 18, Scale;   // Len: 0 unspecified, -1 max
    static readonly ConcurrentDictionary<string, SqlType> cache = new();
    public static readonly SqlType Unknown = new() { K = Kd.Unknown };

    public static SqlType Parse(string spec) => spec == null ? Unknown : cache.GetOrAdd(spec, ParseNew);

    static SqlType ParseNew(string spec)
    {
        // SQLite storage classes (expressions, identity columns, CREATE TABLE AS): types come from the values.
        if (spec.Trim() is "" or "INTEGER" or "REAL" or "TEXT" or "NUM" or "NUMERIC" or "BLOB") return Unknown;
        var parts = Regex.Split(spec.ToLowerInvariant().Trim(), @"[\s_(),]+").Where(x => x.Length > 0).ToList();
        string b = parts[0];
        var nums = parts.Skip(1).Where(x => x is not ("real" or "text" or "blob")).Select(x => x == "max" ? -1 : int.TryParse(x, out var v) ? v : int.MinValue).Where(v => v != int.MinValue).ToList();
        var t = new SqlType();
        switch (b)
        {
            case "int": case "integer": t.K = Kd.Int; break;
            case "bigint": t.K = Kd.BigInt; break;
            case "smallint": t.K = Kd.SmallInt; break;
            case "tinyint": t.K = Kd.TinyInt; break;
            case "bit": t.K = Kd.Bit; break;
            case "decimal": case "numeric": case "dec":
                t.K = Kd.Decimal; t.Prec = nums.Count > 0 ? nums[0] : 18; t.Scale = nums.Count > 1 ? nums[1] : 0; break;
            case "money": t.K = Kd.Money; t.Prec = 19; t.Scale = 4; break;
            case "smallmoney": t.K = Kd.Money; t.Prec = 10; t.Scale = 4; break;
            case "float": case "double": t.K = nums.Count > 0 && nums[0] <= 24 ? Kd.Real : Kd.Float; break;
            case "real": t.K = Kd.Real; break;
            case "nvarchar": case "varchar": case "nchar": case "char": case "ntext": case "text": case "sysname": case "xml": case "character": case "string":
                t.K = Kd.Text; t.Len = b is "ntext" or "text" or "xml" ? -1 : b == "sysname" ? 128 : nums.Count > 0 ? nums[0] : 0; break;
            // smalldatetime is treated as plain datetime here, so seconds are kept, unlike SQL
            // Server, which rounds smalldatetime values to the nearest minute.
            case "datetime": case "smalldatetime": t.K = Kd.DateTime; break;
            case "date": t.K = Kd.Date; break;
            // datetimeoffset is folded into datetime2 here, so no time-zone offset is kept, unlike
            // SQL Server, which stores the offset with the value.
            case "datetime2": case "datetimeoffset": t.K = Kd.DateTime2; break;
            case "time": t.K = Kd.Time; break;
            case "uniqueidentifier": t.K = Kd.Guid; break;
            case "varbinary": case "binary": case "image": case "timestamp": case "rowversion":
                t.K = Kd.Binary; t.Len = b == "image" ? -1 : nums.Count > 0 ? nums[0] : 0; break;
            default: t.K = Kd.Unknown; break;
        }
        return t;
    }

    // Declared type written into SQLite tables: lower-case, affinity chosen by the suffix.
    public string Decl() => K switch
    {
        Kd.Int => "int", Kd.BigInt => "bigint", Kd.SmallInt => "smallint", Kd.TinyInt => "tinyint", Kd.Bit => "bit",
        Kd.Decimal => $"decimal_real_{Prec}_{Scale}", Kd.Money => "money_real", Kd.Float => "float", Kd.Real => "real",
        Kd.Text => "nvarchar_" + (Len <= 0 ? "max" : Len.ToString()),
        Kd.DateTime => "datetime_text", Kd.Date => "date_text", Kd.DateTime2 => "datetime2_text", Kd.Time => "time_text",
        Kd.Guid => "uniqueidentifier_text", Kd.Binary => "varbinary_blob", _ => "sql_variant"
    };

    public bool IsText => K == Kd.Text;
    public string Name => K switch { Kd.Text => "nvarchar", Kd.Money => "money", Kd.Decimal => "numeric", _ => K.ToString().ToLowerInvariant() };
}

public static class Conv
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public static readonly CultureInfo Tr = new("tr-TR");
    public static readonly DateTime Base1900 = new(1900, 1, 1);

    public static bool IsNull(object v) => v == null || v is DBNull;

    static readonly string[] DateFormats =
    {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d",
        "yyyy-M-dTH:m:s", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-dd HH:mm:ss.FFFFFFF zzz", "yyyyMMdd", "yyyyMMdd H:m:s", "yyyyMMdd H:m:s.FFF",
        "d.M.yyyy H:m:s", "d.M.yyyy H:m", "d.M.yyyy", "M/d/yyyy h:m:s tt", "M/d/yyyy H:m:s", "M/d/yyyy H:m", "M/d/yyyy",
        "H:m:s.FFFFFFF", "H:m:s", "H:m", "yyyy/M/d", "yyyy/M/d H:m:s", "MMM d yyyy h:mmtt", "MMM  d yyyy h:mmtt", "yyyy.M.d"
    };

    public static bool TryDate(object v, out DateTime d)
    {
        d = default;
        switch (v)
        {
            case long l: d = Base1900.AddDays(l); return true;
            case double x: d = Base1900.AddDays(x); return true;
            case DateTime dt: d = dt; return true;
            case string s:
                s = s.Trim();
                if (s.Length == 0) { d = Base1900; return true; }
                if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out d))
                { if (d.Year == 1 && d.Month == 1 && d.Day == 1) d = Base1900 + d.TimeOfDay; return true; }
                return DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
        }
        return false;
    }

    /// <summary>
    /// Milliseconds are written exactly here, while SQL Server datetime rounds them to steps of
    /// .000, .003 or .007 seconds. Every date kind, datetime2 included, is cut to three fractional
    /// digits rather than up to seven.
    /// </summary>
    public static string DateText(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
    static readonly Regex Canon = new(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d\d\d$", RegexOptions.Compiled);
    public static bool IsCanonDate(string s) => s.Length == 23 && Canon.IsMatch(s);
    static readonly Regex DateLit = new(@"^\d{4}-\d{1,2}-\d{1,2}([ T]\d{1,2}:\d\d(:\d\d(\.\d{1,7})?)?)?$", RegexOptions.Compiled);
    public static bool LooksDate(string s) => s.Length >= 8 && s.Length <= 27 && DateLit.IsMatch(s);

    public static object Date(object v)
    {
        if (IsNull(v)) return null;
        if (v is string s && IsCanonDate(s)) return s;
        if (TryDate(v, out var d)) return DateText(d);
        throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
    }

    public static bool TryNum(object v, out double d, out long l, out bool isInt)
    {
        d = 0; l = 0; isInt = false;
        switch (v)
        {
            case long x: l = x; d = x; isInt = true; return true;
            case double x: d = x; return true;
            case string s:
                s = s.Trim();
                if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out l)) { d = l; isInt = true; return true; }
                return double.TryParse(s, NumberStyles.Float, Inv, out d);
            case byte[] b when b.Length <= 8:
                foreach (var x in b) l = (l << 8) | x; d = l; isInt = true; return true;
        }
        return false;
    }

    public static string NumText(object v) => v switch
    {
        long l => l.ToString(Inv),
        double d => Math.Abs(d) < 1e15 && Math.Abs(d) > 1e-6 || d == 0 ? ((decimal)d).ToString(Inv) : d.ToString("R", Inv),
        _ => Convert.ToString(v, Inv)
    };

    static string TypeWord(object v) => v is string ? "nvarchar" : v is double ? "float" : v is byte[] ? "varbinary" : "int";

    // Converts v for storage/comparison as type ty (implicit when !explicitCast: errors on truncation).
    public static object To(SqlType ty, object v, bool explicitCast = false, int style = -1)
    {
        if (IsNull(v)) return null;
        switch (ty.K)
        {
            case Kd.Int: case Kd.BigInt: case Kd.SmallInt: case Kd.TinyInt:
                {
                    if (v is string s0 && s0.Trim().Length == 0) return 0L;
                    if (v is string s1 && IsCanonDate(s1) && TryDate(s1, out var dd)) return (long)Math.Floor((dd - Base1900).TotalDays + (dd.TimeOfDay.TotalHours >= 12 ? 1 : 0));
                    if (!TryNum(v, out var d, out var l, out var isInt) || (v is string && !isInt))
                        throw new SqlError(245, $"Conversion failed when converting the {TypeWord(v)} value '{Text(v)}' to data type {ty.K.ToString().ToLowerInvariant()}.");
                    if (!isInt) { if (Math.Abs(d) >= 9.2e18) throw Overflow(ty); l = (long)Math.Truncate(d); }
                    long min = ty.K switch { Kd.Int => int.MinValue, Kd.SmallInt => short.MinValue, Kd.TinyInt => 0, _ => long.MinValue };
                    long max = ty.K switch { Kd.Int => int.MaxValue, Kd.SmallInt => short.MaxValue, Kd.TinyInt => 255, _ => long.MaxValue };
                    if (l < min || l > max) throw Overflow(ty);
                    return l;
                }
            case Kd.Bit:
                {
                    if (v is string s)
                    {
                        s = s.Trim();
                        if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
                        if (s.Equals("false", StringComparison.OrdinalIgnoreCase) || s.Length == 0) return 0L;
                    }
                    if (!TryNum(v, out var d, out _, out _)) throw new SqlError(245, $"Conversion failed when converting the {TypeWord(v)} value '{Text(v)}' to data type bit.");
                    return d != 0 ? 1L : 0L;
                }
            case Kd.Decimal: case Kd.Money: case Kd.Float: case Kd.Real:
                {
                    if (!TryNum(v, out var d, out _, out _))
                        throw new SqlError(8114, $"Error converting data type {TypeWord(v)} to {(ty.K is Kd.Float or Kd.Real ? "float" : "numeric")}.");
                    // Decimal and money values are rounded to their scale but kept as doubles and
                    // never checked against their precision. SQL Server raises an arithmetic
                    // overflow when a value needs more digits than the declared precision allows.
                    if (ty.K is Kd.Decimal or Kd.Money) d = Math.Round(d, ty.Scale, MidpointRounding.AwayFromZero);
                    return d;
                }
            case Kd.Text:
                {
                    string s = v is string x ? x : v is byte[] b ? Encoding.Unicode.GetString(b) : NumText(v);
                    if (explicitCast && IsCanonDate(s) && TryDate(s, out var dd)) s = DateStyle(dd, style < 0 ? 0 : style);
                    // A text type declared without a length holds any length here outside an
                    // explicit cast. SQL Server gives such a declaration a length of one, and 30
                    // only inside CAST or CONVERT.
                    int len = ty.Len == 0 ? (explicitCast ? 30 : -1) : ty.Len;
                    if (len > 0 && s.Length > len)
                    {
                        if (explicitCast) s = s.Substring(0, len);
                        else if (s.TrimEnd(' ').Length > len) throw new SqlError(8152, $"String or binary data would be truncated. Truncated value: '{s.Substring(0, len)}'.");
                        else s = s.Substring(0, len);
                    }
                    return s;
                }
            case Kd.DateTime: case Kd.DateTime2:
                if (v is string sd && style >= 0 && style is 103 or 104 or 105 or 3 or 4 or 5)
                { if (DateTime.TryParseExact(sd.Trim(), new[] { "d/M/yyyy", "d.M.yyyy", "d-M-yyyy", "d/M/yy", "d.M.yy", "d-M-yy", "d.M.yyyy H:m:s", "d/M/yyyy H:m:s" }, Inv, DateTimeStyles.AllowWhiteSpaces, out var dx)) return DateText(dx); }
                return Date(v);
            case Kd.Date:
                { var s = Date(v); return s == null ? null : DateText(DateTime.ParseExact((string)s, "yyyy-MM-dd HH:mm:ss.fff", Inv).Date); }
            case Kd.Time:
                { var s = (string)Date(v); return s?.Substring(11); }
            case Kd.Guid:
                {
                    if (v is byte[] gb && gb.Length == 16) return new Guid(gb).ToString("D").ToUpperInvariant();
                    if (v is string gs && Guid.TryParse(gs.Trim(), out var g)) return g.ToString("D").ToUpperInvariant();
                    throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                }
            case Kd.Binary:
                // Integers become eight big-endian bytes here, because all integers are longs. SQL
                // Server gives four bytes for an int, so CAST(1 AS varbinary) is 0x00000001 there
                // but 0x0000000000000001 here. No declared binary length is applied.
                return v is byte[] ? v : v is string bs ? Encoding.Unicode.GetBytes(bs) : v is long bl ? BitConverter.GetBytes(bl).Reverse().ToArray() : v;
        }
        return v;
    }

    static SqlError Overflow(SqlType ty) => new(8115, $"Arithmetic overflow error converting expression to data type {ty.K.ToString().ToLowerInvariant()}.");

    public static string DateStyle(DateTime d, int style) => style switch
    {
        1 => d.ToString("MM/dd/yy", Inv), 101 => d.ToString("MM/dd/yyyy", Inv),
        3 => d.ToString("dd/MM/yy", Inv), 103 => d.ToString("dd/MM/yyyy", Inv),
        4 => d.ToString("dd.MM.yy", Inv), 104 => d.ToString("dd.MM.yyyy", Inv),
        5 => d.ToString("dd-MM-yy", Inv), 105 => d.ToString("dd-MM-yyyy", Inv),
        8 or 108 => d.ToString("HH:mm:ss", Inv), 112 => d.ToString("yyyyMMdd", Inv), 23 => d.ToString("yyyy-MM-dd", Inv),
        20 or 120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv), 21 or 121 => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
        126 or 127 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
        _ => d.ToString("MMM", Inv) + " " + d.Day.ToString(Inv).PadLeft(2) + " " + d.ToString("yyyy h:mmtt", Inv)
    };

    public static string Text(object v) => v switch { null => null, DBNull => null, string s => s, byte[] b => "0x" + Convert.ToHexString(b), _ => NumText(v) };

    public static string Fold(string s)
    {
        var sb = new StringBuilder(s.Length);
        foreach (var c in s) sb.Append(c is 'İ' or 'I' or 'ı' ? 'i' : char.ToLowerInvariant(c));
        return sb.ToString();
    }
}

public static class Funcs
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly CompareInfo TrCmp = Conv.Tr.CompareInfo;
    static readonly ConcurrentDictionary<string, Regex> likeCache = new();
    static object N(object v) => v is DBNull ? null : v;

    public static void Register(SqliteConnection c)
    {
        c.CreateCollation("TR_CI", (a, b) => TrCmp.Compare(Conv.Fold(a.TrimEnd(' ')), Conv.Fold(b.TrimEnd(' ')), CompareOptions.None));
        F(c, "getdate", a => Conv.DateText(DateTime.Now));
        F(c, "getutcdate", a => Conv.DateText(DateTime.UtcNow));
        F(c, "newid", a => Guid.NewGuid().ToString("D").ToUpperInvariant());
        F(c, "tadd", a => Arith('+', N(a[0]), N(a[1])));
        F(c, "tsub", a => Arith('-', N(a[0]), N(a[1])));
        F(c, "tmul", a => Arith('*', N(a[0]), N(a[1])));
        F(c, "tdiv", a => Arith('/', N(a[0]), N(a[1])));
        F(c, "tmod", a => Arith('%', N(a[0]), N(a[1])));
        c.CreateAggregate<object, (decimal s, bool any, bool ints, long l), object>("tsum", (0m, false, true, 0L), (acc, v) =>
        {
            v = N(v); if (v == null || !Conv.TryNum(v, out var d, out var l, out var isInt)) return acc;
            return (acc.s + (isInt ? l : Dec(d)), true, acc.ints && isInt && v is not string, acc.l + (isInt ? l : 0));
        }, acc => !acc.any ? null : acc.ints ? acc.l : (object)(double)acc.s, true);
        c.CreateAggregate<object, (decimal s, long n, bool ints), object>("tavg", (0m, 0L, true), (acc, v) =>
        {
            v = N(v); if (v == null || !Conv.TryNum(v, out var d, out var l, out var isInt)) return acc;
            return (acc.s + (isInt ? l : Dec(d)), acc.n + 1, acc.ints && isInt && v is not string);
        }, acc => acc.n == 0 ? null : acc.ints ? (long)decimal.Truncate(acc.s / acc.n) : (object)(double)(acc.s / acc.n), true);
        F(c, "tconv", a =>
        {
            try { return Conv.To(SqlType.Parse((string)a[0]), N(a[1])); }
            catch (SqlError e) when (a.Length > 2) { throw new SqlError(e.Number, e.Message.TrimEnd('.') + $" (column '{a[2]}').", e.Class); }
        });
        F(c, "tcast", a => Conv.To(SqlType.Parse((string)a[0]), N(a[1]), true, a.Length > 2 && N(a[2]) is long st ? (int)st : -1));
        F(c, "tlen", a => N(a[0]) is { } v ? (long)Conv.Text(v).TrimEnd(' ').Length : null);
        // Every non-text, non-binary value reports 8 bytes, and every string reports 2 bytes per
        // character. SQL Server gives 4 for an int and 1 per character for varchar.
        F(c, "datalength", a => N(a[0]) switch { null => null, byte[] b => (long)b.Length, string s => (long)s.Length * 2, _ => 8L });
        F(c, "tcharindex", a =>
        {
            if (N(a[0]) == null || N(a[1]) == null) return null;
            int start = a.Length > 2 && N(a[2]) is long s ? Math.Max(0, (int)s - 1) : 0;
            string h = Conv.Fold(Conv.Text(a[1])); if (start > h.Length) return 0L;
            return (long)(h.IndexOf(Conv.Fold(Conv.Text(a[0])), start, StringComparison.Ordinal) + 1);
        });
        F(c, "tleft", a => N(a[0]) == null || N(a[1]) == null ? null : Conv.Text(a[0]) is var s && s.Length > (long)a[1] ? s.Substring(0, (int)Math.Max(0, (long)a[1])) : Conv.Text(a[0]));
        F(c, "tright", a => N(a[0]) == null || N(a[1]) == null ? null : Conv.Text(a[0]) is var s && s.Length > (long)a[1] ? s.Substring(s.Length - (int)Math.Max(0, (long)a[1])) : Conv.Text(a[0]));
        F(c, "replicate", a => N(a[0]) == null ? null : string.Concat(Enumerable.Repeat(Conv.Text(a[0]), (int)Math.Max(0, Convert.ToInt64(a[1])))));
        F(c, "space", a => new string(' ', (int)Math.Max(0, Convert.ToInt64(a[0]))));
        F(c, "tisnumeric", a => Conv.TryNum(N(a[0]), out _, out _, out _) ? 1L : 0L);
        F(c, "upper", a => N(a[0]) == null ? null : Conv.Text(a[0]).ToUpper(Conv.Tr));
        F(c, "lower", a => N(a[0]) == null ? null : Conv.Text(a[0]).ToLower(Conv.Tr));
        F(c, "floor", a => N(a[0]) switch { null => null, long l => l, var v => Math.Floor(Convert.ToDouble(v, Inv)) });
        F(c, "ceiling", a => N(a[0]) switch { null => null, long l => l, var v => Math.Ceiling(Convert.ToDouble(v, Inv)) });
        F(c, "power", a => N(a[0]) == null || N(a[1]) == null ? null : Math.Pow(Convert.ToDouble(a[0], Inv), Convert.ToDouble(a[1], Inv)));
        F(c, "sqrt", a => N(a[0]) == null ? null : Math.Sqrt(Convert.ToDouble(a[0], Inv)));
        F(c, "like", a => Like(N(a[0]), N(a[1]), a.Length > 2 ? N(a[2]) as string : null));
        F(c, "tformat", a =>
        {
            var v = N(a[0]); if (v == null) return null;
            var cul = a.Length > 2 && N(a[2]) is string cs ? new CultureInfo(cs) : Inv; string f = Conv.Text(a[1]);
            if (v is string s && Conv.IsCanonDate(s) && Conv.TryDate(s, out var d)) return d.ToString(f, cul);
            if (v is long l) return l.ToString(f, cul);
            if (v is double x) return ((decimal)x).ToString(f, cul);
            return Conv.Text(v);
        });
        F(c, "tyear", a => Part("year", a[0])); F(c, "tmonth", a => Part("month", a[0])); F(c, "tday", a => Part("day", a[0]));
        F(c, "tdatepart", a => Part((string)a[0], a[1]));
        F(c, "tdatename", a =>
        {
            if (!Conv.TryDate(N(a[1]), out var d)) return null;
            string u = Unit((string)a[0]);
            return u == "month" ? d.ToString("MMMM", Inv) : u == "weekday" ? d.ToString("dddd", Inv) : Conv.Text(Part(u, a[1]));
        });
        F(c, "tdateadd", a =>
        {
            if (N(a[1]) == null || N(a[2]) == null) return null;
            if (!Conv.TryDate(N(a[2]), out var d)) throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
            double n = Convert.ToDouble(a[1], Inv); int k = (int)Math.Truncate(n);
            d = Unit((string)a[0]) switch
            {
                "year" => d.AddYears(k), "quarter" => d.AddMonths(3 * k), "month" => d.AddMonths(k), "dayofyear" or "day" or "weekday" => d.AddDays(k),
                "week" => d.AddDays(7 * k), "hour" => d.AddHours(k), "minute" => d.AddMinutes(k), "second" => d.AddSeconds(k),
                "millisecond" => d.AddMilliseconds(k), _ => throw new SqlError(155, $"'{a[0]}' is not a recognized dateadd option.")
            };
            return Conv.DateText(d);
        });
        F(c, "tdatediff", a =>
        {
            if (N(a[1]) == null || N(a[2]) == null) return null;
            if (!Conv.TryDate(N(a[1]), out var x) || !Conv.TryDate(N(a[2]), out var y)) throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
            return Unit((string)a[0]) switch
            {
                "year" => (long)(y.Year - x.Year),
                "quarter" => (long)((y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3)),
                "month" => (long)((y.Year * 12 + y.Month) - (x.Year * 12 + x.Month)),
                "day" or "dayofyear" or "weekday" => (long)(y.Date - x.Date).TotalDays,
                "week" => (long)((y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7),
                "hour" => (long)(Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour,
                "minute" => (long)(Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute,
                "second" => (long)(Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond,
                "millisecond" => (long)(y - x).TotalMilliseconds,
                _ => throw new SqlError(155, $"'{a[0]}' is not a recognized datediff option.")
            };
        });
        F(c, "teomonth", a =>
        {
            if (!Conv.TryDate(N(a[0]), out var d)) return null;
            d = new DateTime(d.Year, d.Month, 1).AddMonths(1 + (a.Length > 1 && N(a[1]) is long m ? (int)m : 0)).AddDays(-1);
            return Conv.DateText(d);
        });
        F(c, "tdatefromparts", a => Conv.DateText(new DateTime((int)(long)a[0], (int)(long)a[1], (int)(long)a[2])));
    }

    static long Trunc(DateTime d, long unit) => d.Ticks - d.Ticks % unit;

    [ThreadStatic] public static SqlError LastError;

    static void F(SqliteConnection c, string name, Func<object[], object> f) => c.CreateFunction<object>(name, a =>
    {
        try { return f(a); }
        catch (SqlError e) { LastError = e; throw; }
        catch (Exception e) when (e is InvalidCastException or FormatException or OverflowException or ArgumentException)
        { throw new SqlError(8114, $"Error converting data type in {name}: {e.Message}"); }
    }, false);

    static string Unit(string u) => u.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond", var x => x
    };

    static object Part(string u, object v)
    {
        if (!Conv.TryDate(N(v), out var d)) return null;
        return Unit(u) switch
        {
            "year" => (long)d.Year, "quarter" => (long)((d.Month - 1) / 3 + 1), "month" => (long)d.Month, "dayofyear" => (long)d.DayOfYear,
            "day" => (long)d.Day, "week" => (long)((d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1),
            "weekday" => (long)d.DayOfWeek + 1, "hour" => (long)d.Hour, "minute" => (long)d.Minute, "second" => (long)d.Second,
            "millisecond" => (long)d.Millisecond, _ => throw new SqlError(155, $"'{u}' is not a recognized datepart option.")
        };
    }

    // (decimal)double keeps 15 significant digits, so 0.1 + 0.2 is 0.3 and money sums stay exact.
    static decimal Dec(double d) => Math.Abs(d) < 7.9e27 ? (decimal)d : throw new OverflowException();

    // T-SQL arithmetic: '+' concatenates strings, datetime +/- number moves days, int op int stays int
    // (with truncating division), other numbers are computed as decimals.
    static object Arith(char op, object a, object b)
    {
        if (a == null || b == null) return null;
        if (op == '+' && a is string sa && b is string sb) return sa + sb;
        if (op == '+' && a is byte[] ba && b is byte[] bb) return ba.Concat(bb).ToArray();
        if (op is '+' or '-' && a is string da && Conv.IsCanonDate(da) && Conv.TryDate(da, out var d1))
        {
            if (b is long or double) return Conv.DateText(d1.AddDays((op == '-' ? -1 : 1) * Convert.ToDouble(b, Inv)));
            if (op == '-' && b is string db0 && Conv.IsCanonDate(db0) && Conv.TryDate(db0, out var d0)) return Conv.DateText(Conv.Base1900 + (d1 - d0));
        }
        if (op == '+' && b is string db && Conv.IsCanonDate(db) && a is long or double && Conv.TryDate(db, out var d2)) return Conv.DateText(d2.AddDays(Convert.ToDouble(a, Inv)));
        if (!Conv.TryNum(a, out var x, out var xl, out var xi) || !Conv.TryNum(b, out var y, out var yl, out var yi))
            throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{(a is string && !Conv.TryNum(a, out _, out _, out _) ? a : b)}' to data type int.");
        if (op is '/' or '%' && y == 0) throw new SqlError(8134, "Divide by zero error encountered.");
        if (xi && yi)
        {
            // Integer results are checked only against 64-bit bounds. A sum such as 2147483647 + 1
            // therefore returns 2147483648 here, where SQL Server int arithmetic raises error
            // 8115.
            try
            {
                return op switch { '+' => checked(xl + yl), '-' => checked(xl - yl), '*' => checked(xl * yl), '/' => xl / yl, _ => xl % yl };
            }
            catch (OverflowException) { throw new SqlError(8115, "Arithmetic overflow error converting expression to data type int."); }
        }
        try
        {
            // The result comes back as a double with no tracked precision or scale. So 1.0 / 3
            // gives 0.3333333333333333 here, where SQL Server's decimal rules give a fixed number
            // of decimal places.
            decimal p = xi ? xl : Dec(x), q = yi ? yl : Dec(y);
            return (double)(op switch { '+' => p + q, '-' => p - q, '*' => p * q, '/' => p / q, _ => p % q });
        }
        catch (OverflowException) { return op switch { '+' => x + y, '-' => x - y, '*' => x * y, '/' => x / y, _ => x % y }; }
    }

    static object Like(object pat, object val, string esc)
    {
        if (pat == null || val == null) return null;
        string p = Conv.Text(pat), key = p + "\u0001" + esc;
        var rx = likeCache.GetOrAdd(key, _ =>
        {
            var sb = new StringBuilder("^"); string f = Conv.Fold(p);
            for (int i = 0; i < f.Length; i++)
            {
                char ch = f[i];
                if (esc != null && esc.Length > 0 && ch == Conv.Fold(esc)[0] && i + 1 < f.Length) { sb.Append(Regex.Escape(f[++i].ToString())); continue; }
                if (ch == '%') sb.Append(".*");
                else if (ch == '_') sb.Append('.');
                else if (ch == '[' && f.IndexOf(']', i + 1) is int j && j > i)
                {
                    string cls = f.Substring(i + 1, j - i - 1); bool neg = cls.StartsWith('^'); if (neg) cls = cls.Substring(1);
                    sb.Append('[').Append(neg ? "^" : "").Append(cls.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']'); i = j;
                }
                else sb.Append(Regex.Escape(ch.ToString()));
            }
            return new Regex(sb.Append('$').ToString(), RegexOptions.Singleline | RegexOptions.CultureInvariant);
        });
        return rx.IsMatch(Conv.Fold(Conv.Text(val))) ? 1L : 0L;
    }
}
