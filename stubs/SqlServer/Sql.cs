// Stands in for Microsoft SQL Server (which cannot run on these machines): T-SQL tokenizer,
// statement splitter and T-SQL -> SQLite rewriting used by the stand-in's engine.
using System.Text;

namespace SqlServerStub;

/// <summary>
/// Turns T-SQL text into tokens, groups them into a statement tree and writes tokens back out as
/// SQLite text. The tokenizer drops whitespace and comments. The parser moves one cursor over the
/// token list, building IF, WHILE, BEGIN…END and TRY/CATCH nodes and cutting everything else into
/// flat Simple token runs, ended by a semicolon or by a word that starts a new statement. Emit
/// joins tokens, quoting names with double quotes rather than SQL Server's brackets.
/// </summary>
public enum TK { Word, Id, Str, Num, Var, Op, LP, RP, Comma, Semi, Dot, Bin }

public sealed class Tok
{
    public TK K; public string T;
    public Tok(TK k, string t) { K = k; T = t; }
    public bool Is(string w) => K == TK.Word && string.Equals(T, w, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string o) => K == TK.Op && T == o;
    public string U => T.ToUpperInvariant();
    public bool IsName => K == TK.Word || K == TK.Id;
    public override string ToString() => Lex.Render(this);
}

public static class Lex
{
    public static List<Tok> Tokenize(string s)
    {
        var r = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int d = 0;
                while (i < n)
                {
                    if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { d++; i += 2; }
                    else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { d--; i += 2; if (d == 0) break; }
                    else i++;
                }
                continue;
            }
            // The N prefix is dropped, so N'x' and 'x' give the same string token, whereas SQL
            // Server types the first as nvarchar and the second as varchar.
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
            if (c == '\'')
            {
                var sb = new StringBuilder(); i++;
                while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                r.Add(new Tok(TK.Str, sb.ToString())); continue;
            }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                r.Add(new Tok(TK.Id, sb.ToString())); continue;
            }
            if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                int j = i + 2; while (j < n && Uri.IsHexDigit(s[j])) j++;
                r.Add(new Tok(TK.Bin, s.Substring(i + 2, j - i - 2))); i = j; continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                int j = i; while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                if (j < n && (s[j] == 'e' || s[j] == 'E') && j + 1 < n && (char.IsDigit(s[j + 1]) || ((s[j + 1] == '-' || s[j + 1] == '+') && j + 2 < n && char.IsDigit(s[j + 2]))))
                { j += 2; while (j < n && char.IsDigit(s[j])) j++; }
                r.Add(new Tok(TK.Num, s.Substring(i, j - i))); i = j; continue;
            }
            if (c == '@' || c == '#' || c == '_' || char.IsLetter(c))
            {
                int j = i + 1; while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '@' || s[j] == '#' || s[j] == '$')) j++;
                string w = s.Substring(i, j - i);
                r.Add(new Tok(c == '@' ? TK.Var : c == '#' ? TK.Id : TK.Word, w)); i = j; continue;
            }
            switch (c)
            {
                case '(': r.Add(new Tok(TK.LP, "(")); i++; continue;
                case ')': r.Add(new Tok(TK.RP, ")")); i++; continue;
                case ',': r.Add(new Tok(TK.Comma, ",")); i++; continue;
                case ';': r.Add(new Tok(TK.Semi, ";")); i++; continue;
                case '.': r.Add(new Tok(TK.Dot, ".")); i++; continue;
            }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            if (two is "<=" or ">=" or "<>" or "!=" or "!<" or "!>" or "+=" or "-=" or "*=" or "/=" or "||" or "::")
            { r.Add(new Tok(TK.Op, two)); i += 2; continue; }
            r.Add(new Tok(TK.Op, c.ToString())); i++;
        }
        return r;
    }

    public static string Render(Tok t) => t.K switch
    {
        TK.Id => "\"" + t.T.Replace("\"", "\"\"") + "\"",
        TK.Str => "'" + t.T.Replace("'", "''") + "'",
        TK.Bin => "X'" + (t.T.Length % 2 == 1 ? "0" : "") + t.T + "'",
        TK.Op => t.T == "!<" ? ">=" : t.T == "!>" ? "<=" : t.T,
        _ => t.T
    };

    public static string Emit(IEnumerable<Tok> ts)
    {
        var sb = new StringBuilder(); Tok prev = null;
        foreach (var t in ts)
        {
            if (prev != null && !(prev.K is TK.LP or TK.Dot) && !(t.K is TK.RP or TK.Dot or TK.Comma)
                && !(t.K == TK.LP && prev.K == TK.Word && !Keywords.Contains(prev.T))) sb.Append(' ');
            sb.Append(Render(t)); prev = t;
        }
        return sb.ToString();
    }

    static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
    { "IN", "AND", "OR", "NOT", "EXISTS", "VALUES", "AS", "ON", "FROM", "WHERE", "SELECT", "THEN", "ELSE", "WHEN", "JOIN", "INTO", "TABLE", "KEY", "UNION", "ALL" };

    // Index of the matching close paren for the '(' at i.
    public static int Close(List<Tok> t, int i)
    {
        int d = 0;
        for (int j = i; j < t.Count; j++) { if (t[j].K == TK.LP) d++; else if (t[j].K == TK.RP && --d == 0) return j; }
        return t.Count - 1;
    }

    // Splits t[a..b) by commas at depth 0.
    public static List<List<Tok>> SplitCommas(List<Tok> t, int a, int b)
    {
        var r = new List<List<Tok>>(); var cur = new List<Tok>(); int d = 0;
        for (int i = a; i < b; i++)
        {
            var x = t[i];
            if (x.K == TK.LP) d++; else if (x.K == TK.RP) d--;
            if (x.K == TK.Comma && d == 0) { r.Add(cur); cur = new List<Tok>(); } else cur.Add(x);
        }
        if (cur.Count > 0 || r.Count > 0) r.Add(cur);
        return r;
    }

    public static Tok W(string w) => new(TK.Word, w);
    public static Tok S(string s) => new(TK.Str, s);
    public static Tok LP() => new(TK.LP, "(");
    public static Tok RP() => new(TK.RP, ")");
    public static Tok Cm() => new(TK.Comma, ",");
}

// ---------- statements ----------
public abstract class Stmt { }
public sealed class Simple : Stmt { public List<Tok> T; public Simple(List<Tok> t) { T = t; } public override string ToString() => Lex.Emit(T); }
public sealed class IfS : Stmt { public List<Tok> Cond; public Stmt Then, Else; }
public sealed class WhileS : Stmt { public List<Tok> Cond; public Stmt Body; }
public sealed class Block : Stmt { public List<Stmt> Body = new(); }
public sealed class TryS : Stmt { public Block Try, Catch; }

public sealed class Parser
{
    readonly List<Tok> t; int p;
    public Parser(List<Tok> toks) { t = toks; }

    public static List<Stmt> Parse(string sql) => new Parser(Lex.Tokenize(sql)).All();

    public List<Stmt> All()
    {
        var r = new List<Stmt>();
        while (true) { SkipSemi(); if (p >= t.Count) break; int before = p; r.Add(One()); if (p == before) p++; }
        return r;
    }

    void SkipSemi() { while (p < t.Count && t[p].K == TK.Semi) p++; }
    bool At(string w, int o = 0) => p + o < t.Count && t[p + o].Is(w);

    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase)
    { "SELECT","INSERT","UPDATE","DELETE","IF","BEGIN","DECLARE","SET","EXEC","EXECUTE","RETURN","PRINT","WHILE","USE","BACKUP",
      "ALTER","CREATE","DROP","TRUNCATE","COMMIT","ROLLBACK","MERGE","GO","RAISERROR","THROW","BREAK","CONTINUE","SAVE","ENABLE","DISABLE" };

    Stmt One()
    {
        if (At("IF")) { p++; var s = new IfS { Cond = Cond() }; s.Then = One(); SkipSemi(); if (At("ELSE")) { p++; s.Else = One(); } return s; }
        if (At("WHILE")) { p++; var s = new WhileS { Cond = Cond() }; s.Body = One(); return s; }
        if (At("BEGIN") && At("TRY", 1)) { p += 2; var s = new TryS { Try = BlockUntilEnd() }; if (At("TRY")) p++; SkipSemi(); if (At("BEGIN") && At("CATCH", 1)) { p += 2; s.Catch = BlockUntilEnd(); if (At("CATCH")) p++; } else s.Catch = new Block(); return s; }
        if (At("BEGIN") && !(At("TRAN", 1) || At("TRANSACTION", 1) || At("DISTRIBUTED", 1))) { p++; var b = BlockUntilEnd(); return b; }
        return new Simple(ReadSimple());
    }

    Block BlockUntilEnd()
    {
        var b = new Block();
        while (true)
        {
            SkipSemi();
            if (p >= t.Count) break;
            if (At("END")) { p++; break; }
            int before = p; b.Body.Add(One()); if (p == before) p++;
        }
        return b;
    }

    List<Tok> Cond()
    {
        var r = new List<Tok>(); int d = 0, cs = 0;
        while (p < t.Count)
        {
            var x = t[p];
            if (x.K == TK.LP) d++; else if (x.K == TK.RP) d--;
            else if (d == 0 && x.K == TK.Word)
            {
                if (x.Is("CASE")) cs++; else if (x.Is("END") && cs > 0) cs--;
                else if (cs == 0 && Starts.Contains(x.T)) break;
            }
            r.Add(x); p++;
        }
        return r;
    }

    List<Tok> ReadSimple()
    {
        int start = p; string k0 = t[p].K == TK.Word ? t[p].U : "";
        if (k0 is "CREATE" or "ALTER")
        {
            int q = p + 1; if (q + 1 < t.Count && t[q].Is("OR") && t[q + 1].Is("ALTER")) q += 2;
            if (q < t.Count && (t[q].Is("PROCEDURE") || t[q].Is("PROC") || t[q].Is("TRIGGER") || t[q].Is("FUNCTION") || t[q].Is("VIEW")))
            { var all = t.GetRange(p, t.Count - p); p = t.Count; return all; }
        }
        int d = 0, cs = 0; bool values = false, set = false, cte = k0 == "WITH";
        p++;
        while (p < t.Count)
        {
            var x = t[p];
            if (x.K == TK.LP) d++;
            else if (x.K == TK.RP) { if (--d < 0) break; }
            else if (d == 0)
            {
                if (x.K == TK.Semi) break;
                if (x.K == TK.Word)
                {
                    string w = x.U; var prev = t[p - 1];
                    if (w == "CASE") cs++;
                    else if (w == "END") { if (cs > 0) cs--; else break; }
                    else if (w == "ELSE") { if (cs == 0) break; }
                    else if (w == "VALUES") values = true;
                    else if (cs == 0 && Starts.Contains(w))
                    {
                        bool cont = false;
                        if (cte && w is "SELECT" or "INSERT" or "UPDATE" or "DELETE" or "MERGE") { cte = false; k0 = w; cont = true; }
                        else if (w == "SELECT") cont = prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || (k0 == "INSERT" && !values);
                        else if (w is "INSERT" or "UPDATE" or "DELETE") cont = prev.Is("ON") || prev.Is("FOR") || prev.Is("AFTER") || prev.Is("OF");
                        else if (w == "SET") { cont = (k0 == "UPDATE" && !set) || prev.Is("DELETE") || prev.Is("UPDATE") || (k0 == "ALTER"); set = true; }
                        else if (w == "IF") cont = prev.Is("TABLE") || prev.Is("PROCEDURE") || prev.Is("PROC") || prev.Is("VIEW") || prev.Is("TRIGGER") || prev.Is("INDEX") || prev.Is("FUNCTION");
                        else if (w is "EXEC" or "EXECUTE") cont = k0 == "INSERT" && !values;
                        else if (w is "ENABLE" or "DISABLE" or "ALTER" or "DROP") cont = k0 == "ALTER";
                        if (!cont) break;
                    }
                }
            }
            p++;
        }
        return t.GetRange(start, p - start);
    }
}
