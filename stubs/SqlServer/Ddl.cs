// Stands in for Microsoft SQL Server (which cannot run on these machines): CREATE/ALTER/DROP of
// tables, indexes, views, procedures and triggers, mapped onto SQLite and the stand-in's catalog.
using Microsoft.Data.Sqlite;

namespace SqlServerStub;

sealed class Ddl
{
    readonly Session s; readonly Tr tr;
    SqliteConnection Con => s.Con;
    public Ddl(Session session, Tr translator) { s = session; tr = translator; }

    static string Q(string x) => "\"" + x.Replace("\"", "\"\"") + "\"";
    static bool IsW(List<Tok> t, int i, string w) => i < t.Count && t[i].Is(w);

    public void Run(List<Tok> raw)
    {
        var t = new List<Tok>(raw); Tr.Names(t);
        string k = t[0].U; int i = 1;
        if (IsW(t, 1, "OR") && IsW(t, 2, "ALTER")) { k = "ALTER"; i = 3; }
        string what = i < t.Count ? t[i].U : "";
        if (k is "ENABLE" or "DISABLE") { TriggerState(t, 1, k == "DISABLE", null); return; }
        // Deleting the sqlite_sequence row makes identity numbering restart at 1 after TRUNCATE,
        // even for a column declared with another seed, whereas SQL Server restarts at the
        // declared seed.
        if (k == "TRUNCATE") { string tb = t[2].T; Server.Exec(Con, $"DELETE FROM {Q(tb)}"); Server.Exec(Con, "DELETE FROM sqlite_sequence WHERE name = @n COLLATE NOCASE", ("@n", tb)); return; }
        switch (what)
        {
            case "TABLE":
                if (k == "CREATE") CreateTable(t, i + 1);
                else if (k == "ALTER") AlterTable(t, i + 1);
                else Drop(t, i + 1, "table");
                return;
            case "PROCEDURE": case "PROC":
                if (k == "DROP") { Drop(t, i + 1, "proc"); return; }
                {
                    string name = t[i + 1].T;
                    bool exists = Server.Scalar(Con, "SELECT 1 FROM __procs WHERE name = @n", ("@n", name)) != null;
                    if (exists && k == "CREATE" && !IsW(t, 1, "OR")) throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
                    // ALTER PROCEDURE on a procedure that does not exist just stores it here,
                    // where SQL Server fails with error 208.
                    Server.Exec(Con, "INSERT OR REPLACE INTO __procs VALUES (@n, @d)", ("@n", name), ("@d", Lex.Emit(t)));
                    Bump();
                }
                return;
            case "TRIGGER":
                if (k == "DROP") { Drop(t, i + 1, "trigger"); return; }
                CreateTrigger(t, i + 1); return;
            case "VIEW":
                if (k == "DROP") { Drop(t, i + 1, "view"); return; }
                {
                    string name = t[i + 1].T; int a = i + 2; while (a < t.Count && !t[a].Is("AS")) a++;
                    var sel = tr.Statement(t.GetRange(a + 1, t.Count - a - 1).Where(z => z.K != TK.Semi).ToList());
                    // Dropping first lets CREATE VIEW replace an existing view without error,
                    // where SQL Server raises 2714 for a plain CREATE.
                    Server.Exec(Con, $"DROP VIEW IF EXISTS {Q(name)}");
                    Server.Exec(Con, $"CREATE VIEW {Q(name)} AS {Lex.Emit(sel)}");
                }
                return;
            case "INDEX": case "UNIQUE": case "CLUSTERED": case "NONCLUSTERED":
                if (k == "DROP") { Drop(t, i + 1, "index"); return; }
                if (k == "CREATE") CreateIndex(t, i);
                return;
            case "FUNCTION":
                // DROP FUNCTION succeeds with no effect even when no such function exists, where
                // SQL Server raises 3701 unless IF EXISTS is given.
                if (k == "DROP") return;
                throw new SqlError(50000, "CREATE FUNCTION is not supported by the SQL Server stand-in.");
            case "DATABASE":
                if (k == "CREATE") s.Srv.Open(t[i + 1].T).Dispose();
                return;
            default: return; // SCHEMA, TYPE, LOGIN, USER, STATISTICS ... have no effect here
        }
    }

    void Bump() => Server.Exec(Con, "CREATE TABLE IF NOT EXISTS __bump(x); DROP TABLE __bump;");

    // ---------- tables ----------
    sealed class ColDef { public string Name, Sql, Default; public bool Identity, Pk, Computed; public long Seed = 1; }

    ColDef Column(List<Tok> it)
    {
        var c = new ColDef { Name = it[0].T };
        if (IsW(it, 1, "AS"))
        {
            c.Computed = true; var expr = tr.Expr(it.GetRange(2, it.Count - 2).Where(z => !z.Is("PERSISTED")).ToList());
            c.Sql = $"{Q(c.Name)} GENERATED ALWAYS AS ({Lex.Emit(expr)}) VIRTUAL"; return c;
        }
        int p = 1; var typeToks = new List<Tok>();
        if (p < it.Count) { typeToks.Add(it[p++]); if (p < it.Count && it[p].K == TK.LP) { int e = Lex.Close(it, p); typeToks.AddRange(it.GetRange(p, e - p + 1)); p = e + 1; } }
        var ty = SqlType.Parse(string.Concat(typeToks.Select(z => z.K == TK.Comma ? "," : z.T)));
        bool notNull = false, unique = false;
        while (p < it.Count)
        {
            var x = it[p];
            if (x.Is("IDENTITY"))
            {
                c.Identity = true; p++;
                // Only the seed is read and the increment is ignored, so ids step by 1 and the
                // declared type becomes INTEGER, unlike SQL Server's IDENTITY(seed, increment).
                if (p < it.Count && it[p].K == TK.LP) { int e = Lex.Close(it, p); if (p + 1 < e && long.TryParse(it[p + 1].T, out var sd)) c.Seed = sd; p = e + 1; }
            }
            else if (x.Is("NOT") && IsW(it, p + 1, "NULL")) { notNull = true; p += 2; }
            else if (x.Is("NULL")) p++;
            else if (x.Is("PRIMARY")) { c.Pk = true; p += 2; if (IsW(it, p, "CLUSTERED") || IsW(it, p, "NONCLUSTERED")) p++; }
            else if (x.Is("UNIQUE")) { unique = true; p++; if (IsW(it, p, "CLUSTERED") || IsW(it, p, "NONCLUSTERED")) p++; }
            else if (x.Is("CONSTRAINT")) p += 2;
            else if (x.Is("DEFAULT"))
            {
                p++; int st = p;
                if (p < it.Count && it[p].K == TK.LP) p = Lex.Close(it, p) + 1;
                else { if (p < it.Count && it[p].K == TK.Op) p++; p++; if (p < it.Count && it[p].K == TK.LP) p = Lex.Close(it, p) + 1; }
                c.Default = Lex.Emit(tr.Expr(it.GetRange(st, Math.Min(p, it.Count) - st)));
            }
            else if (x.Is("CHECK") || x.Is("REFERENCES") || x.Is("FOREIGN"))
            {
                // CHECK and REFERENCES clauses are skipped, so SQL Server would enforce these
                // constraints but they are not enforced here.
                p++;
                while (p < it.Count && !(it[p].Is("NOT") || it[p].Is("NULL") || it[p].Is("DEFAULT") || it[p].Is("CONSTRAINT") || it[p].Is("PRIMARY") || it[p].Is("UNIQUE")))
                    p = it[p].K == TK.LP ? Lex.Close(it, p) + 1 : p + 1;
            }
            else if (x.Is("COLLATE")) p += 2;
            else p++; // ROWGUIDCOL, SPARSE, FILESTREAM, WITH ...
        }
        if (c.Identity) { c.Sql = $"{Q(c.Name)} INTEGER PRIMARY KEY AUTOINCREMENT"; return c; }
        // Any declared COLLATE was skipped above and every Text or Guid column gets TR_CI instead,
        // so per-column collations from SQL Server are not kept.
        c.Sql = $"{Q(c.Name)} {ty.Decl()}" + (notNull ? " NOT NULL" : "") + (c.Default != null ? $" DEFAULT ({c.Default})" : "") +
                (ty.K is Kd.Text or Kd.Guid ? " COLLATE TR_CI" : "") + (unique ? " UNIQUE" : "");
        return c;
    }

    static List<string> ColList(List<Tok> t, int lp) =>
        Lex.SplitCommas(t, lp + 1, Lex.Close(t, lp)).Select(p => p.FirstOrDefault(z => z.IsName)?.T).Where(z => z != null).ToList();

    void CreateTable(List<Tok> t, int i)
    {
        string name = t[i].T; bool temp = name.StartsWith("#");
        int lp = i + 1; if (lp >= t.Count || t[lp].K != TK.LP) throw new SqlError(102, $"Incorrect syntax near '{name}'.");
        var cols = new List<ColDef>(); var cons = new List<string>(); List<string> pk = null;
        foreach (var it in Lex.SplitCommas(t, lp + 1, Lex.Close(t, lp)))
        {
            if (it.Count == 0) continue;
            int p = 0; if (it[0].Is("CONSTRAINT")) p = 2;
            if (IsW(it, p, "PRIMARY")) { int q = it.FindIndex(p, z => z.K == TK.LP); pk = ColList(it, q); continue; }
            if (IsW(it, p, "UNIQUE")) { int q = it.FindIndex(p, z => z.K == TK.LP); cons.Add("UNIQUE (" + string.Join(", ", ColList(it, q).Select(Q)) + ")"); continue; }
            // Table-level FOREIGN KEY and CHECK constraints are likewise dropped and not enforced.
            if (IsW(it, p, "FOREIGN") || IsW(it, p, "CHECK") || IsW(it, p, "INDEX") || IsW(it, p, "PERIOD")) continue;
            cols.Add(Column(it));
        }
        var ident = cols.FirstOrDefault(c => c.Identity);
        var colPk = cols.Where(c => c.Pk && !c.Identity).Select(c => c.Name).ToList();
        if (pk == null && colPk.Count > 0) pk = colPk;
        if (pk != null)
        {
            if (ident != null) { if (!(pk.Count == 1 && pk[0].Equals(ident.Name, StringComparison.OrdinalIgnoreCase))) cons.Add("UNIQUE (" + string.Join(", ", pk.Select(Q)) + ")"); }
            else cons.Add("PRIMARY KEY (" + string.Join(", ", pk.Select(Q)) + ")");
        }
        var sql = $"CREATE {(temp ? "TEMP " : "")}TABLE {Q(name)} (" + string.Join(", ", cols.Select(c => c.Sql).Concat(cons)) + ")";
        Server.Exec(Con, sql);
        if (ident != null && ident.Seed != 1)
            Server.Exec(Con, "INSERT INTO sqlite_sequence (name, seq) VALUES (@n, @s)", ("@n", name), ("@s", ident.Seed - 1));
    }

    void AlterTable(List<Tok> t, int i)
    {
        string name = t[i].T; int p = i + 1;
        if (IsW(t, p, "WITH") && (IsW(t, p + 1, "CHECK") || IsW(t, p + 1, "NOCHECK"))) p += 2;
        if (IsW(t, p, "ENABLE") || IsW(t, p, "DISABLE")) { TriggerState(t, p + 1, t[p].Is("DISABLE"), name); return; }
        if (IsW(t, p, "ADD"))
        {
            foreach (var it in Lex.SplitCommas(t, p + 1, t.Count))
            {
                if (it.Count == 0) continue;
                int q = 0; if (it[0].Is("CONSTRAINT")) q = 2;
                if (IsW(it, q, "DEFAULT"))
                {
                    int f = it.FindLastIndex(z => z.Is("FOR"));
                    SetDefault(name, it[f + 1].T, Lex.Emit(tr.Expr(it.GetRange(q + 1, f - q - 1))));
                }
                else if (IsW(it, q, "PRIMARY") || IsW(it, q, "UNIQUE"))
                {
                    var cl = ColList(it, it.FindIndex(q, z => z.K == TK.LP));
                    var cols = s.Columns(name);
                    if (cl.Count == 1 && cols != null && cols.Any(c => c.Identity && c.Name.Equals(cl[0], StringComparison.OrdinalIgnoreCase))) continue;
                    string ix = q == 2 ? it[1].T : "UQ_" + string.Join("_", cl);
                    Server.Exec(Con, $"CREATE UNIQUE INDEX IF NOT EXISTS {Q(name + "_" + ix)} ON {Q(name)} ({string.Join(", ", cl.Select(Q))})");
                }
                else if (IsW(it, q, "FOREIGN") || IsW(it, q, "CHECK")) continue;
                else
                {
                    var c = Column(it);
                    try { Server.Exec(Con, $"ALTER TABLE {Q(name)} ADD COLUMN {c.Sql}"); }
                    catch (SqliteException e) when (c.Default != null && e.Message.Contains("non-constant default"))
                    {
                        Server.Exec(Con, $"ALTER TABLE {Q(name)} ADD COLUMN {c.Sql.Replace($" DEFAULT ({c.Default})", "")}");
                        SetDefault(name, c.Name, c.Default);
                    }
                }
            }
            return;
        }
        if (IsW(t, p, "DROP"))
        {
            if (IsW(t, p + 1, "COLUMN"))
                foreach (var it in Lex.SplitCommas(t, p + 2, t.Count)) Server.Exec(Con, $"ALTER TABLE {Q(name)} DROP COLUMN {Q(it.Last(z => z.IsName).T)}");
            return; // DROP CONSTRAINT: defaults/keys stay
        }
        if (IsW(t, p, "ALTER") && IsW(t, p + 1, "COLUMN"))
        {
            var it = t.GetRange(p + 2, t.Count - p - 2);
            // Only the type is taken from ALTER COLUMN; a NULL or NOT NULL there is not applied,
            // while SQL Server would change the column's nullability.
            var ty = SqlType.Parse(string.Concat(it.Skip(1).TakeWhile(z => !z.Is("NULL") && !z.Is("NOT") && !z.Is("COLLATE")).Select(z => z.K == TK.Comma ? "," : z.T)));
            EditColumn(name, it[0].T, c =>
            {
                if (c.Count > 1 && c[1].IsName && c[1].T != "INTEGER") c[1] = Lex.W(ty.Decl());
                return c;
            });
        }
        // CHECK/NOCHECK CONSTRAINT, SET (...), REBUILD: no effect here
    }

    void SetDefault(string table, string col, string exprSql) => EditColumn(table, col, c =>
    {
        int d = c.FindIndex(z => z.Is("DEFAULT"));
        if (d >= 0)
        {
            int e = d + 1;
            if (e < c.Count && c[e].K == TK.LP) e = Lex.Close(c, e) + 1; else { if (e < c.Count && c[e].K == TK.Op) e++; e++; }
            c.RemoveRange(d, Math.Min(e, c.Count) - d);
        }
        int at = c.FindIndex(z => z.Is("COLLATE") || z.Is("UNIQUE")); if (at < 0) at = c.Count;
        var dt = new List<Tok> { Lex.W("DEFAULT"), Lex.LP() }; dt.AddRange(Lex.Tokenize(exprSql)); dt.Add(Lex.RP());
        c.InsertRange(at, dt);
        return c;
    });

    // Changes one column definition in place (defaults, declared type): SQLite keeps rows as they are.
    void EditColumn(string table, string col, Func<List<Tok>, List<Tok>> edit)
    {
        var sql = Server.Scalar(Con, "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE", ("@t", table)) as string;
        if (sql == null) throw new SqlError(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
        var t = Lex.Tokenize(sql); int lp = t.FindIndex(z => z.K == TK.LP), rp = Lex.Close(t, lp);
        var items = Lex.SplitCommas(t, lp + 1, rp); bool hit = false;
        for (int k = 0; k < items.Count; k++)
            if (items[k].Count > 0 && items[k][0].IsName && items[k][0].T.Equals(col, StringComparison.OrdinalIgnoreCase)) { items[k] = edit(items[k]); hit = true; }
        if (!hit) throw new SqlError(4924, $"ALTER TABLE failed because column '{col}' does not exist in table '{table}'.");
        var nt = t.GetRange(0, lp + 1);
        for (int k = 0; k < items.Count; k++) { if (k > 0) nt.Add(Lex.Cm()); nt.AddRange(items[k]); }
        nt.AddRange(t.GetRange(rp, t.Count - rp));
        long v = Convert.ToInt64(Server.Scalar(Con, "PRAGMA schema_version"));
        Server.Exec(Con, "PRAGMA writable_schema=ON");
        try
        {
            Server.Exec(Con, "UPDATE sqlite_master SET sql = @s WHERE type = 'table' AND name = @t COLLATE NOCASE", ("@s", Lex.Emit(nt)), ("@t", table));
            Server.Exec(Con, $"PRAGMA schema_version={v + 1}");
        }
        finally { Server.Exec(Con, "PRAGMA writable_schema=OFF"); }
    }

    void CreateIndex(List<Tok> t, int i)
    {
        bool unique = false;
        while (i < t.Count && !t[i].Is("INDEX")) { if (t[i].Is("UNIQUE")) unique = true; i++; }
        string ix = t[i + 1].T; int on = i + 2; string table = t[on + 1].T;
        int lp = on + 2; var cols = Lex.SplitCommas(t, lp + 1, Lex.Close(t, lp)).Select(c => Lex.Emit(c)).ToList();
        string where = "";
        int w = t.FindIndex(Lex.Close(t, lp), z => z.Is("WHERE"));
        if (w > 0) { int e = w + 1; while (e < t.Count && !t[e].Is("WITH") && !t[e].Is("ON")) e++; where = " WHERE " + Lex.Emit(tr.Expr(t.GetRange(w + 1, e - w - 1))); }
        // IF NOT EXISTS turns a repeated index name into a silent no-op, where SQL Server raises
        // 1913.
        Server.Exec(Con, $"CREATE {(unique ? "UNIQUE " : "")}INDEX IF NOT EXISTS {Q(table + "_" + ix)} ON {Q(table)} ({string.Join(", ", cols)}){where}");
    }

    // ---------- triggers ----------
    void CreateTrigger(List<Tok> t, int i)
    {
        string name = t[i].T; int p = i + 1;
        if (!IsW(t, p, "ON")) throw new SqlError(102, "Incorrect syntax near 'TRIGGER'.");
        string table = t[p + 1].T; p += 2;
        if (IsW(t, p, "WITH")) { p++; while (p < t.Count && !(t[p].Is("FOR") || t[p].Is("AFTER") || t[p].Is("INSTEAD"))) p++; }
        if (IsW(t, p, "INSTEAD")) throw new SqlError(50000, "INSTEAD OF triggers are not supported by the SQL Server stand-in.");
        p++;
        var events = new List<string>();
        while (p < t.Count && !t[p].Is("AS")) { if (t[p].Is("INSERT") || t[p].Is("UPDATE") || t[p].Is("DELETE")) events.Add(t[p].U); p++; }
        var body = Lex.Emit(t.GetRange(p + 1, t.Count - p - 1));
        Server.Exec(Con, "INSERT OR REPLACE INTO __triggers (name, tbl, events, body, disabled) VALUES (@n, @t, @e, @b, 0)",
            ("@n", name), ("@t", table), ("@e", string.Join(",", events)), ("@b", body));
        Bump();
    }

    void TriggerState(List<Tok> t, int p, bool disable, string table)
    {
        // [ENABLE|DISABLE] TRIGGER name|ALL [ON table]
        if (IsW(t, p, "TRIGGER")) p++;
        string name = t[p].T;
        if (table == null && IsW(t, p + 1, "ON")) table = t[p + 2].T;
        if (name.Equals("ALL", StringComparison.OrdinalIgnoreCase))
            Server.Exec(Con, "UPDATE __triggers SET disabled = @d WHERE tbl = @t", ("@d", disable ? 1 : 0), ("@t", table));
        else if (Server.Scalar(Con, "SELECT 1 FROM __triggers WHERE name = @n", ("@n", name)) == null)
            throw new SqlError(4920, $"ALTER TABLE failed because trigger '{name}' does not belong to table '{table}'.");
        else
            Server.Exec(Con, "UPDATE __triggers SET disabled = @d WHERE name = @n", ("@d", disable ? 1 : 0), ("@n", name));
    }

    // ---------- drop ----------
    void Drop(List<Tok> t, int p, string kind)
    {
        bool ifExists = false;
        if (IsW(t, p, "IF") && IsW(t, p + 1, "EXISTS")) { ifExists = true; p += 2; }
        foreach (var it in Lex.SplitCommas(t, p, t.Count))
        {
            var names = it.Where(z => z.IsName && !z.Is("ON")).Select(z => z.T).ToList(); if (names.Count == 0) continue;
            string n = names[0];
            switch (kind)
            {
                case "table":
                    if (!ifExists && s.Columns(n) == null) throw new SqlError(3701, $"Cannot drop the table '{n}', because it does not exist or you do not have permission.", 11);
                    Server.Exec(Con, $"DROP TABLE IF EXISTS {Q(n)}");
                    Server.Exec(Con, "DELETE FROM __triggers WHERE tbl = @t", ("@t", n));
                    break;
                // Dropping a view, procedure, trigger or index that does not exist gives no error
                // here even without IF EXISTS, where SQL Server raises 3701.
                case "view": Server.Exec(Con, $"DROP VIEW IF EXISTS {Q(n)}"); break;
                case "proc": Server.Exec(Con, "DELETE FROM __procs WHERE name = @n", ("@n", n)); Bump(); break;
                case "trigger": Server.Exec(Con, "DELETE FROM __triggers WHERE name = @n", ("@n", n)); Bump(); break;
                case "index":
                    // DROP INDEX ix ON t  |  DROP INDEX t.ix
                    string ix, tb;
                    if (it.Any(z => z.Is("ON"))) { ix = names[0]; tb = names[^1]; }
                    else { tb = names[0]; ix = names.Count > 1 ? names[1] : names[0]; }
                    Server.Exec(Con, $"DROP INDEX IF EXISTS {Q(tb + "_" + ix)}");
                    break;
            }
        }
    }
}
