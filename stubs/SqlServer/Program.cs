// Stand-in for SQL Server (not Microsoft code). SQL Server cannot run on these machines, so this
// small server speaks TDS on a TCP port of this machine and keeps each database in a SQLite file.
//   dotnet SqlServer.dll --port 14330 --data <folder> [--database <name>] [--script <file.sql>]...
// --script runs a T-SQL file at start (batches separated by GO lines) in --database (default
// master), like sqlcmd -d <name> -i <file>.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer;

public static class Program
{
    static int nextSession;

    public static int Main(string[] args)
    {
        int port = 14330;
        var scripts = new List<string>();
        string database = "master";
        for (int k = 0; k + 1 < args.Length; k += 2)
            switch (args[k])
            {
                case "--port": port = int.Parse(args[k + 1]); break;
                case "--data": Database.Folder = args[k + 1]; break;
                case "--script": scripts.Add(args[k + 1]); break;
                case "--database": database = args[k + 1]; break;
            }
        foreach (var file in scripts)
        {
            var session = new Interp(Interlocked.Increment(ref nextSession), Database.Get(database));
            foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (string.IsNullOrWhiteSpace(batch)) continue;
                try { lock (session.Db.Lock) session.RunBatch(batch, new Scope()); }
                catch (Exception e) { Console.Error.WriteLine($"{file}: {e.Message}"); return 1; }
            }
        }
        // Only the loopback address is bound, so clients on other machines cannot connect, while
        // SQL Server can be reached over the network.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, data in {Path.GetFullPath(Database.Folder)}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        int id = Interlocked.Increment(ref nextSession);
        var tds = new TdsStream(client.GetStream());
        Interp session = null;
        (string table, List<string> columns)? bulk = null;
        try
        {
            while (true)
            {
                var msg = tds.Read();
                if (msg == null) break;
                var (type, data) = msg.Value;
                var w = new TdsWriter();
                switch (type)
                {
                    case 0x12:
                        tds.Write(0x04, PreLogin());
                        continue;
                    case 0x10:
                        {
                            // Only the database name is read from the login record, so any user
                            // name and password log in, unlike SQL Server, which authenticates the
                            // login.
                            var r = new TdsReader(data, 68);
                            int off = r.U16(), len = r.U16();
                            string dbName = len == 0 ? "master" : Encoding.Unicode.GetString(data, off, len * 2);
                            session = new Interp(id, Database.Get(dbName));
                            lock (session.Db.Lock) session.RegisterFunctions();
                            w.EnvChange(1, dbName, "master");
                            w.EnvChangeBytes(7, TdsWriter.Collation, Array.Empty<byte>());
                            w.EnvChange(4, "4096", "4096");
                            w.LoginAck();
                            w.Done(0xFD, 0, 0);
                            break;
                        }
                    case 0x01:
                        {
                            var r = new TdsReader(data);
                            r.Pos = r.I32();
                            string sql = r.Ucs2((data.Length - r.Pos) / 2);
                            var m = Regex.Match(sql, @"^\s*insert\s+bulk\s+(\S+)\s*\(", RegexOptions.IgnoreCase);
                            if (m.Success)
                            {
                                bulk = (m.Groups[1].Value.Split('.').Last().Trim('[', ']'), null);
                                w.Done(0xFD, 0, 0);
                                break;
                            }
                            Run(session, w, 0xFD, () => session.RunBatch(sql, new Scope()));
                            w.Done(0xFD, 0, 0);
                            break;
                        }
                    case 0x03:
                        Rpc(session, data, w);
                        break;
                    case 0x0E:
                        {
                            var r = new TdsReader(data);
                            r.Pos = r.I32();
                            int request = r.U16();
                            try
                            {
                                lock (session.Db.Lock)
                                {
                                    // Any other transaction-manager request gets a plain DONE with
                                    // no effect here, whereas SQL Server acts on the other request
                                    // types too.
                                    if (request == 5) { session.Begin(); w.EnvChangeBytes(8, session.Descriptor, Array.Empty<byte>()); }
                                    else if (request == 7) { session.Commit(); w.EnvChangeBytes(9, Array.Empty<byte>(), session.Descriptor); }
                                    else if (request == 8) { session.Rollback(); w.EnvChangeBytes(10, Array.Empty<byte>(), session.Descriptor); }
                                }
                                w.Done(0xFD, 0, 0);
                            }
                            catch (Exception e) { w.Error(Number(e), e.Message); w.Done(0xFD, TdsWriter.DoneError, 0); }
                            break;
                        }
                    case 0x07:
                        BulkLoad(session, data, bulk?.table, w);
                        bulk = null;
                        break;
                    case 0x06:
                        w.Done(0xFD, TdsWriter.DoneAttn, 0);
                        break;
                    default:
                        w.Error(50000, $"Mensaje TDS no soportado: 0x{type:X2}");
                        w.Done(0xFD, TdsWriter.DoneError, 0);
                        break;
                }
                tds.Write(0x04, w.Ms.ToArray());
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"session {id}: {e}"); }
        finally
        {
            if (session != null)
                lock (session.Db.Lock)
                    if (session.TranCount > 0) try { session.Rollback(); } catch (Exception) { }
            client.Close();
        }
    }

    static byte[] PreLogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
        var w = new TdsWriter();
        byte[] tokens = { 0, 1, 2, 3, 4 };
        int[] lens = { 6, 1, 1, 4, 1 };
        int off = tokens.Length * 5 + 1;
        for (int k = 0; k < tokens.Length; k++)
        {
            w.U8(tokens[k]); w.U8(off >> 8); w.U8(off); w.U8(lens[k] >> 8); w.U8(lens[k]);
            off += lens[k];
        }
        w.U8(0xFF);
        w.Raw(new byte[] { 16, 0, 0x10, 0x00, 0, 0 });
        // Answering that encryption is not supported makes a client that demands encryption give
        // up, while SQL Server can negotiate TLS.
        w.U8(2); w.U8(0); w.I32(0); w.U8(0);
        return w.Ms.ToArray();
    }

    static int Number(Exception e) => e is SqlError s ? s.Number : 50000;

    /// <summary>Runs the work and writes what it produced; an error comes back as an ERROR token.</summary>
    static void Run(Interp session, TdsWriter w, byte doneToken, Action work)
    {
        Exception error = null;
        lock (session.Db.Lock)
        {
            session.Out.Clear();
            try { work(); }
            catch (Exception e) { error = e; if (e is not SqlError) Console.Error.WriteLine(e); }
        }
        foreach (var item in session.Out)
        {
            if (item is ResultSet rs) { w.ResultSet(rs); w.Done(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, rs.Rows.Count); }
            else w.Done(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, (long)item, 0xC3);
        }
        session.Out.Clear();
        if (error != null)
        {
            w.Error(Number(error), error is SqlError ? error.Message : error.Message.Replace("SQLite Error", "Error"));
            w.Done(doneToken, TdsWriter.DoneMore | TdsWriter.DoneError, 0);
        }
    }

    static readonly Dictionary<int, string> ProcIds = new() { [10] = "sp_executesql" };

    static void Rpc(Interp session, byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        r.Pos = r.I32();
        int nameLen = r.U16();
        // Only procedure id 10 is mapped, so a request by any other id that TDS defines runs under
        // the name ?, while SQL Server runs each of those system procedures.
        string name = nameLen == 0xFFFF ? ProcIds.GetValueOrDefault(r.U16(), "?") : r.Ucs2(nameLen);
        r.U16();
        var args = new List<(string, object, bool)>();
        while (!r.Eof && r.U8() is var n && n != 0x80 && n != 0xFF)
        {
            r.Pos--;
            string pname = r.BVarChar();
            byte status = r.U8();
            var type = r.TypeInfo();
            args.Add((pname.Length == 0 ? null : pname, r.Value(type), (status & 1) != 0));
        }
        int rc = 0;
        Run(session, w, 0xFF, () => rc = session.CallProc(name.Split('.').Last().Trim('[', ']'), args));
        w.ReturnStatus(rc);
        w.Done(0xFE, 0, 0);
    }

    static void BulkLoad(Interp session, byte[] data, string table, TdsWriter w)
    {
        var r = new TdsReader(data);
        long count = 0;
        try
        {
            if (r.U8() != 0x81) throw new SqlError("Bulk load: COLMETADATA expected.");
            int n = r.U16();
            var types = new List<TdsType>();
            var names = new List<string>();
            for (int k = 0; k < n; k++)
            {
                r.I32(); r.U16();
                var t = r.TypeInfo();
                if (t.Type is 0x22 or 0x23 or 0x63) { int parts = r.U8(); for (int p = 0; p < parts; p++) r.UsVarChar(); }
                names.Add(r.BVarChar());
                types.Add(t);
            }
            string sql = $"INSERT INTO {Lexer.QuoteId(table)} ({string.Join(",", names.Select(Lexer.QuoteId))}) VALUES ({string.Join(",", names.Select((_, k) => "@p" + k))})";
            lock (session.Db.Lock)
                while (!r.Eof && r.U8() == 0xD1)
                {
                    var row = types.Select(t => r.Value(t)).ToArray();
                    session.Db.Run(sql, p => row[int.Parse(p[2..])]);
                    count++;
                }
            w.Done(0xFD, TdsWriter.DoneCount, count);
        }
        catch (Exception e)
        {
            w.Error(Number(e), e.Message);
            w.Done(0xFD, TdsWriter.DoneError, 0);
        }
    }
}
