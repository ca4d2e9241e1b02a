// Stands in for Microsoft SQL Server (which cannot run on these machines): the TDS 7.4 wire
// protocol as SqlClient speaks it (PRELOGIN without encryption, LOGIN7, SQL batches, RPC, attention,
// transaction manager requests), answered from the stand-in's engine.
using System.Buffers.Binary;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStub;

public sealed class TdsServer
{
    readonly Server srv; readonly int port;
    public TdsServer(Server s, int p) { srv = s; port = p; }

    public void Run()
    {
        // The listener binds only the loopback address, so clients on other machines cannot
        // connect, whereas SQL Server can accept TCP connections on its network interfaces.
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        srv.Log($"listening on 127.0.0.1:{port}, data {srv.DataDir}");
        while (true)
        {
            var c = l.AcceptTcpClient();
            new Thread(() => new TdsConn(srv, c).Run()) { IsBackground = true }.Start();
        }
    }
}

sealed class Tw
{
    public readonly MemoryStream M = new();
    public void U8(int v) => M.WriteByte((byte)v);
    public void U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); M.Write(b); }
    public void U32(uint v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, v); M.Write(b); }
    public void I32(int v) => U32((uint)v);
    public void U64(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(b, v); M.Write(b); }
    public void Bytes(byte[] b) => M.Write(b);
    public void BStr(string s) { s ??= ""; if (s.Length > 255) s = s[..255]; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsStr(string s) { s ??= ""; if (s.Length > 32000) s = s[..32000]; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public long Pos => M.Position;
}

sealed class TdsConn : ISink
{
    static readonly byte[] Collation = { 0x1F, 0x04, 0xD0, 0x00, 0x00 };   // Turkish_CI_AS (LCID 0x041F, code page 1254)
    static readonly Encoding Cp1254;
    static TdsConn() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); Cp1254 = Encoding.GetEncoding(1254); }

    readonly Server srv; readonly TcpClient client; readonly NetworkStream ns;
    int packetSize = 4096; Session sess; string loginDb;
    Tw w; bool inProc; long lastDonePos = -1;
    long tranSeq;

    public TdsConn(Server s, TcpClient c) { srv = s; client = c; ns = c.GetStream(); client.NoDelay = true; }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = Read();
                if (data == null) break;
                w = new Tw(); lastDonePos = -1;
                if ((status & 0x18) != 0 && sess != null && type != 0x06)
                {
                    // connection reset from the client's pool: session options, open transaction, database
                    sess.Reset((status & 0x10) != 0);
                    if (!sess.Db.Equals(loginDb, StringComparison.OrdinalIgnoreCase)) sess.Use(loginDb, this);
                    w.U8(0xE3); w.U16(3); w.U8(18); w.U8(0); w.U8(0);
                }
                switch (type)
                {
                    case 0x12: PreLogin(); Send(0x04); break;
                    case 0x10: if (!Login(data)) { Send(0x04); return; } Send(0x04); break;
                    case 0x01: Request(() => Batch(data)); break;
                    case 0x03: Request(() => Rpc(data)); break;
                    case 0x0E: Request(() => Tran(data)); break;
                    case 0x06: Done(0xFD, 0x20, 0, 0); Send(0x04); break;
                    default: Error(50000, 16, $"Unsupported TDS packet type 0x{type:X2}."); Done(0xFD, 0x02, 0, 0); Send(0x04); break;
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { srv.Log("connection error: " + e); }
        finally { sess?.Close(); try { client.Dispose(); } catch { } }
    }

    (byte, byte, byte[]) Read()
    {
        var all = new MemoryStream(); byte type = 0, first = 0; bool firstPkt = true; var h = new byte[8];
        while (true)
        {
            if (!Fill(h)) return (0, 0, null);
            int len = BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2));
            var body = new byte[Math.Max(0, len - 8)];
            if (!Fill(body)) return (0, 0, null);
            if (firstPkt) { type = h[0]; first = h[1]; firstPkt = false; }
            all.Write(body);
            if ((h[1] & 0x01) != 0) return (type, first, all.ToArray());
        }
    }

    bool Fill(byte[] b)
    {
        int n = 0;
        while (n < b.Length) { int r = ns.Read(b, n, b.Length - n); if (r <= 0) return false; n += r; }
        return true;
    }

    void Send(byte type)
    {
        var data = w.M.ToArray(); int max = packetSize - 8, off = 0; byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
            var pkt = new byte[n + 8];
            pkt[0] = type; pkt[1] = (byte)(last ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(pkt.AsSpan(2), (ushort)(n + 8));
            BinaryPrimitives.WriteUInt16BigEndian(pkt.AsSpan(4), 51);
            pkt[6] = id++; pkt[7] = 0;
            Buffer.BlockCopy(data, off, pkt, 8, n);
            ns.Write(pkt); off += n;
        } while (off < data.Length);
        ns.Flush();
    }

    void Request(Action a)
    {
        if (sess == null) { Error(18456, 14, "Login required."); Done(0xFD, 0x02, 0, 0); Send(0x04); return; }
        try { a(); }
        catch (Exception e) when (e is not IOException)
        {
            var er = Session.Err(e);
            srv.Log($"[{sess.Db}] error {er.Number}: {er.Message}" + (e is SqlError or SqliteException ? "" : "\n" + e));
            Error(er.Number, er.Class, er.Message);
            Done(inProc ? 0xFE : 0xFD, 0x02, 0, 0);
            Send(0x04); return;
        }
        if (!inProc)
        {
            if (lastDonePos >= 0 && lastDonePos == w.Pos - 13) { var b = w.M.GetBuffer(); b[lastDonePos + 1] &= 0xFE; }
            else Done(0xFD, 0, 0, 0);
        }
        Send(0x04);
    }

    // ---------- tokens ----------
    void Done(int tok, int status, int cmd, long count)
    {
        lastDonePos = w.Pos;
        w.U8(tok); w.U16(status); w.U16(cmd); w.U64((ulong)count);
    }

    void Error(int number, int cls, string msg)
    {
        var t = new Tw(); t.I32(number); t.U8(1); t.U8(cls); t.UsStr(msg); t.BStr("localhost"); t.BStr(""); t.I32(1);
        w.U8(0xAA); w.U16((int)t.M.Length); w.Bytes(t.M.ToArray());
    }

    public void Env(int type, string newV, string oldV)
    {
        var t = new Tw(); t.U8(type); t.BStr(newV); t.BStr(oldV);
        w.U8(0xE3); w.U16((int)t.M.Length); w.Bytes(t.M.ToArray());
    }

    void EnvBytes(int type, byte[] newV, byte[] oldV)
    {
        var t = new Tw(); t.U8(type); t.U8(newV.Length); t.Bytes(newV); t.U8(oldV.Length); t.Bytes(oldV);
        w.U8(0xE3); w.U16((int)t.M.Length); w.Bytes(t.M.ToArray());
    }

    public void Done(long count, bool hasCount, bool select) =>
        Done(inProc ? 0xFF : 0xFD, 0x01 | (hasCount ? 0x10 : 0), select ? 0xC1 : 0xC3, count);

    public void Result(List<Column> cols, List<object[]> rows)
    {
        // widen declared integer columns whose stored values do not fit
        for (int i = 0; i < cols.Count; i++)
        {
            var k = cols[i].Ty.K;
            if (k is Kd.Int or Kd.SmallInt or Kd.TinyInt && rows.Any(r => r[i] is long l && (k == Kd.Int ? l < int.MinValue || l > int.MaxValue : k == Kd.SmallInt ? l < short.MinValue || l > short.MaxValue : l < 0 || l > 255)))
                cols[i] = cols[i] with { Ty = SqlType.Parse("bigint") };
        }
        w.U8(0x81); w.U16(cols.Count);
        foreach (var c in cols)
        {
            w.U32(0); w.U16(0x0001 | 0x0008);
            switch (c.Ty.K)
            {
                case Kd.Int: w.U8(0x26); w.U8(4); break;
                case Kd.BigInt: w.U8(0x26); w.U8(8); break;
                case Kd.SmallInt: w.U8(0x26); w.U8(2); break;
                case Kd.TinyInt: w.U8(0x26); w.U8(1); break;
                case Kd.Bit: w.U8(0x68); w.U8(1); break;
                // Decimal and money columns are all described with precision 38 and at most scale
                // 28, whereas SQL Server describes each column with its declared precision and
                // scale and sends money as its own type.
                case Kd.Decimal: case Kd.Money: w.U8(0x6C); w.U8(17); w.U8(38); w.U8(Math.Min(c.Ty.Scale, 28)); break;
                case Kd.Float: w.U8(0x6D); w.U8(8); break;
                case Kd.Real: w.U8(0x6D); w.U8(4); break;
                case Kd.DateTime: w.U8(0x6F); w.U8(8); break;
                case Kd.Date: w.U8(0x28); break;
                case Kd.DateTime2: w.U8(0x2A); w.U8(7); break;
                case Kd.Time: w.U8(0x29); w.U8(7); break;
                case Kd.Guid: w.U8(0x24); w.U8(16); break;
                // Every binary column is described as varbinary(max), whereas SQL Server reports
                // the declared binary or varbinary type and length.
                case Kd.Binary: w.U8(0xA5); w.U16(0xFFFF); break;
                // Every remaining type, such as char, varchar or nvarchar(n), is sent as
                // nvarchar(max) with the one fixed collation, whereas SQL Server keeps each
                // column's declared type, length and collation.
                default: w.U8(0xE7); w.U16(0xFFFF); w.Bytes(Collation); break;
            }
            w.BStr(c.Name.Length > 128 ? c.Name[..128] : c.Name);
        }
        foreach (var r in rows)
        {
            w.U8(0xD1);
            for (int i = 0; i < cols.Count; i++) Value(cols[i].Ty, r[i] is DBNull ? null : r[i]);
        }
    }

    void Value(SqlType ty, object v)
    {
        switch (ty.K)
        {
            case Kd.Int: case Kd.BigInt: case Kd.SmallInt: case Kd.TinyInt:
                {
                    int n = ty.K switch { Kd.Int => 4, Kd.BigInt => 8, Kd.SmallInt => 2, _ => 1 };
                    if (!Conv.TryNum(v, out var d, out var l, out var isInt)) { w.U8(0); return; }
                    if (!isInt) l = (long)Math.Truncate(d);
                    w.U8(n); var b = BitConverter.GetBytes(l); w.M.Write(b, 0, n); return;
                }
            case Kd.Bit:
                {
                    object x; try { x = Conv.To(ty, v); } catch (SqlError) { x = null; }
                    if (x == null) { w.U8(0); return; }
                    w.U8(1); w.U8((long)x != 0 ? 1 : 0); return;
                }
            case Kd.Decimal: case Kd.Money:
                {
                    if (!Conv.TryNum(v, out var d, out var l, out var isInt)) { w.U8(0); return; }
                    int sc = Math.Min(ty.Scale, 28);
                    var m = isInt ? (decimal)l : (decimal)Math.Round(d, sc, MidpointRounding.AwayFromZero);
                    var big = new BigInteger(decimal.Round(m, sc, MidpointRounding.AwayFromZero) * Pow10(sc));
                    w.U8(17); w.U8(big.Sign < 0 ? 0 : 1);
                    var mag = BigInteger.Abs(big).ToByteArray(isUnsigned: true, isBigEndian: false);
                    var buf = new byte[16]; Array.Copy(mag, buf, Math.Min(16, mag.Length)); w.Bytes(buf); return;
                }
            case Kd.Float: case Kd.Real:
                {
                    if (!Conv.TryNum(v, out var d, out _, out _)) { w.U8(0); return; }
                    if (ty.K == Kd.Float) { w.U8(8); w.U64((ulong)BitConverter.DoubleToInt64Bits(d)); }
                    else { w.U8(4); w.U32(BitConverter.SingleToUInt32Bits((float)d)); }
                    return;
                }
            case Kd.DateTime: case Kd.Date: case Kd.DateTime2: case Kd.Time:
                {
                    if (v == null || (v is string s0 && s0.Length == 0 && ty.K != Kd.DateTime) || !Conv.TryDate(v, out var dt)) { w.U8(0); return; }
                    if (ty.K == Kd.DateTime)
                    {
                        // A date before the datetime cutoff is moved to 1753-01-01 rather than
                        // failing, whereas SQL Server rejects datetime values earlier than 1753
                        // with an out-of-range error.
                        if (dt < Conv.Base1900.AddYears(-147)) dt = new DateTime(1753, 1, 1);
                        int days = (int)(dt.Date - Conv.Base1900).TotalDays;
                        uint ticks = (uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                        w.U8(8); w.I32(days); w.U32(ticks);
                    }
                    else if (ty.K == Kd.Date) { w.U8(3); Int3((int)(dt.Date - DateTime.MinValue).TotalDays); }
                    else if (ty.K == Kd.Time) { w.U8(5); Time5(dt.TimeOfDay.Ticks); }
                    else { w.U8(8); Time5(dt.TimeOfDay.Ticks); Int3((int)(dt.Date - DateTime.MinValue).TotalDays); }
                    return;
                }
            case Kd.Guid:
                {
                    Guid g;
                    if (v is byte[] gb && gb.Length == 16) g = new Guid(gb);
                    else if (v == null || !Guid.TryParse(Conv.Text(v), out g)) { w.U8(0); return; }
                    w.U8(16); w.Bytes(g.ToByteArray()); return;
                }
            case Kd.Binary:
                {
                    if (v == null) { w.U64(ulong.MaxValue); return; }
                    var b = v as byte[] ?? Encoding.Unicode.GetBytes(Conv.Text(v));
                    Plp(b); return;
                }
            default:
                {
                    if (v == null) { w.U64(ulong.MaxValue); return; }
                    Plp(Encoding.Unicode.GetBytes(Conv.Text(v))); return;
                }
        }
    }

    static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }
    void Int3(int v) { w.U8(v & 0xFF); w.U8((v >> 8) & 0xFF); w.U8((v >> 16) & 0xFF); }
    void Time5(long ticks100ns) { for (int i = 0; i < 5; i++) w.U8((int)((ticks100ns >> (8 * i)) & 0xFF)); }

    void Plp(byte[] b)
    {
        w.U64((ulong)b.Length);
        if (b.Length > 0) { w.U32((uint)b.Length); w.Bytes(b); }
        w.U32(0);
    }

    // ---------- handshake ----------
    void PreLogin()
    {
        // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS
        var opts = new (int tok, byte[] data)[]
        {
            (0, new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[4]), (4, new byte[] { 0 })
        };
        int off = opts.Length * 5 + 1;
        foreach (var (tok, data) in opts) { w.U8(tok); w.U8(off >> 8); w.U8(off & 0xFF); w.U8(data.Length >> 8); w.U8(data.Length & 0xFF); off += data.Length; }
        w.U8(0xFF);
        foreach (var (_, data) in opts) w.Bytes(data);
    }

    static string Field(byte[] d, int at, bool password = false)
    {
        int off = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(at)), len = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(at + 2));
        if (len == 0 || off + len * 2 > d.Length) return "";
        var b = d.AsSpan(off, len * 2).ToArray();
        if (password) for (int i = 0; i < b.Length; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)(((x & 0x0F) << 4) | (x >> 4)); }
        return Encoding.Unicode.GetString(b);
    }

    bool Login(byte[] d)
    {
        int reqPacket = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(8));
        string user = Field(d, 40), pass = Field(d, 44, true), app = Field(d, 48), db = Field(d, 68);
        // Only the one user name and password held by srv are accepted, the name compared without
        // regard to case; SQL Server checks against its own set of logins and can also use Windows
        // authentication.
        if (!user.Equals(srv.User, StringComparison.OrdinalIgnoreCase) || pass != srv.Password)
        {
            srv.Log($"login failed for user '{user}' ({app})");
            Error(18456, 14, $"Login failed for user '{user}'.");
            Done(0xFD, 0x02, 0, 0);
            return false;
        }
        if (db.Length == 0) db = "master";
        try { sess = new Session(srv, db); }
        catch (Exception e)
        {
            // The underlying exception message is appended in parentheses, which SQL Server's own
            // message for this error does not carry.
            Error(4060, 11, $"Cannot open database \"{db}\" requested by the login. The login failed. ({e.Message})");
            Done(0xFD, 0x02, 0, 0); return false;
        }
        loginDb = db;
        sess.ClientDir = ClientDir;
        int newSize = reqPacket is >= 512 and <= 32767 ? reqPacket : 4096;
        Env(1, db, "master");
        EnvBytes(7, Collation, Array.Empty<byte>());
        Env(2, "us_english", "");
        var t = new Tw(); t.U8(1); t.U8(0x74); t.U8(0); t.U8(0); t.U8(4); t.BStr("Microsoft SQL Server"); t.U8(16); t.U8(0); t.U8(0x07); t.U8(0xD0);
        w.U8(0xAD); w.U16((int)t.M.Length); w.Bytes(t.M.ToArray());
        Env(4, newSize.ToString(CultureInfo.InvariantCulture), "4096");
        Done(0xFD, 0, 0, 0);
        packetSize = newSize;
        if (srv.Verbose) srv.Log($"login '{user}' db {db} app '{app}'");
        return true;
    }

    // Working directory of the client process at the other end of this loopback connection
    // (found through /proc), where a client-side relative path such as C:\\X points to.
    string ClientDir()
    {
        try
        {
            var ep = (IPEndPoint)client.Client.RemoteEndPoint; var me = (IPEndPoint)client.Client.LocalEndPoint;
            string key = $"0100007F:{ep.Port:X4} 0100007F:{me.Port:X4}";
            var line = File.ReadLines("/proc/net/tcp").FirstOrDefault(l => l.Contains(key));
            if (line == null) return null;
            string inode = "socket:[" + line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[9] + "]";
            foreach (var pd in Directory.EnumerateDirectories("/proc").Where(x => char.IsDigit(Path.GetFileName(x)[0])))
            {
                try
                {
                    foreach (var fd in Directory.EnumerateFileSystemEntries(pd + "/fd"))
                        if (new FileInfo(fd).LinkTarget == inode) return new DirectoryInfo(pd + "/cwd").ResolveLinkTarget(true)?.FullName;
                }
                catch (Exception e) when (e is IOException or UnauthorizedAccessException) { }
            }
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or InvalidCastException) { }
        return null;
    }

    // ---------- requests ----------
    static int SkipHeaders(byte[] d) => d.Length >= 4 ? (int)BinaryPrimitives.ReadUInt32LittleEndian(d) : 0;

    void Batch(byte[] d)
    {
        inProc = false;
        string sql = Encoding.Unicode.GetString(d, SkipHeaders(d), d.Length - SkipHeaders(d));
        if (srv.Verbose) srv.Log($"[{sess.Db}] batch: {Session.Short(sql, 300)}");
        sess.RunBatch(sql, null, this);
    }

    void Tran(byte[] d)
    {
        inProc = false;
        int p = SkipHeaders(d); int req = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p));
        var id = BitConverter.GetBytes(++tranSeq);
        switch (req)
        {
            case 5: sess.BeginTran(); EnvBytes(8, id, Array.Empty<byte>()); break;
            case 7: { bool had = sess.TranCount > 0; sess.CommitTran(); if (had) EnvBytes(9, Array.Empty<byte>(), BitConverter.GetBytes(tranSeq - 1)); break; }
            case 8: { bool had = sess.TranCount > 0; sess.RollbackTran(); if (had) EnvBytes(10, Array.Empty<byte>(), BitConverter.GetBytes(tranSeq - 1)); break; }
            case 9: break;
            // Any transaction manager request other than the four handled here ends in this error,
            // including the distributed transaction requests that SQL Server serves.
            default: throw new SqlError(50000, "Distributed transactions are not supported by the SQL Server stand-in.");
        }
        Done(0xFD, 0, 0, 0);
    }

    void Rpc(byte[] d)
    {
        int p = SkipHeaders(d);
        while (p < d.Length)
        {
            inProc = true;
            string name; int nl = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p)); p += 2;
            if (nl == 0xFFFF)
            {
                int id = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p)); p += 2;
                // Only system procedure id 10 is taken; SQL Server also runs other procedures
                // called by id, such as sp_prepare and sp_execute, which here end in this error.
                name = id == 10 ? "sp_executesql" : throw new SqlError(50000, $"System procedure id {id} is not supported by the SQL Server stand-in.");
            }
            else { name = Encoding.Unicode.GetString(d, p, nl * 2); p += nl * 2; }
            p += 2; // option flags
            var args = new List<(string, object)>();
            while (p < d.Length && d[p] is not (0x80 or 0xFF or 0xFE))
            {
                int pl = d[p++]; string pn = Encoding.Unicode.GetString(d, p, pl * 2); p += pl * 2;
                p++; // status flags
                var v = ReadValue(d, ref p);
                args.Add((pn.Length == 0 ? null : pn, v));
            }
            if (p < d.Length) p++;
            if (srv.Verbose) srv.Log($"[{sess.Db}] rpc {name}: {(name == "sp_executesql" && args.Count > 0 ? Session.Short(Conv.Text(args[0].Item2), 300) : "")} {string.Join(", ", args.Skip(name == "sp_executesql" ? 2 : 0).Select(a => a.Item1 + "=" + Session.Short(Conv.Text(a.Item2) ?? "NULL", 40)))}");
            long rs = sess.CallProc(name, args, this);
            w.U8(0x79); w.I32((int)rs);
            Done(0xFE, 0, 0xE0, 0);
        }
        inProc = false;
    }

    static object ReadValue(byte[] d, ref int p)
    {
        byte ty = d[p++];
        int fixedLen = ty switch { 0x1F => 0, 0x30 => 1, 0x32 => 1, 0x34 => 2, 0x38 => 4, 0x7F => 8, 0x3B => 4, 0x3E => 8, 0x3A => 4, 0x3D => 8, 0x3C => 8, 0x7A => 4, _ => -1 };
        if (fixedLen >= 0) { var v = Scalar(ty, d, p, fixedLen); p += fixedLen; return v; }
        switch (ty)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    p++; int len = d[p++]; var v = len == 0 ? null : Scalar(ty, d, p, len); p += len; return v;
                }
            case 0x6A: case 0x6C: case 0x37: case 0x3F:
                {
                    p++; p++; int scale = d[p++]; int len = d[p++]; if (len == 0) return null;
                    bool pos = d[p] == 1; var mag = new BigInteger(d.AsSpan(p + 1, len - 1), isUnsigned: true);
                    p += len;
                    // Decimal, numeric and money parameters are turned into double, so values with
                    // more significant digits than a double holds lose precision, whereas SQL
                    // Server keeps them exact.
                    var dec = (decimal)mag / Pow10(scale);
                    return (double)(pos ? dec : -dec);
                }
            case 0x28: { int len = d[p++]; if (len == 0) return null; var v = Conv.DateText(DateTime.MinValue.AddDays(Int3(d, p))); p += len; return v; }
            case 0x29: case 0x2A: case 0x2B:
                {
                    int scale = d[p++]; int len = d[p++]; if (len == 0) return null;
                    int tlen = ty == 0x29 ? len : ty == 0x2A ? len - 3 : len - 5;
                    long tv = 0; for (int i = tlen - 1; i >= 0; i--) tv = (tv << 8) | d[p + i];
                    long ticks = tv * (long)Math.Pow(10, 7 - scale);
                    object v;
                    if (ty == 0x29) v = new TimeSpan(ticks).ToString(@"hh\:mm\:ss\.fff", CultureInfo.InvariantCulture);
                    else
                    {
                        var dt = DateTime.MinValue.AddDays(Int3(d, p + tlen)).AddTicks(ticks);
                        if (ty == 0x2B) dt = dt.AddMinutes(BinaryPrimitives.ReadInt16LittleEndian(d.AsSpan(p + tlen + 3)));
                        v = Conv.DateText(dt);
                    }
                    p += len; return v;
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p)); p += 2;
                    bool text = ty is not (0xA5 or 0xAD), unicode = ty is 0xE7 or 0xEF;
                    if (text) p += 5;
                    byte[] b;
                    if (max == 0xFFFF) b = ReadPlp(d, ref p);
                    else { int len = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p)); p += 2; if (len == 0xFFFF) return null; b = d.AsSpan(p, len).ToArray(); p += len; }
                    if (b == null) return null;
                    if (!text) return b;
                    return Str(unicode ? Encoding.Unicode.GetString(b) : Cp1254.GetString(b));
                }
            case 0x23: case 0x63: case 0x22:
                {
                    p += 4; if (ty != 0x22) p += 5;
                    int len = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(p)); p += 4;
                    if (len < 0) return null;
                    var b = d.AsSpan(p, len).ToArray(); p += len;
                    return ty == 0x22 ? b : Str(ty == 0x63 ? Encoding.Unicode.GetString(b) : Cp1254.GetString(b));
                }
            case 0xF1:
                {
                    if (d[p++] != 0) { p += d[p] * 2 + 1; p += d[p] * 2 + 1; p += BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p)) * 2 + 2; }
                    var b = ReadPlp(d, ref p); return b == null ? null : Encoding.Unicode.GetString(b);
                }
        }
        throw new SqlError(50000, $"Parameter type 0x{ty:X2} is not supported by the SQL Server stand-in.");
    }

    static object Str(string s) => Conv.LooksDate(s.Trim()) ? Conv.Date(s.Trim()) : s;
    static int Int3(byte[] d, int p) => d[p] | (d[p + 1] << 8) | (d[p + 2] << 16);

    static byte[] ReadPlp(byte[] d, ref int p)
    {
        ulong total = BinaryPrimitives.ReadUInt64LittleEndian(d.AsSpan(p)); p += 8;
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int n = (int)BinaryPrimitives.ReadUInt32LittleEndian(d.AsSpan(p)); p += 4;
            if (n == 0) break;
            ms.Write(d, p, n); p += n;
        }
        return ms.ToArray();
    }

    static object Scalar(byte ty, byte[] d, int p, int len)
    {
        var s = d.AsSpan(p, len);
        switch (ty)
        {
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26: case 0x68:
                return len switch { 1 => (long)s[0], 2 => (long)BinaryPrimitives.ReadInt16LittleEndian(s), 4 => (long)BinaryPrimitives.ReadInt32LittleEndian(s), _ => BinaryPrimitives.ReadInt64LittleEndian(s) };
            case 0x3B: case 0x3E: case 0x6D:
                return len == 4 ? double.Parse(BitConverter.ToSingle(s).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : BitConverter.ToDouble(s);
            case 0x3C: case 0x7A: case 0x6E:
                {
                    long v = len == 4 ? BinaryPrimitives.ReadInt32LittleEndian(s) : ((long)BinaryPrimitives.ReadInt32LittleEndian(s) << 32) | BinaryPrimitives.ReadUInt32LittleEndian(s[4..]);
                    // Money and smallmoney parameters likewise become double, so they lose the
                    // exact four-decimal value that SQL Server keeps.
                    return (double)(v / 10000m);
                }
            case 0x3A: case 0x3D: case 0x6F:
                {
                    DateTime dt = len == 4
                        ? Conv.Base1900.AddDays(BinaryPrimitives.ReadUInt16LittleEndian(s)).AddMinutes(BinaryPrimitives.ReadUInt16LittleEndian(s[2..]))
                        : Conv.Base1900.AddDays(BinaryPrimitives.ReadInt32LittleEndian(s)).AddMilliseconds(Math.Round(BinaryPrimitives.ReadUInt32LittleEndian(s[4..]) / 0.3));
                    return Conv.DateText(dt);
                }
            case 0x24: return new Guid(s).ToString("D").ToUpperInvariant();
        }
        return null;
    }
}
