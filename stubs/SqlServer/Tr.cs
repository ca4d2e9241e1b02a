// Stands in for Microsoft SQL Server (which cannot run on these machines): rewrites one T-SQL
// statement or expression (token list) into SQLite SQL with the same meaning.
namespace SqlServerStub;

public sealed record ColInfo(string Name, string Decl, bool Identity);

public interface IEnv
{
    object Special(string name);              // @@IDENTITY, SCOPE_IDENTITY, @@ROWCOUNT, DB_NAME, ERROR_MESSAGE ...
    List<ColInfo> Columns(string table);      // null when the table is unknown
    long? ObjectId(string name);
}

public sealed class Tr
{
    readonly IEnv env;
    public Tr(IEnv e) { env = e; }

    static readonly Dictionary<string, string> Renames = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ISNULL"] = "ifnull", ["SUBSTRING"] = "substr", ["LEN"] = "tlen", ["CHARINDEX"] = "tcharindex", ["LEFT"] = "tleft", ["RIGHT"] = "tright",
        ["DATEADD"] = "tdateadd", ["DATEDIFF"] = "tdatediff", ["DATEDIFF_BIG"] = "tdatediff", ["DATEPART"] = "tdatepart", ["DATENAME"] = "tdatename",
        ["YEAR"] = "tyear", ["MONTH"] = "tmonth", ["DAY"] = "tday", ["ISNUMERIC"] = "tisnumeric", ["FORMAT"] = "tformat", ["EOMONTH"] = "teomonth",
        ["DATEFROMPARTS"] = "tdatefromparts", ["STRING_AGG"] = "group_concat", ["COUNT_BIG"] = "count", ["SYSDATETIME"] = "getdate",
        ["SYSUTCDATETIME"] = "getutcdate", ["CEIL"] = "ceiling", ["SUM"] = "tsum", ["AVG"] = "tavg",
    };
    static readonly HashSet<string> NotFuncs = new(StringComparer.OrdinalIgnoreCase)
    { "AND","OR","NOT","IN","EXISTS","WHEN","THEN","ELSE","SELECT","WHERE","ON","AS","FROM","VALUES","BY","IS","LIKE","BETWEEN","CASE","RETURN","IF","WHILE","INTO","JOIN","SET","HAVING","UNION","ALL" };

    public List<Tok> Statement(List<Tok> src)
    {
        var t = Common(src);
        if (t.Count > 0 && t[0].Is("INSERT")) t = Insert(t);
        else if (t.Count > 0 && t[0].Is("UPDATE")) t = Update(FromJoin(t));
        else if (t.Count > 0 && t[0].Is("DELETE")) t = Delete(t);
        return t;
    }

    public List<Tok> Expr(List<Tok> src) => Common(src);

    List<Tok> Common(List<Tok> src)
    {
        var t = new List<Tok>(src);
        Names(t); Hints(t); Specials(t); Top(t); Offset(t); OrderBy(t); Casts(t); Funcs(t);
        return Plus(t);
    }

    // ---- names: drop dbo./db.dbo., map sys.x / INFORMATION_SCHEMA.x to stand-in views ----
    public static void Names(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].IsName || i + 1 >= t.Count || t[i + 1].K != TK.Dot) continue;
            if (i > 0 && t[i - 1].K == TK.Dot) continue;
            // collect chain parts (empty part for "..")
            var parts = new List<Tok>(); int j = i;
            while (j < t.Count)
            {
                if (t[j].IsName) { parts.Add(t[j]); j++; } else parts.Add(null);
                if (j < t.Count && t[j].K == TK.Dot) j++; else break;
            }
            if (parts.Count < 2) continue;
            int drop = 0;
            if (parts[0] != null && parts[0].T.Equals("dbo", StringComparison.OrdinalIgnoreCase)) drop = 1;
            else if (parts.Count >= 3 && (parts[1] == null || parts[1].T.Equals("dbo", StringComparison.OrdinalIgnoreCase))) drop = 2;
            else if (parts[0] != null && (parts[0].T.Equals("sys", StringComparison.OrdinalIgnoreCase) || parts[0].T.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
            {
                var v = new Tok(TK.Id, (parts[0].T.Equals("sys", StringComparison.OrdinalIgnoreCase) ? "sys_" : "INFORMATION_SCHEMA_") + parts[1].T.ToLowerInvariant());
                var rest = parts.Skip(2).ToList(); var repl = new List<Tok> { v };
                foreach (var r in rest) { repl.Add(new Tok(TK.Dot, ".")); repl.Add(r); }
                t.RemoveRange(i, j - i); t.InsertRange(i, repl); continue;
            }
            if (drop == 0) continue;
            var keep = parts.Skip(drop).ToList(); var toks = new List<Tok>();
            for (int k = 0; k < keep.Count; k++) { if (k > 0) toks.Add(new Tok(TK.Dot, ".")); toks.Add(keep[k]); }
            t.RemoveRange(i, j - i); t.InsertRange(i, toks);
        }
    }

    static readonly HashSet<string> HintWords = new(StringComparer.OrdinalIgnoreCase)
    { "NOLOCK","READUNCOMMITTED","UPDLOCK","ROWLOCK","HOLDLOCK","READPAST","TABLOCK","TABLOCKX","XLOCK","PAGLOCK","NOWAIT","SERIALIZABLE","REPEATABLEREAD","READCOMMITTED","INDEX","FORCESEEK" };

    static void Hints(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].K != TK.LP || i + 1 >= t.Count || !(t[i + 1].K == TK.Word && HintWords.Contains(t[i + 1].T))) continue;
            int start = i > 0 && t[i - 1].Is("WITH") ? i - 1 : i;
            if (start == i && (i == 0 || !t[i - 1].IsName)) continue;
            // Table hints such as NOLOCK or UPDLOCK are removed with no effect on locking, whereas
            // SQL Server changes its locking or index choice for them.
            int e = Lex.Close(t, i); t.RemoveRange(start, e - start + 1); i = start - 1;
        }
        // OPTION (...) query hints at the end
        for (int i = 0; i < t.Count - 1; i++) if (t[i].Is("OPTION") && t[i + 1].K == TK.LP) { int e = Lex.Close(t, i + 1); t.RemoveRange(i, e - i + 1); i--; }
    }

    void Specials(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            // Any string literal that looks like a date is rewritten into normalized date text,
            // even where it is only compared or stored as text; SQL Server leaves string literals
            // unchanged unless they are converted.
            if (x.K == TK.Str) { if (Conv.LooksDate(x.T)) t[i] = Lex.S((string)Conv.Date(x.T)); continue; }
            if (x.K == TK.Var)
            {
                if (x.T.StartsWith("@@")) t[i] = Lit(env.Special(x.T.ToUpperInvariant()));
                else t[i] = new Tok(TK.Var, x.T.ToLowerInvariant());
                continue;
            }
            if (x.Is("CURRENT_TIMESTAMP")) { t[i] = Lex.W("getdate"); t.Insert(i + 1, Lex.LP()); t.Insert(i + 2, Lex.RP()); continue; }
            if (x.K != TK.Word || i + 1 >= t.Count || t[i + 1].K != TK.LP) continue;
            string u = x.U; int close = Lex.Close(t, i + 1);
            var args = Lex.SplitCommas(t, i + 2, close).Select(a => a.Count == 1 && a[0].K == TK.Str ? a[0].T : null).ToList();
            object val; bool hit = true;
            switch (u)
            {
                case "SCOPE_IDENTITY": val = env.Special("SCOPE_IDENTITY"); break;
                case "IDENT_CURRENT": val = env.Special("IDENT_CURRENT:" + args.FirstOrDefault()); break;
                case "DB_NAME": val = env.Special("DB_NAME"); break;
                case "ERROR_MESSAGE": case "ERROR_NUMBER": case "ERROR_SEVERITY": case "ERROR_STATE": case "ERROR_LINE": case "ERROR_PROCEDURE": val = env.Special(u); break;
                // These four functions always give sa, whatever the login; SQL Server returns the
                // actual login name, or for USER_NAME and CURRENT_USER the database user.
                case "SUSER_SNAME": case "SUSER_NAME": case "USER_NAME": case "CURRENT_USER": val = "sa"; break;
                // This is the machine name of the process running this code, whereas SQL Server's
                // HOST_NAME returns the workstation name the client sent at login.
                case "HOST_NAME": val = Environment.MachineName; break;
                // Always empty, whereas SQL Server's APP_NAME returns the application name the
                // client sent at login.
                case "APP_NAME": val = ""; break;
                case "OBJECT_ID": val = args.Count > 0 && args[0] != null ? env.ObjectId(args[0]) : null; break;
                case "COL_LENGTH":
                    {
                        var cols = args.Count > 1 && args[0] != null ? env.Columns(StripName(args[0])) : null;
                        // A positive parsed length is doubled whatever the type, and a length that
                        // is neither positive nor -1 gives 8; SQL Server doubles only for Unicode
                        // types and gives each fixed-size type its own byte size, such as 4 for
                        // int.
                        val = cols?.FirstOrDefault(c => c.Name.Equals(args[1], StringComparison.OrdinalIgnoreCase)) is { } ci ? (long?)(SqlType.Parse(ci.Decl).Len is var l && l > 0 ? l * 2 : l == -1 ? -1 : 8) : null;
                        break;
                    }
                default: hit = false; val = null; break;
            }
            if (!hit) continue;
            t.RemoveRange(i, close - i + 1); t.Insert(i, Lit(val));
        }
    }

    public static string StripName(string n)
    {
        var parts = Lex.Tokenize(n).Where(z => z.IsName).Select(z => z.T).ToList();
        return parts.Count == 0 ? n : parts[^1];
    }

    public static Tok Lit(object v) => v switch
    {
        null => Lex.W("NULL"), DBNull => Lex.W("NULL"),
        long l => new Tok(TK.Num, l.ToString(System.Globalization.CultureInfo.InvariantCulture)),
        int n => new Tok(TK.Num, n.ToString(System.Globalization.CultureInfo.InvariantCulture)),
        double d => new Tok(TK.Num, d.ToString("R", System.Globalization.CultureInfo.InvariantCulture)),
        byte[] b => new Tok(TK.Bin, Convert.ToHexString(b)),
        _ => Lex.S(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))
    };

    // ---- TOP n -> LIMIT n ----
    static void Top(List<Tok> t)
    {
        for (int s = t.Count - 1; s >= 0; s--)
        {
            if (!(t[s].Is("SELECT") || t[s].Is("UPDATE") || t[s].Is("DELETE"))) continue;
            int i = s + 1; if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
            if (i >= t.Count || !t[i].Is("TOP")) continue;
            int a = i + 1, b; List<Tok> n;
            if (a < t.Count && t[a].K == TK.LP) { b = Lex.Close(t, a); n = t.GetRange(a + 1, b - a - 1); b++; }
            else { n = new List<Tok> { t[a] }; b = a + 1; }
            // PERCENT is dropped, so TOP 10 PERCENT returns 10 rows instead of ten percent of the
            // rows as in SQL Server.
            if (b < t.Count && t[b].Is("PERCENT")) b++;
            // WITH TIES is dropped too, so rows tied with the last row under the ORDER BY are not
            // added as SQL Server would add them.
            if (b + 1 < t.Count && t[b].Is("WITH") && t[b + 1].Is("TIES")) b += 2;
            t.RemoveRange(i, b - i);
            // For UPDATE and DELETE the TOP clause is only removed and no limit takes its place,
            // so every matching row is changed, whereas SQL Server changes at most the given
            // number.
            if (!t[s].Is("SELECT")) continue;
            int d = 0, e = s + 1;
            for (; e < t.Count; e++)
            {
                if (t[e].K == TK.LP) d++;
                else if (t[e].K == TK.RP) { if (--d < 0) break; }
                else if (d == 0 && t[e].K == TK.Semi) break;
            }
            var lim = new List<Tok> { Lex.W("LIMIT") }; lim.AddRange(n);
            t.InsertRange(e, lim);
        }
    }

    // ORDER BY Name where the select list has q.Name: SQL Server takes the output column, SQLite calls it ambiguous.
    static void OrderBy(List<Tok> t)
    {
        for (int o = 0; o + 1 < t.Count; o++)
        {
            if (!t[o].Is("ORDER") || !t[o + 1].Is("BY")) continue;
            int d = 0, sel = -1;
            for (int j = o - 1; j >= 0; j--)
            {
                if (t[j].K == TK.RP) d++; else if (t[j].K == TK.LP) { if (--d < 0) break; }
                else if (d == 0 && t[j].Is("SELECT")) { sel = j; break; }
            }
            if (sel < 0) continue;
            int from = sel + 1; d = 0;
            for (; from < o; from++) { if (t[from].K == TK.LP) d++; else if (t[from].K == TK.RP) d--; else if (d == 0 && t[from].Is("FROM")) break; }
            var map = new Dictionary<string, List<Tok>>(StringComparer.OrdinalIgnoreCase);
            foreach (var it in Lex.SplitCommas(t, sel + 1, from))
                if (it.Count == 3 && it[0].IsName && it[1].K == TK.Dot && it[2].IsName) map.TryAdd(it[2].T, it);
            if (map.Count == 0) continue;
            int e = o + 2; d = 0;
            for (; e < t.Count; e++) { if (t[e].K == TK.LP) d++; else if (t[e].K == TK.RP) { if (--d < 0) break; } else if (d == 0 && (t[e].K == TK.Semi || t[e].Is("LIMIT"))) break; }
            for (int k = o + 2; k < e; k++)
            {
                bool start = k == o + 2 || t[k - 1].K == TK.Comma, end = k + 1 >= e || t[k + 1].K == TK.Comma || t[k + 1].Is("ASC") || t[k + 1].Is("DESC");
                if (start && end && t[k].IsName && map.TryGetValue(t[k].T, out var q)) { t.RemoveAt(k); t.InsertRange(k, q); k += 2; e += 2; }
            }
        }
    }

    static void Offset(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("OFFSET")) continue;
            int j = i + 1; var off = new List<Tok>();
            while (j < t.Count && !(t[j].Is("ROWS") || t[j].Is("ROW"))) off.Add(t[j++]);
            if (j >= t.Count) continue;
            int end = j + 1; var lim = new List<Tok> { new(TK.Num, "-1") };
            if (end < t.Count && t[end].Is("FETCH"))
            {
                int k = end + 2; lim = new List<Tok>();
                while (k < t.Count && !(t[k].Is("ROWS") || t[k].Is("ROW"))) lim.Add(t[k++]);
                end = k + 2;
            }
            var r = new List<Tok> { Lex.W("LIMIT") }; r.AddRange(lim); r.Add(Lex.W("OFFSET")); r.AddRange(off);
            t.RemoveRange(i, Math.Min(end, t.Count) - i); t.InsertRange(i, r);
        }
    }

    // ---- CAST / CONVERT -> tcast('type', expr[, style]) ----
    static void Casts(List<Tok> t)
    {
        for (int i = 0; i < t.Count - 1; i++)
        {
            if (t[i + 1].K != TK.LP || t[i].K != TK.Word) continue;
            string u = t[i].U; int close = Lex.Close(t, i + 1);
            List<Tok> type, expr, style = null;
            if (u is "CAST" or "TRY_CAST")
            {
                int asAt = -1, d = 0;
                for (int k = i + 2; k < close; k++) { if (t[k].K == TK.LP) d++; else if (t[k].K == TK.RP) d--; else if (d == 0 && t[k].Is("AS")) asAt = k; }
                if (asAt < 0) continue;
                expr = t.GetRange(i + 2, asAt - i - 2); type = t.GetRange(asAt + 1, close - asAt - 1);
            }
            else if (u is "CONVERT" or "TRY_CONVERT")
            {
                var parts = Lex.SplitCommas(t, i + 2, close); if (parts.Count < 2) continue;
                type = parts[0]; expr = parts[1]; style = parts.Count > 2 ? parts[2] : null;
            }
            else continue;
            var r = new List<Tok> { Lex.W("tcast"), Lex.LP(), Lex.S(string.Concat(type.Select(x => x.K == TK.Comma ? "," : x.T))), Lex.Cm() };
            r.AddRange(expr);
            if (style != null) { r.Add(Lex.Cm()); r.AddRange(style); }
            r.Add(Lex.RP());
            t.RemoveRange(i, close - i + 1); t.InsertRange(i, r);
        }
    }

    static void Funcs(List<Tok> t)
    {
        for (int i = 0; i < t.Count - 1; i++)
        {
            if (t[i].K != TK.Word || t[i + 1].K != TK.LP || (i > 0 && t[i - 1].K == TK.Dot)) continue;
            if (!Renames.TryGetValue(t[i].T, out var nn)) continue;
            string u = t[i].U;
            t[i] = Lex.W(nn);
            if (u is "DATEADD" or "DATEDIFF" or "DATEDIFF_BIG" or "DATEPART" or "DATENAME" && i + 2 < t.Count && t[i + 2].IsName) t[i + 2] = Lex.S(t[i + 2].T);
        }
    }

    // ---- arithmetic -> tmul/tdiv/tmod, then tadd/tsub: decimal-exact money math, '+' on strings concatenates ----
    static readonly HashSet<string> Kw = new(StringComparer.OrdinalIgnoreCase)
    { "SELECT","DISTINCT","FROM","WHERE","AND","OR","NOT","ON","JOIN","INNER","LEFT","RIGHT","OUTER","CROSS","FULL","GROUP","ORDER","BY","HAVING",
      "AS","IN","IS","LIKE","BETWEEN","EXISTS","CASE","WHEN","THEN","ELSE","END","UNION","ALL","INTO","VALUES","SET","UPDATE","DELETE","INSERT",
      "LIMIT","OFFSET","ASC","DESC","RETURN","IF","WHILE","TOP","WITH","ESCAPE","COLLATE","OVER","PARTITION","DEFAULT","RETURNING" };

    static bool Operand(Tok x) => (x.IsName && !(x.K == TK.Word && Kw.Contains(x.T))) || x.K is TK.Str or TK.Num or TK.Var or TK.Bin;

    static int MatchBack(List<Tok> t, int rp)
    {
        int d = 0;
        for (int j = rp; j >= 0; j--) { if (t[j].K == TK.RP) d++; else if (t[j].K == TK.LP && --d == 0) return j; }
        return 0;
    }

    static int CaseBack(List<Tok> t, int end)
    {
        int d = 0;
        for (int j = end; j >= 0; j--) { if (t[j].Is("END")) d++; else if (t[j].Is("CASE") && --d == 0) return j; }
        return 0;
    }

    static int CaseFwd(List<Tok> t, int cs)
    {
        int d = 0;
        for (int j = cs; j < t.Count; j++) { if (t[j].Is("CASE")) d++; else if (t[j].Is("END") && --d == 0) return j; }
        return t.Count - 1;
    }

    static bool Unary(List<Tok> t, int k) => k == 0 || t[k - 1].K is TK.Op or TK.LP or TK.Comma or TK.Semi || (t[k - 1].K == TK.Word && Kw.Contains(t[k - 1].T) && !t[k - 1].Is("END"));

    static int Back(List<Tok> t, int j)
    {
        if (j < 0) return -1;
        int s;
        if (t[j].K == TK.RP) { s = MatchBack(t, j); if (s > 0 && t[s - 1].K == TK.Word && !Kw.Contains(t[s - 1].T)) s--; }
        else if (t[j].Is("END")) s = CaseBack(t, j);
        else if (Operand(t[j])) { s = j; while (s >= 2 && t[s - 1].K == TK.Dot && t[s - 2].IsName) s -= 2; }
        else return -1;
        while (s > 0 && t[s - 1].K == TK.Op && t[s - 1].T is "-" or "+" or "~" && Unary(t, s - 1)) s--;
        return s;
    }

    static int Fwd(List<Tok> t, int j)
    {
        while (j < t.Count && t[j].K == TK.Op && t[j].T is "-" or "+" or "~") j++;
        if (j >= t.Count) return -1;
        if (t[j].K == TK.LP) return Lex.Close(t, j) + 1;
        if (t[j].Is("CASE")) return CaseFwd(t, j) + 1;
        if (t[j].K == TK.Word && j + 1 < t.Count && t[j + 1].K == TK.LP && !Kw.Contains(t[j].T)) return Lex.Close(t, j + 1) + 1;
        if (!Operand(t[j])) return -1;
        j++;
        while (j + 1 < t.Count && t[j].K == TK.Dot && t[j + 1].IsName) j += 2;
        return j;
    }

    static void Binary(List<Tok> t, Dictionary<string, string> ops)
    {
        for (int guard = 0; guard < 20000; guard++)
        {
            int i = -1;
            for (int k = 1; k < t.Count - 1; k++)
                if (t[k].K == TK.Op && ops.ContainsKey(t[k].T) && !Unary(t, k)) { i = k; break; }
            if (i < 0) return;
            int L = Back(t, i - 1), R = Fwd(t, i + 1);
            if (L < 0 || R < 0) { t[i] = new Tok(TK.Word, t[i].T); continue; }   // not arithmetic (SELECT *, f.*)
            var r = new List<Tok> { Lex.W(ops[t[i].T]), Lex.LP() };
            r.AddRange(t.GetRange(L, i - L)); r.Add(Lex.Cm()); r.AddRange(t.GetRange(i + 1, R - i - 1)); r.Add(Lex.RP());
            t.RemoveRange(L, R - L); t.InsertRange(L, r);
        }
    }

    static List<Tok> Plus(List<Tok> t)
    {
        for (int k = 0; k < t.Count; k++) if (t[k].IsOp("+") && Unary(t, k) && k + 1 < t.Count && t[k + 1].K != TK.Op) { t.RemoveAt(k); k--; }
        Binary(t, new() { ["*"] = "tmul", ["/"] = "tdiv", ["%"] = "tmod" });
        Binary(t, new() { ["+"] = "tadd", ["-"] = "tsub" });
        return t;
    }

    // ---- INSERT: explicit column list without the identity column, values coerced to column types ----
    List<Tok> Insert(List<Tok> t)
    {
        int i = 1; if (i < t.Count && t[i].Is("INTO")) i++;
        if (i >= t.Count || !t[i].IsName) return t;
        string table = t[i].T; int after = i + 1;
        var cols = env.Columns(table);
        List<string> names;
        if (after < t.Count && t[after].K == TK.LP && after + 1 < t.Count && t[after + 1].IsName && !t[after + 1].Is("SELECT"))
        {
            int c = Lex.Close(t, after);
            names = Lex.SplitCommas(t, after + 1, c).Select(p => p.LastOrDefault(z => z.IsName)?.T).ToList();
            after = c + 1;
        }
        else
        {
            if (cols == null) return t;
            names = cols.Where(c => !c.Identity).Select(c => c.Name).ToList();
            var list = new List<Tok> { Lex.LP() };
            for (int k = 0; k < names.Count; k++) { if (k > 0) list.Add(Lex.Cm()); list.Add(new Tok(TK.Id, names[k])); }
            list.Add(Lex.RP()); t.InsertRange(after, list); after += list.Count;
        }
        // OUTPUT INSERTED.x -> RETURNING x
        List<Tok> returning = null;
        if (after < t.Count && t[after].Is("OUTPUT"))
        {
            int e = after + 1; while (e < t.Count && !t[e].Is("VALUES") && !t[e].Is("SELECT") && !t[e].Is("DEFAULT")) e++;
            returning = t.GetRange(after + 1, e - after - 1);
            for (int k = 0; k < returning.Count - 1; k++) if (returning[k].Is("INSERTED") && returning[k + 1].K == TK.Dot) { returning.RemoveRange(k, 2); }
            t.RemoveRange(after, e - after);
        }
        if (cols != null && after < t.Count && t[after].Is("VALUES"))
        {
            int k = after + 1;
            while (k < t.Count && t[k].K == TK.LP)
            {
                int c = Lex.Close(t, k);
                var vals = Lex.SplitCommas(t, k + 1, c);
                var r = new List<Tok> { Lex.LP() };
                for (int v = 0; v < vals.Count; v++)
                {
                    if (v > 0) r.Add(Lex.Cm());
                    var ci = v < names.Count ? cols.FirstOrDefault(z => z.Name.Equals(names[v], StringComparison.OrdinalIgnoreCase)) : null;
                    r.AddRange(Coerce(ci, vals[v]));
                }
                r.Add(Lex.RP());
                t.RemoveRange(k, c - k + 1); t.InsertRange(k, r); k += r.Count;
                if (k < t.Count && t[k].K == TK.Comma) k++; else break;
            }
        }
        if (returning != null) { t.Add(Lex.W("RETURNING")); t.AddRange(returning); }
        return t;
    }

    static List<Tok> Coerce(ColInfo ci, List<Tok> v)
    {
        if (ci == null || ci.Identity || (v.Count == 1 && v[0].Is("NULL")) || SqlType.Parse(ci.Decl).K == Kd.Unknown) return v;
        var r = new List<Tok> { Lex.W("tconv"), Lex.LP(), Lex.S(ci.Decl), Lex.Cm() }; r.AddRange(v); r.Add(Lex.Cm()); r.Add(Lex.S(ci.Name)); r.Add(Lex.RP());
        return r;
    }

    // Index of the first depth-0 word w at or after i (or -1).
    static int Find(List<Tok> t, int i, params string[] w)
    {
        int d = 0;
        for (; i < t.Count; i++)
        {
            if (t[i].K == TK.LP) d++; else if (t[i].K == TK.RP) d--;
            else if (d == 0 && w.Any(x => t[i].Is(x))) return i;
        }
        return -1;
    }

    // T-SQL "UPDATE a SET ... FROM t a [INNER] JOIN u b ON c ... WHERE w" -> SQLite "UPDATE t AS a SET ... FROM u b ... WHERE (c) AND (w)".
    static List<Tok> FromJoin(List<Tok> t)
    {
        int f = Find(t, 2, "FROM"); if (f < 0 || t.Count < 3 || !t[1].IsName || !t[2].Is("SET")) return t;
        int end = Find(t, f + 1, "WHERE", "OUTPUT"); if (end < 0) end = t.Count;
        var from = t.GetRange(f + 1, end - f - 1);
        if (from.Count == 0 || !from[0].IsName) return t;
        string table = from[0].T; int k = 1; if (k < from.Count && from[k].Is("AS")) k++;
        string alias = k < from.Count && from[k].IsName && !IsJoinWord(from[k]) ? from[k++].T : null;
        if (!t[1].T.Equals(alias ?? table, StringComparison.OrdinalIgnoreCase) && !t[1].T.Equals(table, StringComparison.OrdinalIgnoreCase)) return t;
        var rest = from.GetRange(k, from.Count - k); List<Tok> cond = null;
        if (rest.Count > 0 && rest[0].K == TK.Comma) rest.RemoveAt(0);
        else if (rest.Count > 0)
        {
            int j = rest.FindIndex(z => z.Is("JOIN")); int on = Find(rest, j + 1, "ON");
            if (j < 0 || on < 0 || rest.Take(j).Any(z => z.Is("LEFT") || z.Is("RIGHT") || z.Is("FULL") || z.Is("OUTER"))) return t;
            int next = Find(rest, on + 1, "JOIN", "INNER", "LEFT", "RIGHT", "CROSS", "FULL"); if (next < 0) next = rest.Count;
            cond = rest.GetRange(on + 1, next - on - 1);
            rest = rest.GetRange(j + 1, on - j - 1).Concat(rest.Skip(next)).ToList();
        }
        var r = new List<Tok> { t[0], new Tok(TK.Id, table) };
        if (alias != null) { r.Add(Lex.W("AS")); r.Add(new Tok(TK.Id, alias)); }
        r.AddRange(t.GetRange(2, f - 2));
        if (rest.Count > 0) { r.Add(Lex.W("FROM")); r.AddRange(rest); }
        var where = end < t.Count && t[end].Is("WHERE") ? t.GetRange(end + 1, t.Count - end - 1) : null;
        if (cond != null || where != null)
        {
            r.Add(Lex.W("WHERE"));
            if (cond != null) { r.Add(Lex.LP()); r.AddRange(cond); r.Add(Lex.RP()); if (where != null) r.Add(Lex.W("AND")); }
            if (where != null) { r.Add(Lex.LP()); r.AddRange(where); r.Add(Lex.RP()); }
        }
        else if (end < t.Count) r.AddRange(t.GetRange(end, t.Count - end));
        return r;
    }

    static bool IsJoinWord(Tok x) => x.Is("INNER") || x.Is("JOIN") || x.Is("LEFT") || x.Is("RIGHT") || x.Is("CROSS") || x.Is("FULL") || x.Is("WHERE");

    // T-SQL "DELETE a FROM t a JOIN ... WHERE ..." -> "DELETE FROM t WHERE rowid IN (SELECT a.rowid FROM t a JOIN ... WHERE ...)".
    static List<Tok> Delete(List<Tok> t)
    {
        int i = 1; if (i < t.Count && t[i].Is("FROM")) i++;
        if (i >= t.Count || !t[i].IsName) return t;
        int f = i + 1 < t.Count && t[i + 1].Is("FROM") ? i + 1 : -1;
        if (f < 0 && t[1].Is("FROM") && i + 1 < t.Count && t[i + 1].Is("FROM")) f = i + 1;
        if (f < 0) return t;
        string target = t[i].T;
        var from = t.GetRange(f + 1, t.Count - f - 1);
        if (from.Count == 0 || !from[0].IsName) return t;
        string table = from[0].T; int k = 1; if (k < from.Count && from[k].Is("AS")) k++;
        string alias = k < from.Count && from[k].IsName && !IsJoinWord(from[k]) ? from[k].T : table;
        if (!target.Equals(alias, StringComparison.OrdinalIgnoreCase) && !target.Equals(table, StringComparison.OrdinalIgnoreCase)) return t;
        var r = new List<Tok> { Lex.W("DELETE"), Lex.W("FROM"), new Tok(TK.Id, table), Lex.W("WHERE"), Lex.W("rowid"), Lex.W("IN"), Lex.LP(), Lex.W("SELECT"), new Tok(TK.Id, alias), new Tok(TK.Dot, "."), Lex.W("rowid"), Lex.W("FROM") };
        r.AddRange(from); r.Add(Lex.RP());
        return r;
    }

    // ---- UPDATE: unqualified SET targets, values coerced ----
    List<Tok> Update(List<Tok> t)
    {
        if (t.Count < 3 || !t[1].IsName) return t;
        var cols = env.Columns(t[1].T);
        int s = 2; if (t[s].Is("AS") && s + 1 < t.Count) s += 2;
        if (s < t.Count && !t[s].Is("SET")) return t;
        int d = 0, e = s + 1;
        for (; e < t.Count; e++)
        {
            if (t[e].K == TK.LP) d++; else if (t[e].K == TK.RP) d--;
            else if (d == 0 && (t[e].Is("FROM") || t[e].Is("WHERE") || t[e].Is("OUTPUT") || t[e].Is("RETURNING"))) break;
        }
        var items = Lex.SplitCommas(t, s + 1, e); var r = new List<Tok>();
        foreach (var it in items)
        {
            if (r.Count > 0) r.Add(Lex.Cm());
            int eq = it.FindIndex(z => z.K == TK.Op && z.T is "=" or "+=" or "-=" or "*=" or "/=");
            if (eq < 1 || it[eq - 1].K == TK.Var) { r.AddRange(it); continue; }
            var target = it[eq - 1]; var val = it.GetRange(eq + 1, it.Count - eq - 1);
            if (it[eq].T != "=")
            {
                var nv = it[eq].T == "+=" ? new List<Tok> { Lex.W("tadd"), Lex.LP(), target, Lex.Cm() } : new List<Tok> { Lex.LP(), target, new(TK.Op, it[eq].T.Substring(0, 1)), Lex.LP() };
                nv.AddRange(val); nv.Add(Lex.RP()); if (it[eq].T != "+=") nv.Add(Lex.RP()); val = nv;
            }
            r.Add(target); r.Add(new Tok(TK.Op, "="));
            r.AddRange(Coerce(cols?.FirstOrDefault(z => z.Name.Equals(target.T, StringComparison.OrdinalIgnoreCase)), val));
        }
        t.RemoveRange(s + 1, e - s - 1); t.InsertRange(s + 1, r);
        return t;
    }
}
