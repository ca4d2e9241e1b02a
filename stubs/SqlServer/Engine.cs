// Stands in for Microsoft SQL Server (which cannot run on these machines): runs T-SQL batches,
// stored procedures and triggers of one session against per-database SQLite files.
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStub;

/// <summary>
/// Session turns each statement's tokens into SQLite SQL and runs them on one open connection per
/// database file, while a Scope holds the variables of one batch, procedure call or trigger body.
/// After each INSERT, UPDATE or DELETE, temporary SQLite triggers copy the changed rows into
/// per-table capture tables, and Fire moves them into inserted and deleted before running the
/// stored trigger bodies. SQLite exceptions are mapped onto SQL Server error numbers and messages
/// by Err.
/// </summary>
public sealed record Column(string Name, SqlType Ty);

public interface ISink
{
    void Result(List<Column> cols, List<object[]> rows);
    void Done(long count, bool hasCount, bool select);
    void Env(int type, string newV, string oldV);
}

public sealed class NullSink : ISink
{
    public static readonly NullSink I = new();
    public void Result(List<Column> cols, List<object[]> rows) { }
    public void Done(long count, bool hasCount, bool select) { }
    public void Env(int type, string newV, string oldV) { }
}

public sealed class Server
{
    public string DataDir, User, Password, SchemaFile;
    public Action<string> Log = s => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + s);
    public bool Verbose;
    readonly object createLock = new();

    public string DbPath(string name) => Path.Combine(DataDir, name.ToUpperInvariant() + ".db");

    public SqliteConnection Open(string db)
    {
        Directory.CreateDirectory(DataDir);
        string path = DbPath(db); bool fresh;
        lock (createLock)
        {
            // Opening a database name that has no file creates the file and loads the schema
            // script, whereas SQL Server fails USE or a login that names a database that does not
            // exist.
            fresh = !File.Exists(path);
            var c = Connect(path);
            Exec(c, "PRAGMA journal_mode=WAL");
            Exec(c, "CREATE TABLE IF NOT EXISTS __procs(name TEXT PRIMARY KEY COLLATE NOCASE, def TEXT);" +
                    "CREATE TABLE IF NOT EXISTS __triggers(name TEXT PRIMARY KEY COLLATE NOCASE, tbl TEXT COLLATE NOCASE, events TEXT, body TEXT, disabled INT DEFAULT 0);" +
                    "CREATE TABLE IF NOT EXISTS __meta(k TEXT PRIMARY KEY, v TEXT);");
            if (fresh && SchemaFile != null && File.Exists(SchemaFile) && db.ToLowerInvariant() is not ("master" or "tempdb" or "model" or "msdb"))
            {
                Log($"new database {db}: loading {SchemaFile}");
                var s = new Session(this, db, c);
                s.RunScript(File.ReadAllText(SchemaFile));
                Exec(c, "INSERT OR REPLACE INTO __meta VALUES ('schema', '" + Hash(File.ReadAllText(SchemaFile)) + "')");
            }
            return c;
        }
    }

    public static SqliteConnection Connect(string path)
    {
        var c = new SqliteConnection($"Data Source={path};Pooling=False;Default Timeout=30");
        c.Open();
        Funcs.Register(c);
        Exec(c, "PRAGMA synchronous=NORMAL; PRAGMA busy_timeout=30000;");
        // Here sys_databases lists only master, unlike SQL Server, which lists every database on
        // the instance.
        Exec(c, "CREATE TEMP VIEW IF NOT EXISTS sys_objects AS SELECT rowid AS object_id, name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' WHEN 'index' THEN 'IX' ELSE 'X' END AS type, type AS type_desc, 1 AS schema_id FROM main.sqlite_master WHERE substr(name,1,2) <> '__' AND name NOT LIKE 'sqlite%' " +
                "UNION ALL SELECT 1000000 + rowid, name, 'P', 'SQL_STORED_PROCEDURE', 1 FROM main.__procs UNION ALL SELECT 2000000 + rowid, name, 'TR', 'SQL_TRIGGER', 1 FROM main.__triggers;" +
                "CREATE TEMP VIEW IF NOT EXISTS sys_tables AS SELECT * FROM sys_objects WHERE type = 'U';" +
                "CREATE TEMP VIEW IF NOT EXISTS sys_views AS SELECT * FROM sys_objects WHERE type = 'V';" +
                "CREATE TEMP VIEW IF NOT EXISTS sys_procedures AS SELECT * FROM sys_objects WHERE type = 'P';" +
                "CREATE TEMP VIEW IF NOT EXISTS sys_triggers AS SELECT object_id, name FROM sys_objects WHERE type = 'TR';" +
                "CREATE TEMP VIEW IF NOT EXISTS sys_columns AS SELECT m.rowid AS object_id, p.name AS name, p.cid + 1 AS column_id FROM main.sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table';" +
                "CREATE TEMP VIEW IF NOT EXISTS INFORMATION_SCHEMA_tables AS SELECT 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE FROM main.sqlite_master WHERE type IN ('table','view') AND substr(name,1,2) <> '__' AND name NOT LIKE 'sqlite%';" +
                "CREATE TEMP VIEW IF NOT EXISTS INFORMATION_SCHEMA_columns AS SELECT 'dbo' AS TABLE_SCHEMA, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION FROM main.sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table';" +
                "CREATE TEMP VIEW IF NOT EXISTS sys_databases AS SELECT 'master' AS name, 1 AS database_id;");
        return c;
    }

    public static void Exec(SqliteConnection c, string sql, params (string, object)[] ps)
    {
        using var cmd = c.CreateCommand(); cmd.CommandText = sql;
        foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
        cmd.ExecuteNonQuery();
    }

    public static object Scalar(SqliteConnection c, string sql, params (string, object)[] ps)
    {
        using var cmd = c.CreateCommand(); cmd.CommandText = sql;
        foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
        var r = cmd.ExecuteScalar(); return r is DBNull ? null : r;
    }

    public static string Hash(string s) => Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(s)))[..16];

    // Maps a path given to BACKUP onto this machine. SQL Server writes on its own disk, which here is
    // the client's: Unix paths are used as they are; other paths (C:\\..., relative) are taken from
    // the client's working directory with '\\' as separator, except that a leading part naming a
    // directory that exists there as one name (Mono on Linux keeps '\\' inside names) is used as is.
    public string MapPath(string p, string baseDir)
    {
        if (p.StartsWith("/")) return "/" + string.Join("/", p.Split('\\', '/').Where(x => x.Length > 0));
        baseDir ??= DataDir;
        var parts = p.Split('\\').Where(x => x.Length > 0).ToList();
        for (int k = parts.Count - 1; k > 1; k--)
        {
            string lit = Path.Combine(baseDir, string.Join("\\", parts.Take(k)));
            if (Directory.Exists(lit)) return Path.Combine(new[] { lit }.Concat(parts.Skip(k)).ToArray());
        }
        return Path.Combine(new[] { baseDir }.Concat(parts.SelectMany(x => x.Split('/'))).ToArray());
    }
}

sealed class ReturnEx : Exception { public long? V; public ReturnEx(long? v) { V = v; } }
sealed class BreakEx : Exception { public bool Cont; public BreakEx(bool c) { Cont = c; } }

public sealed class Scope
{
    public Dictionary<string, object> Vars = new();
    public Dictionary<string, SqlType> Types = new();
    public long? ScopeIdentity;
    public bool InProc;
    public ISink Sink;
}

public sealed class Session : IEnv
{
    public readonly Server Srv;
    public string Db;
    public SqliteConnection Con;
    public bool NoCount;
    public Func<string> ClientDir;
    public long? Identity; long rowCount; int tranCount;
    string errMsg; int errNum;
    Scope cur;
    readonly Tr tr;
    string syncedKey;
    readonly Dictionary<string, List<ColInfo>> colCache = new(StringComparer.OrdinalIgnoreCase);
    readonly HashSet<string> firing = new(StringComparer.OrdinalIgnoreCase);
    int trigLevel;

    public Session(Server srv, string db, SqliteConnection con = null)
    {
        Srv = srv; Db = db; Con = con ?? srv.Open(db); tr = new Tr(this);
    }

    public void Close() { try { Con?.Dispose(); } catch { } Con = null; }

    // ---------- IEnv ----------
    public object Special(string n)
    {
        if (n.StartsWith("IDENT_CURRENT:"))
            return Server.Scalar(Con, "SELECT seq FROM sqlite_sequence WHERE name = @n COLLATE NOCASE", ("@n", Tr.StripName(n.Substring(14))));
        // Several values are fixed here. @@ERROR is always 0 and @@FETCH_STATUS always -1, while
        // SQL Server reports the last statement's error number and the last cursor fetch's
        // outcome. ERROR_SEVERITY and ERROR_STATE are always 16 and 1. ERROR_MESSAGE and
        // ERROR_NUMBER keep their values after the CATCH block until Reset, where SQL Server
        // returns NULL outside a CATCH block.
        return n switch
        {
            "SCOPE_IDENTITY" => cur?.ScopeIdentity,
            "@@IDENTITY" => Identity,
            "@@ROWCOUNT" => rowCount,
            "@@ERROR" => 0L,
            "@@TRANCOUNT" => (long)tranCount,
            "@@VERSION" => "Microsoft SQL Server 2022 (stand-in over SQLite)",
            "@@SERVERNAME" => "localhost",
            "@@SPID" => 51L,
            "@@FETCH_STATUS" => -1L,
            "@@LANGUAGE" => "us_english",
            "@@DATEFIRST" => 7L,
            "DB_NAME" => Db,
            "ERROR_MESSAGE" => errMsg,
            "ERROR_NUMBER" => errMsg == null ? null : (long?)errNum,
            "ERROR_SEVERITY" => errMsg == null ? null : 16L,
            "ERROR_STATE" => errMsg == null ? null : 1L,
            _ => null
        };
    }

    public List<ColInfo> Columns(string table)
    {
        if (colCache.TryGetValue(table, out var c)) return c;
        var l = new List<ColInfo>();
        using (var cmd = Con.CreateCommand())
        {
            cmd.CommandText = "SELECT name, type, pk FROM pragma_table_info(@t)";
            cmd.Parameters.AddWithValue("@t", table);
            using var r = cmd.ExecuteReader();
            while (r.Read()) l.Add(new ColInfo(r.GetString(0), r.GetString(1), r.GetString(1) == "INTEGER" && r.GetInt64(2) == 1));
        }
        if (l.Count == 0) l = null;
        colCache[table] = l;
        return l;
    }

    public long? ObjectId(string name)
    {
        string n = Tr.StripName(name);
        var v = Server.Scalar(Con, "SELECT object_id FROM sys_objects WHERE name = @n COLLATE NOCASE UNION ALL SELECT 3000000 + rowid FROM sqlite_temp_master WHERE name = @n COLLATE NOCASE LIMIT 1", ("@n", n));
        return v == null ? null : Convert.ToInt64(v);
    }

    public int TranCount => tranCount;
    public void BeginTran() { if (tranCount++ == 0) Server.Exec(Con, "BEGIN IMMEDIATE"); }
    /// <summary>
    /// A COMMIT with no open transaction is ignored here, whereas SQL Server raises error 3902.
    /// </summary>
    public void CommitTran() { if (tranCount > 0 && --tranCount == 0) Server.Exec(Con, "COMMIT"); }
    /// <summary>
    /// A ROLLBACK with no open transaction is ignored here, whereas SQL Server raises error 3903.
    /// </summary>
    public void RollbackTran() { if (tranCount > 0) { tranCount = 0; try { Server.Exec(Con, "ROLLBACK"); } catch (SqliteException) { } } }

    // ---------- entry points ----------
    public void Reset(bool keepTran = false)
    {
        if (tranCount > 0 && !keepTran) { try { Server.Exec(Con, "ROLLBACK"); } catch (SqliteException) { } tranCount = 0; }
        foreach (var tmp in TempTables()) Server.Exec(Con, $"DROP TABLE temp.\"{tmp.Replace("\"", "\"\"")}\"");
        NoCount = false; Identity = null; errMsg = null;
    }

    List<string> TempTables()
    {
        var l = new List<string>();
        using var cmd = Con.CreateCommand();
        cmd.CommandText = "SELECT name FROM sqlite_temp_master WHERE type = 'table' AND name LIKE '#%'";
        using var r = cmd.ExecuteReader(); while (r.Read()) l.Add(r.GetString(0));
        return l;
    }

    public void RunBatch(string sql, Dictionary<string, object> vars, ISink sink, bool inProc = false)
    {
        Sync();
        var sc = new Scope { Sink = sink, InProc = inProc };
        if (vars != null) foreach (var kv in vars) sc.Vars[kv.Key.ToLowerInvariant()] = kv.Value;
        var prev = cur; cur = sc;
        try { RunList(Parser.Parse(sql), sc); }
        catch (ReturnEx) { }
        finally { cur = prev; }
    }

    // Runs a script with GO separators (schema loading); errors are logged, not thrown.
    public int RunScript(string text)
    {
        int errors = 0; var batch = new StringBuilder();
        void Flush()
        {
            var s = batch.ToString(); batch.Clear();
            if (s.Trim().Length == 0) return;
            try { RunBatch(s, null, NullSink.I); }
            catch (Exception e) { errors++; Srv.Log($"[{Db}] script error: {Err(e).Message}\n  in: {Short(s, 400)}"); }
        }
        foreach (var line in text.Split('\n'))
        {
            if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase) || line.Trim().StartsWith("GO ", StringComparison.OrdinalIgnoreCase) && line.Trim().Length < 10) Flush();
            else batch.Append(line).Append('\n');
        }
        Flush();
        return errors;
    }

    public static string Short(string s, int n) { s = s.Replace('\n', ' ').Replace('\r', ' '); return s.Length > n ? s[..n] + "..." : s; }

    public long CallProc(string name, List<(string Name, object Val)> args, ISink sink)
    {
        Sync();
        string n = Tr.StripName(name);
        if (n.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var stmt = args.Count > 0 ? Conv.Text(args[0].Val) : "";
            var vars = new Dictionary<string, object>();
            // The parameter definition string in the second argument is ignored, so values are
            // neither checked against declared parameters nor converted to their types, unlike SQL
            // Server.
            foreach (var a in args.Skip(2)) if (a.Name != null) vars[a.Name] = a.Val;
            RunBatch(stmt, vars, sink, true);
            return 0;
        }
        var def = Server.Scalar(Con, "SELECT def FROM __procs WHERE name = @n", ("@n", n)) as string;
        if (def == null) throw new SqlError(2812, $"Could not find stored procedure '{n}'.");
        var (pars, body) = ParseProc(def);
        var sc = new Scope { Sink = sink, InProc = true };
        int pos = 0;
        foreach (var a in args)
            if (a.Name != null && !pars.Any(p => p.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)))
                throw new SqlError(8145, $"{a.Name} is not a parameter for procedure {n}.");
        if (args.Count(a => a.Name == null) > pars.Count) throw new SqlError(8144, $"Procedure or function {n} has too many arguments specified.");
        foreach (var p in pars)
        {
            object v; bool have = false;
            var named = args.FirstOrDefault(a => a.Name != null && a.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
            if (named.Name != null) { v = named.Val; have = true; }
            else if (pos < args.Count && args[pos].Name == null) { v = args[pos].Val; have = true; }
            else v = null;
            pos++;
            if (!have)
            {
                if (p.Default == null) throw new SqlError(201, $"Procedure or function '{n}' expects parameter '{p.Name}', which was not supplied.");
                v = Eval(p.Default, sc);
            }
            sc.Vars[p.Name.ToLowerInvariant()] = Conv.To(p.Type, v, true);
            sc.Types[p.Name.ToLowerInvariant()] = p.Type;
        }
        var prev = cur; cur = sc; bool nc = NoCount;
        try { RunList(body, sc); return 0; }
        catch (ReturnEx r) { return r.V ?? 0; }
        finally { cur = prev; NoCount = nc; }
    }

    sealed record Param(string Name, SqlType Type, List<Tok> Default);
    readonly Dictionary<string, (List<Param>, List<Stmt>)> procCache = new();

    (List<Param>, List<Stmt>) ParseProc(string def)
    {
        if (procCache.TryGetValue(def, out var c)) return c;
        var t = Lex.Tokenize(def);
        int i = 0; while (i < t.Count && !(t[i].Is("PROCEDURE") || t[i].Is("PROC"))) i++;
        i += 2;
        var pars = new List<Param>();
        int end; bool paren = i < t.Count && t[i].K == TK.LP;
        if (paren) end = Lex.Close(t, i);
        else { end = i; int d = 0; while (end < t.Count && !(d == 0 && (t[end].Is("AS") || t[end].Is("WITH")))) { if (t[end].K == TK.LP) d++; else if (t[end].K == TK.RP) d--; end++; } }
        foreach (var p in Lex.SplitCommas(t, paren ? i + 1 : i, end))
        {
            if (p.Count == 0 || p[0].K != TK.Var) continue;
            int k = 1; if (k < p.Count && p[k].Is("AS")) k++;
            int eq = p.FindIndex(k, z => z.IsOp("="));
            var typeToks = p.GetRange(k, (eq < 0 ? p.Count : eq) - k).Where(z => !(z.Is("OUTPUT") || z.Is("OUT") || z.Is("READONLY"))).ToList();
            List<Tok> dflt = null;
            if (eq >= 0) dflt = p.GetRange(eq + 1, p.Count - eq - 1).Where(z => !(z.Is("OUTPUT") || z.Is("OUT") || z.Is("READONLY"))).ToList();
            pars.Add(new Param(p[0].T, SqlType.Parse(string.Concat(typeToks.Select(z => z.K == TK.Comma ? "," : z.T))), dflt));
        }
        int asAt = paren ? end + 1 : end;
        while (asAt < t.Count && !t[asAt].Is("AS")) asAt++;
        var body = new Parser(t.GetRange(asAt + 1, Math.Max(0, t.Count - asAt - 1))).All();
        return procCache[def] = (pars, body);
    }

    // ---------- interpreter ----------
    void RunList(List<Stmt> l, Scope sc) { foreach (var s in l) Run(s, sc); }

    void Run(Stmt s, Scope sc)
    {
        switch (s)
        {
            case Block b: RunList(b.Body, sc); break;
            case IfS f:
                if (Truth(f.Cond, sc)) Run(f.Then, sc); else if (f.Else != null) Run(f.Else, sc);
                break;
            case WhileS w:
                for (int n = 0; Truth(w.Cond, sc); n++)
                {
                    // SQL Server puts no cap on WHILE iterations, but here a loop that runs past a
                    // million rounds fails with error 50000.
                    if (n > 1_000_000) throw new SqlError(50000, "WHILE loop limit reached in the stand-in.");
                    try { Run(w.Body, sc); } catch (BreakEx be) { if (!be.Cont) break; }
                }
                break;
            case TryS ts:
                try { Run(ts.Try, sc); }
                catch (Exception e) when (e is SqlError or SqliteException)
                {
                    var er = Err(e); errMsg = er.Message; errNum = er.Number;
                    Run(ts.Catch, sc);
                }
                break;
            case Simple x: RunSimple(x.T, sc); break;
        }
    }

    bool Truth(List<Tok> cond, Scope sc)
    {
        var e = new List<Tok> { Lex.W("CASE"), Lex.W("WHEN"), Lex.LP() }; e.AddRange(cond); e.AddRange(new[] { Lex.RP(), Lex.W("THEN"), new Tok(TK.Num, "1"), Lex.W("ELSE"), new Tok(TK.Num, "0"), Lex.W("END") });
        return Convert.ToInt64(Eval(e, sc) ?? 0L) == 1;
    }

    object Eval(List<Tok> expr, Scope sc)
    {
        var t = new List<Tok> { Lex.W("SELECT") }; t.AddRange(tr.Expr(expr));
        using var cmd = Cmd(t, sc);
        var v = cmd.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    SqliteCommand Cmd(List<Tok> t, Scope sc)
    {
        var cmd = Con.CreateCommand(); cmd.CommandText = Lex.Emit(t);
        foreach (var v in t.Where(z => z.K == TK.Var).Select(z => z.T).Distinct())
        {
            if (!sc.Vars.TryGetValue(v, out var val)) throw new SqlError(137, $"Must declare the scalar variable \"{v}\".", 15);
            cmd.Parameters.AddWithValue(v, val ?? DBNull.Value);
        }
        return cmd;
    }

    void RunSimple(List<Tok> t, Scope sc)
    {
        if (t.Count == 0) return;
        string k = t[0].K == TK.Word ? t[0].U : "";
        switch (k)
        {
            case "SELECT":
                if (IsAssignSelect(t)) AssignSelect(t, sc); else Query(tr.Statement(t), sc, null);
                return;
            case "WITH": case "INSERT": case "UPDATE": case "DELETE": case "MERGE":
                Query(tr.Statement(t), sc, k == "WITH" ? null : k); return;
            case "DECLARE": Declare(t, sc); return;
            case "SET": Set(t, sc); return;
            case "EXEC": case "EXECUTE": ExecStmt(t, sc); return;
            case "RETURN": throw new ReturnEx(t.Count > 1 ? Convert.ToInt64(Eval(t.GetRange(1, t.Count - 1), sc) ?? 0L) : null);
            // Here PRINT sends no message, GRANT, DENY and REVOKE change no permissions, and SAVE
            // TRANSACTION sets no savepoint, whereas SQL Server does each of these.
            case "PRINT": case "GO": case "GRANT": case "DENY": case "REVOKE": case "SAVE": return;
            case "BREAK": throw new BreakEx(false);
            case "CONTINUE": throw new BreakEx(true);
            case "RAISERROR":
                {
                    int lp = t.FindIndex(z => z.K == TK.LP);
                    var args = lp < 0 ? Lex.SplitCommas(t, 1, t.Count) : Lex.SplitCommas(t, lp + 1, Lex.Close(t, lp));
                    // Only the message expression is used, so printf-style arguments after the
                    // severity and state are not substituted into it as SQL Server does.
                    string msg = Conv.Text(Eval(args[0], sc)); long sev = args.Count > 1 ? Convert.ToInt64(Eval(args[1], sc) ?? 16L) : 16;
                    // A RAISERROR with severity below 11 is dropped here, whereas SQL Server sends
                    // it to the client as an informational message.
                    if (sev >= 11) throw new SqlError(50000, msg, (int)sev);
                    return;
                }
            case "THROW":
                {
                    var args = Lex.SplitCommas(t, 1, t.Count);
                    if (args.Count < 2) throw new SqlError(errNum == 0 ? 50000 : errNum, errMsg ?? "Error");
                    throw new SqlError((int)Convert.ToInt64(Eval(args[0], sc)), Conv.Text(Eval(args[1], sc)));
                }
            case "BEGIN": BeginTran(); return;
            case "COMMIT": CommitTran(); return;
            case "ROLLBACK":
                // Rolling back to a savepoint name does nothing here, whereas SQL Server undoes
                // the work done since that savepoint.
                if (t.Count > 2 && !(t[2].Is("TRAN") || t[2].Is("TRANSACTION"))) return; // ROLLBACK TRAN savepoint
                RollbackTran(); return;
            case "USE": Use(t.Count > 1 ? t[1].T : Db, sc.Sink); return;
            case "BACKUP": Backup(t); return;
            case "CREATE": case "ALTER": case "DROP": case "TRUNCATE": case "ENABLE": case "DISABLE":
                new Ddl(this, tr).Run(t); colCache.Clear(); Sync(); sc.Sink.Done(0, false, false); return;
            default:
                Query(tr.Statement(t), sc, null); return;
        }
    }

    public void Use(string db, ISink sink)
    {
        if (db.Equals(Db, StringComparison.OrdinalIgnoreCase)) return;
        var old = Db; var c = Srv.Open(db);
        Close(); Con = c; Db = db; colCache.Clear(); syncedKey = null; procCache.Clear();
        sink.Env(1, db, old);
    }

    static bool IsAssignSelect(List<Tok> t)
    {
        int i = 1; if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
        if (i < t.Count && t[i].Is("TOP")) { i++; if (i < t.Count && t[i].K == TK.LP) i = Lex.Close(t, i) + 1; else i++; }
        return i + 1 < t.Count && t[i].K == TK.Var && !t[i].T.StartsWith("@@") && t[i + 1].K == TK.Op && t[i + 1].T is "=" or "+=";
    }

    void AssignSelect(List<Tok> t, Scope sc)
    {
        int start = 1; if (t[start].Is("DISTINCT") || t[start].Is("ALL")) start++;
        if (t[start].Is("TOP")) { start++; start = t[start].K == TK.LP ? Lex.Close(t, start) + 1 : start + 1; }
        int d = 0, e = start;
        for (; e < t.Count; e++)
        {
            if (t[e].K == TK.LP) d++; else if (t[e].K == TK.RP) d--;
            else if (d == 0 && (t[e].Is("FROM") || t[e].Is("WHERE") || t[e].Is("GROUP") || t[e].Is("ORDER") || t[e].Is("HAVING") || t[e].Is("UNION"))) break;
        }
        var items = Lex.SplitCommas(t, start, e); var names = new List<(string, bool)>();
        var q = t.GetRange(0, start);
        for (int k = 0; k < items.Count; k++)
        {
            var it = items[k]; if (k > 0) q.Add(Lex.Cm());
            if (it.Count > 2 && it[0].K == TK.Var && it[1].K == TK.Op && it[1].T is "=" or "+=")
            {
                names.Add((it[0].T.ToLowerInvariant(), it[1].T == "+="));
                if (it[1].T == "+=") { q.AddRange(new[] { Lex.W("tadd"), Lex.LP(), it[0], Lex.Cm() }); q.AddRange(it.GetRange(2, it.Count - 2)); q.Add(Lex.RP()); }
                else q.AddRange(it.GetRange(2, it.Count - 2));
            }
            else { names.Add((null, false)); q.AddRange(it); }
        }
        q.AddRange(t.GetRange(e, t.Count - e));
        using var cmd = Cmd(tr.Statement(q), sc);
        using var r = cmd.ExecuteReader();
        long n = 0;
        while (r.Read())
        {
            n++;
            for (int k = 0; k < names.Count && k < r.FieldCount; k++)
                if (names[k].Item1 is { } v) SetVar(sc, v, r.IsDBNull(k) ? null : r.GetValue(k));
        }
        rowCount = n;
        sc.Sink.Done(n, !NoCount, true);
    }

    void SetVar(Scope sc, string name, object v)
    {
        if (!sc.Vars.ContainsKey(name)) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".", 15);
        sc.Vars[name] = sc.Types.TryGetValue(name, out var ty) && ty.K != Kd.Unknown ? Conv.To(ty, v, true) : v;
    }

    void Declare(List<Tok> t, Scope sc)
    {
        foreach (var d in Lex.SplitCommas(t, 1, t.Count))
        {
            if (d.Count < 2 || d[0].K != TK.Var) continue;
            string name = d[0].T.ToLowerInvariant(); int k = 1; if (d[k].Is("AS")) k++;
            // Table variables are rejected here, while SQL Server supports them.
            if (d[k].Is("TABLE")) throw new SqlError(50000, "Table variables are not supported by the SQL Server stand-in.");
            int eq = d.FindIndex(k, z => z.IsOp("="));
            var ty = SqlType.Parse(string.Concat(d.GetRange(k, (eq < 0 ? d.Count : eq) - k).Select(z => z.K == TK.Comma ? "," : z.T)));
            sc.Types[name] = ty; sc.Vars[name] = null;
            if (eq >= 0) SetVar(sc, name, Eval(d.GetRange(eq + 1, d.Count - eq - 1), sc));
        }
    }

    void Set(List<Tok> t, Scope sc)
    {
        if (t.Count > 2 && t[1].K == TK.Var && t[2].K == TK.Op)
        {
            string name = t[1].T.ToLowerInvariant(); var expr = t.GetRange(3, t.Count - 3);
            if (t[2].T != "=")
            {
                var e = new List<Tok> { t[1], new Tok(TK.Op, t[2].T.Substring(0, 1)), Lex.LP() }; e.AddRange(expr); e.Add(Lex.RP()); expr = e;
            }
            SetVar(sc, name, Eval(expr, sc));
            return;
        }
        if (t.Count > 2 && t[1].Is("NOCOUNT")) NoCount = t[2].Is("ON");
        // other SET options (ANSI_NULLS, QUOTED_IDENTIFIER, DATEFORMAT, XACT_ABORT, IDENTITY_INSERT ...) have no effect here
    }

    void ExecStmt(List<Tok> t, Scope sc)
    {
        int i = 1; string retVar = null;
        if (i + 1 < t.Count && t[i].K == TK.Var && t[i + 1].IsOp("=")) { retVar = t[i].T.ToLowerInvariant(); i += 2; }
        if (i < t.Count && t[i].K == TK.LP)
        {
            int c = Lex.Close(t, i);
            var sql = Conv.Text(Eval(t.GetRange(i + 1, c - i - 1), sc));
            var prev0 = cur; try { RunBatch(sql, null, sc.Sink, true); } finally { cur = prev0; }
            return;
        }
        // procedure name: possibly multi-part
        var nameParts = new List<string>();
        while (i < t.Count && (t[i].IsName || t[i].K == TK.Dot)) { if (t[i].IsName) nameParts.Add(t[i].T); i++; }
        if (nameParts.Count == 0 && i < t.Count && t[i].K == TK.Var) { nameParts.Add(Conv.Text(sc.Vars.GetValueOrDefault(t[i].T.ToLowerInvariant()))); i++; }
        string name = nameParts.LastOrDefault() ?? "";
        var args = new List<(string, object)>();
        foreach (var a in i < t.Count ? Lex.SplitCommas(t, i, t.Count) : new List<List<Tok>>())
        {
            var x = a.Where(z => !(z.Is("OUTPUT") || z.Is("OUT"))).ToList();
            if (x.Count == 0) continue;
            if (x.Count > 2 && x[0].K == TK.Var && x[1].IsOp("=")) { if (!x[2].Is("DEFAULT")) args.Add((x[0].T, Eval(x.GetRange(2, x.Count - 2), sc))); }
            else args.Add((null, Eval(x, sc)));
        }
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && args.Count > 0)
        {
            var vars = args.Skip(2).Where(a => a.Item1 != null).ToDictionary(a => a.Item1, a => a.Item2);
            var prev1 = cur; try { RunBatch(Conv.Text(args[0].Item2), vars, sc.Sink, true); } finally { cur = prev1; }
            return;
        }
        var rv = CallProc(name, args, sc.Sink);
        if (retVar != null) SetVar(sc, retVar, rv);
    }

    // Runs one translated statement; result rows go to the sink, DML counts and triggers are handled.
    void Query(List<Tok> t, Scope sc, string dml)
    {
        string target = dml == null ? null : DmlTarget(t);
        bool hasTrig = target != null && trigTables.Contains(target);
        long changes;
        using (var cmd = Cmd(t, sc))
        {
            if (Srv.Verbose) Srv.Log($"[{Db}] sqlite: {Short(cmd.CommandText, 500)}");
            using var r = cmd.ExecuteReader();
            int fc = r.FieldCount;
            if (fc > 0)
            {
                var types = new string[fc];
                for (int i = 0; i < fc; i++) { try { types[i] = r.GetDataTypeName(i); } catch { types[i] = null; } }
                var rows = new List<object[]>();
                while (r.Read()) { var row = new object[fc]; r.GetValues(row); rows.Add(row); }
                var cols = new List<Column>();
                for (int i = 0; i < fc; i++)
                {
                    var ty = SqlType.Parse(types[i]);
                    if (ty.K == Kd.Unknown) ty = Infer(rows, i);
                    string name = r.GetName(i);
                    if (!System.Text.RegularExpressions.Regex.IsMatch(name, @"^[\p{L}_#@][\p{L}\p{N}_#@$ ]*$")) name = "";
                    cols.Add(new Column(name, ty));
                }
                sc.Sink.Result(cols, rows);
                changes = dml == null ? rows.Count : r.RecordsAffected;
            }
            else changes = r.RecordsAffected;
            while (r.NextResult()) { }
        }
        rowCount = Math.Max(0, changes);
        if (dml == "INSERT" && changes > 0 && target != null && Columns(target)?.Any(c => c.Identity) == true)
        {
            var id = Convert.ToInt64(Server.Scalar(Con, "SELECT last_insert_rowid()"));
            sc.ScopeIdentity = id; Identity = id;
        }
        if (hasTrig) Fire(target, dml);
        sc.Sink.Done(rowCount, !NoCount, dml == null);
    }

    static string DmlTarget(List<Tok> t)
    {
        int i = 1;
        if (t[0].Is("INSERT") && i < t.Count && t[i].Is("INTO")) i++;
        if (t[0].Is("DELETE") && i < t.Count && t[i].Is("FROM")) i++;
        return i < t.Count && t[i].IsName ? t[i].T : null;
    }

    public static SqlType Infer(List<object[]> rows, int i)
    {
        bool hasInt = false, hasReal = false, hasText = false, hasBlob = false, allDate = true, big = false, huge = false; int scale = 0, maxLen = 1;
        foreach (var row in rows)
        {
            switch (row[i])
            {
                case long l: hasInt = true; if (l < int.MinValue || l > int.MaxValue) big = true; break;
                case double d:
                    hasReal = true;
                    if (Math.Abs(d) >= 1e15 || double.IsNaN(d) || double.IsInfinity(d)) huge = true;
                    else scale = Math.Min(10, Math.Max(scale, (decimal.GetBits((decimal)d)[3] >> 16) & 0xFF));
                    break;
                case string s: hasText = true; maxLen = Math.Max(maxLen, s.Length); if (!Conv.IsCanonDate(s)) allDate = false; break;
                case byte[]: hasBlob = true; break;
            }
        }
        if (hasText) return allDate && !hasInt && !hasReal && !hasBlob ? SqlType.Parse("datetime") : SqlType.Parse("nvarchar(max)");
        if (hasBlob) return SqlType.Parse("varbinary(max)");
        if (hasReal) return huge ? SqlType.Parse("float") : SqlType.Parse($"decimal(38,{scale})");
        return SqlType.Parse(big ? "bigint" : "int");
    }

    // ---------- triggers ----------
    readonly HashSet<string> trigTables = new(StringComparer.OrdinalIgnoreCase);

    public void Sync()
    {
        var key = Convert.ToString(Server.Scalar(Con, "PRAGMA main.schema_version"));
        if (key == syncedKey) return;
        syncedKey = key; colCache.Clear(); procCache.Clear(); trigTables.Clear();
        using (var cmd = Con.CreateCommand())
        {
            cmd.CommandText = "SELECT name FROM sqlite_temp_master WHERE type = 'trigger' AND name LIKE '\\_\\_c%' ESCAPE '\\'";
            var names = new List<string>(); using (var r = cmd.ExecuteReader()) while (r.Read()) names.Add(r.GetString(0));
            foreach (var n in names) Server.Exec(Con, $"DROP TRIGGER temp.\"{n}\"");
        }
        var tables = new List<string>();
        using (var cmd = Con.CreateCommand())
        {
            cmd.CommandText = "SELECT DISTINCT tbl FROM __triggers";
            using var r = cmd.ExecuteReader(); while (r.Read()) tables.Add(r.GetString(0));
        }
        foreach (var tb in tables)
        {
            var cols = Columns(tb); if (cols == null) continue;
            trigTables.Add(tb);
            string q(string x) => "\"" + x.Replace("\"", "\"\"") + "\"";
            Server.Exec(Con, $"DROP TABLE IF EXISTS temp.{q("__i_" + tb)}; DROP TABLE IF EXISTS temp.{q("__d_" + tb)};" +
                $"CREATE TEMP TABLE {q("__i_" + tb)} AS SELECT * FROM main.{q(tb)} WHERE 0; CREATE TEMP TABLE {q("__d_" + tb)} AS SELECT * FROM main.{q(tb)} WHERE 0;");
            string nw = string.Join(", ", cols.Select(c => "NEW." + q(c.Name))), od = string.Join(", ", cols.Select(c => "OLD." + q(c.Name)));
            Server.Exec(Con, $"CREATE TEMP TRIGGER {q("__ci_" + tb)} AFTER INSERT ON main.{q(tb)} BEGIN INSERT INTO {q("__i_" + tb)} SELECT {nw}; END;" +
                $"CREATE TEMP TRIGGER {q("__cu_" + tb)} AFTER UPDATE ON main.{q(tb)} BEGIN INSERT INTO {q("__i_" + tb)} SELECT {nw}; INSERT INTO {q("__d_" + tb)} SELECT {od}; END;" +
                $"CREATE TEMP TRIGGER {q("__cd_" + tb)} AFTER DELETE ON main.{q(tb)} BEGIN INSERT INTO {q("__d_" + tb)} SELECT {od}; END;");
        }
    }

    void Fire(string table, string dml)
    {
        string q(string x) => "\"" + x.Replace("\"", "\"\"") + "\"";
        var bodies = new List<(string, string)>();
        // Past 32 nested levels the triggers are silently skipped here, whereas SQL Server fails
        // the statement. A table whose triggers are already running never fires them again, even
        // indirectly, while SQL Server allows indirect recursion when nested triggers are enabled.
        if (!firing.Contains(table) && trigLevel < 32)
        {
            using var cmd = Con.CreateCommand();
            cmd.CommandText = "SELECT name, body FROM __triggers WHERE tbl = @t AND disabled = 0 AND (',' || events || ',') LIKE @e ORDER BY rowid";
            cmd.Parameters.AddWithValue("@t", table); cmd.Parameters.AddWithValue("@e", "%," + dml + ",%");
            using var r = cmd.ExecuteReader(); while (r.Read()) bodies.Add((r.GetString(0), r.GetString(1)));
        }
        if (bodies.Count == 0) { Server.Exec(Con, $"DELETE FROM temp.{q("__i_" + table)}; DELETE FROM temp.{q("__d_" + table)};"); return; }
        trigLevel++; firing.Add(table);
        bool stash = Server.Scalar(Con, "SELECT 1 FROM sqlite_temp_master WHERE name = 'inserted'") != null;
        if (stash) Server.Exec(Con, $"ALTER TABLE temp.inserted RENAME TO \"__is{trigLevel}\"; ALTER TABLE temp.deleted RENAME TO \"__ds{trigLevel}\";");
        try
        {
            Server.Exec(Con, $"CREATE TEMP TABLE inserted AS SELECT * FROM temp.{q("__i_" + table)}; CREATE TEMP TABLE deleted AS SELECT * FROM temp.{q("__d_" + table)};" +
                $"DELETE FROM temp.{q("__i_" + table)}; DELETE FROM temp.{q("__d_" + table)};");
            var prevRc = rowCount;
            foreach (var (name, body) in bodies)
            {
                var sc = new Scope { Sink = NullSink.I, InProc = true };
                var prev = cur; cur = sc; bool nc = NoCount;
                try { RunList(Parser.Parse(body), sc); }
                catch (ReturnEx) { }
                finally { cur = prev; NoCount = nc; }
            }
            rowCount = prevRc;
        }
        finally
        {
            Server.Exec(Con, "DROP TABLE IF EXISTS temp.inserted; DROP TABLE IF EXISTS temp.deleted;");
            if (stash) Server.Exec(Con, $"ALTER TABLE temp.\"__is{trigLevel}\" RENAME TO inserted; ALTER TABLE temp.\"__ds{trigLevel}\" RENAME TO deleted;");
            firing.Remove(table); trigLevel--;
        }
    }

    // ---------- backup ----------
    void Backup(List<Tok> t)
    {
        // BACKUP DATABASE name TO DISK = 'path' [WITH ...]
        if (t.Count < 2 || !t[1].Is("DATABASE")) throw new SqlError(3013, "Only BACKUP DATABASE is supported by the SQL Server stand-in.");
        string db = t[2].T; int i = 3;
        while (i < t.Count && t[i].K != TK.Str) i++;
        if (i >= t.Count) throw new SqlError(102, "Incorrect syntax near 'BACKUP'.");
        string raw = t[i].T, path = Srv.MapPath(raw, ClientDir?.Invoke());
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            if (File.Exists(path)) File.Delete(path);
            // The backup file is a SQLite copy made by VACUUM INTO, not a SQL Server backup set.
            if (db.Equals(Db, StringComparison.OrdinalIgnoreCase)) Server.Exec(Con, "VACUUM INTO @p", ("@p", path));
            else { using var c = Srv.Open(db); Server.Exec(c, "VACUUM INTO @p", ("@p", path)); }
            Srv.Log($"[{Db}] BACKUP DATABASE {db} -> {path}");
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or SqliteException)
        {
            // Every I/O, permission or SQLite failure is reported as operating system error 5,
            // whatever its real cause, whereas SQL Server reports the actual operating system
            // error.
            throw new SqlError(3201, $"Cannot open backup device '{raw}'. Operating system error 5(Access is denied.). BACKUP DATABASE is terminating abnormally. ({e.Message})");
        }
    }

    // ---------- errors ----------
    public static SqlError Err(Exception e)
    {
        if (e is SqlError se) return se;
        if (e is SqliteException sq)
        {
            if (sq.InnerException is SqlError inner) return inner;
            string m = sq.Message;
            var mm = System.Text.RegularExpressions.Regex.Match(m, @"^SQLite Error \d+: '(.*)'\.?$", System.Text.RegularExpressions.RegexOptions.Singleline);
            if (mm.Success) m = mm.Groups[1].Value;
            if (Funcs.LastError is { } le && m.Contains(le.Message)) return le;
            string after(string p) => m.Substring(m.IndexOf(p, StringComparison.Ordinal) + p.Length).Trim();
            if (m.Contains("no such table:")) return new SqlError(208, $"Invalid object name '{after("no such table:").Replace("main.", "")}'.");
            if (m.Contains("no such column:")) return new SqlError(207, $"Invalid column name '{after("no such column:").Split('.').Last()}'.");
            if (m.Contains("UNIQUE constraint failed:")) return new SqlError(2627, $"Violation of UNIQUE KEY constraint. Cannot insert duplicate key ({after("UNIQUE constraint failed:")}).", 14);
            if (m.Contains("NOT NULL constraint failed:"))
            {
                var tc = after("NOT NULL constraint failed:").Split('.');
                return new SqlError(515, $"Cannot insert the value NULL into column '{tc.Last()}', table '{tc.First()}'; column does not allow nulls. INSERT fails.");
            }
            if (m.Contains("already exists")) return new SqlError(2714, $"There is already an object named '{m.Split('"', ' ').Where(x => x.Length > 0).Skip(1).FirstOrDefault()}' in the database.");
            if (m.Contains("syntax error")) return new SqlError(102, $"Incorrect syntax ({m}).", 15);
            if (m.Contains("no such function:")) return new SqlError(195, $"'{after("no such function:")}' is not a recognized built-in function name.", 15);
            return new SqlError(50000, m);
        }
        return new SqlError(50000, e.Message);
    }
}
