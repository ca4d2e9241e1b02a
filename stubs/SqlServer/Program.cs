// Stands in for Microsoft SQL Server (which cannot run on these machines): entry point.
//   serve:  SqlServer [--port 1433] [--data DIR] [--user sa] [--password P] [--schema FILE] [--verbose]
//   init:   SqlServer --data DIR --init SCHEMA.sql --dbs A,B,... [--seed FILE:DB] [--reset]
//   load:   SqlServer --data DIR --load FILE.sql --db NAME
// Environment: SQLSTUB_PORT, SQLSTUB_DATA, SQLSTUB_USER, SQLSTUB_PASSWORD, SQLSTUB_VERBOSE=1.
using SqlServerStub;

// Parses "--name value" options, where a bare flag becomes "1" and unset options fall back to
// SQLSTUB_* environment variables and then to defaults. It then either runs a script into each
// listed database, or (re)creates the databases whose stored schema hash differs or when --reset
// is given, or else starts the TDS listener.
var a = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
for (int i = 0; i < args.Length; i++)
    if (args[i].StartsWith("--")) a[args[i][2..]] = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "1";
string Opt(string k, string env, string def) => a.TryGetValue(k, out var v) ? v : Environment.GetEnvironmentVariable(env) is { Length: > 0 } e ? e : def;

var srv = new Server
{
    DataDir = Path.GetFullPath(Opt("data", "SQLSTUB_DATA", ".data/sql")),
    User = Opt("user", "SQLSTUB_USER", "sa"),
    Password = Opt("password", "SQLSTUB_PASSWORD", "<SQL_PASSWORD>"),
    Verbose = Opt("verbose", "SQLSTUB_VERBOSE", "") == "1",
};

if (a.TryGetValue("load", out var load))
{
    int errs = 0;
    foreach (var db in Opt("db", "-", "RESTORAN").Split(',', StringSplitOptions.RemoveEmptyEntries))
    {
        var s = new Session(srv, db.Trim());
        errs += s.RunScript(File.ReadAllText(load)); s.Close();
    }
    Console.WriteLine($"loaded {load}: {errs} error(s)");
    return errs == 0 ? 0 : 1;
}

if (a.TryGetValue("init", out var schema))
{
    string text = File.Exists(schema) ? File.ReadAllText(schema) : null;
    string seedFile = null, seedDb = null;
    if (a.TryGetValue("seed", out var seed)) { int c = seed.LastIndexOf(':'); seedFile = seed[..c]; seedDb = seed[(c + 1)..]; }
    string hash = text == null ? "none" : Server.Hash(text + (seedFile != null && File.Exists(seedFile) ? File.ReadAllText(seedFile) : ""));
    int errs = 0;
    foreach (var raw in Opt("dbs", "-", "RESTORAN").Split(',', StringSplitOptions.RemoveEmptyEntries))
    {
        // Each database here is one SQLite file with its -wal and -shm side files, not SQL Server
        // data and log files.
        string db = raw.Trim(), path = srv.DbPath(db);
        bool exists = File.Exists(path);
        if (exists)
        {
            using var c0 = Server.Connect(path);
            string have = null; try { have = Server.Scalar(c0, "SELECT v FROM __meta WHERE k = 'schema'") as string; } catch { }
            if (a.ContainsKey("reset") || have != hash) { c0.Dispose(); Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools(); foreach (var f in new[] { path, path + "-wal", path + "-shm" }) File.Delete(f); exists = false; if (have != null && have != hash) srv.Log($"{db}: schema changed, database recreated"); }
        }
        if (exists) continue;
        var s = new Session(srv, db);
        if (text != null) { errs += s.RunScript(text); }
        if (seedFile != null && db.Equals(seedDb, StringComparison.OrdinalIgnoreCase) && File.Exists(seedFile)) errs += s.RunScript(File.ReadAllText(seedFile));
        Server.Exec(s.Con, "INSERT OR REPLACE INTO __meta VALUES ('schema', @h)", ("@h", hash));
        s.Close();
        srv.Log($"{db}: initialised ({(text == null ? "no schema file" : schema)})");
    }
    return errs == 0 ? 0 : 1;
}

srv.SchemaFile = a.TryGetValue("schema", out var sf) && File.Exists(sf) ? Path.GetFullPath(sf) : null;
new TdsServer(srv, int.Parse(Opt("port", "SQLSTUB_PORT", "1433"))).Run();
return 0;
