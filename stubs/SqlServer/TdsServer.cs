// Stand-in for Microsoft SQL Server, used only by this project's tests and local runs (not the real product).
// Listens on a loopback port and speaks enough TDS 7.4 for System.Data.SqlClient; each database is a SQLite file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public class TdsServer
    {
        readonly string dataFolder;
        readonly int requestedPort;
        TcpListener listener;

        public TdsServer(string dataFolder, int port)
        {
            this.dataFolder = Path.GetFullPath(dataFolder);
            requestedPort = port;
        }

        /// <summary>The listening port (the real one after Start when 0 was asked for).</summary>
        public int Port { get; private set; }

        public void Start()
        {
            Directory.CreateDirectory(dataFolder);
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "TdsServer accept" }.Start();
        }

        /// <summary>Makes (or replaces) the database &lt;dataFolder&gt;/&lt;database&gt;.sqlite from a T-SQL schema script.</summary>
        public static void CreateDatabase(string dataFolder, string database, string scriptFile)
        {
            Database.Create(dataFolder, database, File.ReadAllText(scriptFile));
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                client.NoDelay = true;
                new Thread(() =>
                {
                    try { new Session(client, dataFolder).Run(); }
                    finally { client.Close(); }
                }) { IsBackground = true, Name = "TdsServer session" }.Start();
            }
        }
    }

    /// <summary>One client connection: reads TDS messages and answers them.</summary>
    sealed class Session
    {
        static long lastTransaction;
        readonly Stream net;
        readonly string dataFolder;
        Database db;
        int packetSize = 4096;
        byte packetId = 1;
        long transaction;

        public Session(TcpClient client, string dataFolder) { net = client.GetStream(); this.dataFolder = dataFolder; }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = ReadMessage(out byte type);
                    if (msg == null) return;
                    var w = new TdsWriter();
                    switch (type)
                    {
                        case 0x12: PreLogin(w); break;
                        case 0x10: if (!Login(msg, w)) { Send(w); return; } break;
                        case 0x01: Batch(msg, w); break;
                        case 0x03: Rpc(msg, w); break;
                        case 0x0E: TransactionRequest(msg, w); break;
                        // Other message types, attention (cancel) and bulk load among them, get an
                        // error in this stub, whereas SQL Server acts on them.
                        default: w.Error(50000, 16, "Unsupported TDS message type " + type); w.Done(TdsWriter.TokDone, TdsWriter.DoneError, 0, 0); break;
                    }
                    Send(w);
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("SqlServer stand-in: session ended: " + e); }
            finally { db?.Dispose(); }
        }

        void Send(TdsWriter w) => w.Send(net, packetSize, ref packetId);

        byte[] ReadMessage(out byte type)
        {
            var body = new MemoryStream(); var h = new byte[8];
            type = 0;
            bool first = true;
            while (true)
            {
                if (!ReadExactly(h, 8)) { if (first) return null; throw new IOException("connection closed"); }
                if (first) { type = h[0]; first = false; }
                int len = (h[2] << 8 | h[3]) - 8;
                var b = new byte[len];
                if (!ReadExactly(b, len)) throw new IOException("connection closed");
                body.Write(b, 0, len);
                if ((h[1] & 1) != 0) return body.ToArray();
            }
        }

        bool ReadExactly(byte[] b, int n)
        {
            for (int off = 0; off < n;)
            {
                int r = net.Read(b, off, n - off);
                if (r <= 0) return false;
                off += r;
            }
            return true;
        }

        void PreLogin(TdsWriter w)
        {
            // Options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS; then their data.
            byte[][] data = { new byte[] { 15, 0, 7, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.U8(i); w.U8(off >> 8); w.U8(off); w.U8(data[i].Length >> 8); w.U8(data[i].Length);
                off += data[i].Length;
            }
            w.U8(0xFF);
            foreach (var d in data) w.Raw(d);
        }

        /// <summary>
        /// No password is read, so any login to an existing database file succeeds, unlike SQL
        /// Server. A master database with no file opens a private in-memory SQLite database for
        /// this session.
        /// </summary>
        bool Login(byte[] m, TdsWriter w)
        {
            int size = BitConverter.ToInt32(m, 8);
            if (size >= 512 && size <= 32767) packetSize = size;
            string Field(int at) => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
            string user = Field(40), database = Field(68);
            if (string.IsNullOrEmpty(database)) database = "master";
            string file = Database.FindFile(dataFolder, database);
            if (file == null && !database.Equals("master", StringComparison.OrdinalIgnoreCase))
            {
                w.Error(4060, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.");
                w.Error(18456, 14, $"Login failed for user '{user}'.");
                w.Done(TdsWriter.TokDone, TdsWriter.DoneError, 0, 0);
                return false;
            }
            db = new Database(dataFolder, file);
            w.LoginResponse(database, packetSize);
            return true;
        }

        static int SkipHeaders(byte[] m) => m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;

        void Batch(byte[] m, TdsWriter w)
        {
            int h = SkipHeaders(m);
            Execute(Encoding.Unicode.GetString(m, h, m.Length - h), null, w, false);
        }

        void Rpc(byte[] m, TdsWriter w)
        {
            // SqlClient calls sp_executesql by its procedure ID: 0xFFFF, the ID, then the option flags.
            var r = new Reader(m) { Pos = SkipHeaders(m) + 6 };
            var args = new List<KeyValuePair<string, object>>();
            try
            {
                while (r.Pos < m.Length && m[r.Pos] != 0x80 && m[r.Pos] != 0xFF)
                {
                    string name = r.Ucs(r.U8());
                    r.U8(); // status flags (output parameters are not supported)
                    args.Add(new KeyValuePair<string, object>(name.ToLowerInvariant(), r.Value()));
                }
            }
            catch (TdsException e)
            {
                w.Error(e.Number, 16, e.Message);
                w.Done(TdsWriter.TokDoneProc, TdsWriter.DoneError, 0, 0);
                return;
            }
            var prms = new Dictionary<string, object>();
            // The procedure ID is never read, so every RPC runs as sp_executesql: the first
            // argument is the statement, the second (the declarations) is skipped here, and the
            // rest are bound by lower-cased name. SQL Server would run whichever procedure the RPC
            // names.
            for (int i = 2; i < args.Count; i++) prms[args[i].Key] = args[i].Value;
            Execute(args.Count > 0 ? args[0].Value as string ?? "" : "", prms, w, true);
        }

        void Execute(string sql, Dictionary<string, object> prms, TdsWriter w, bool rpc)
        {
            byte done = rpc ? TdsWriter.TokDoneInProc : TdsWriter.TokDone;
            var results = new List<Result>();
            try
            {
                foreach (var r in db.ExecuteBatch(sql, prms)) results.Add(r);
            }
            catch (Exception e)
            {
                foreach (var r in results) w.Result(r, done, true);
                var te = e as TdsException;
                w.Error(te?.Number ?? 50000, te?.Class ?? 16, e.Message);
                w.Done(rpc ? TdsWriter.TokDoneProc : TdsWriter.TokDone, TdsWriter.DoneError, 0, 0);
                return;
            }
            if (results.Count == 0) results.Add(new Result());
            for (int i = 0; i < results.Count; i++) w.Result(results[i], done, rpc || i < results.Count - 1);
            if (rpc) { w.U8(0x79); w.I32(0); w.Done(TdsWriter.TokDoneProc, 0, 0, 0); }
        }

        /// <summary>SqlTransaction's requests: 5 begin, 7 commit, 8 rollback (unnamed).</summary>
        void TransactionRequest(byte[] m, TdsWriter w)
        {
            // The isolation level and transaction name that follow the request type are ignored
            // here, unlike SQL Server.
            int request = BitConverter.ToUInt16(m, SkipHeaders(m));
            try
            {
                if (request == 5)
                {
                    db.Begin();
                    transaction = Interlocked.Increment(ref lastTransaction);
                    w.EnvChange(8, BitConverter.GetBytes(transaction), new byte[0]);
                }
                else
                {
                    if (request == 7) db.Commit(); else db.Rollback();
                    w.EnvChange((byte)(request == 7 ? 9 : 10), new byte[0], BitConverter.GetBytes(transaction));
                }
                w.Done(TdsWriter.TokDone, 0, 0, 0);
            }
            catch (Exception e)
            {
                w.Error((e as TdsException)?.Number ?? 50000, 16, e.Message);
                w.Done(TdsWriter.TokDone, TdsWriter.DoneError, 0, 0);
            }
        }
    }

    /// <summary>Reads little-endian TDS values, including RPC parameter values with their TYPE_INFO.</summary>
    sealed class Reader
    {
        readonly byte[] b;
        public int Pos;
        public Reader(byte[] b) { this.b = b; }

        public byte U8() => b[Pos++];
        public int U16() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
        public int I32() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
        public long I64() { Pos += 8; return BitConverter.ToInt64(b, Pos - 8); }
        public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, Pos, r, 0, n); Pos += n; return r; }
        public string Ucs(int chars) { var s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }

        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

        /// <summary>One parameter value after its name and flags: TYPE_INFO then the data, as a SQLite-bindable value.
        /// SqlClient sends this project's long and int as intn, bool as bitn, double as floatn, DateTime as
        /// datetimen and string as nvarchar (PLP beyond 4000 characters).</summary>
        public object Value()
        {
            byte type = U8();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F:
                    {
                        U8(); int len = U8();
                        if (len == 0) return null;
                        switch (type)
                        {
                            case 0x26: return len == 4 ? I32() : I64();
                            case 0x68: return (long)U8();
                            case 0x6D: return BitConverter.Int64BitsToDouble(I64());
                            default: return DateTime8();
                        }
                    }
                case 0xE7:
                    {
                        int max = U16();
                        Pos += 5; // collation
                        byte[] data;
                        if (max == 0xFFFF) data = Plp();
                        else { int len = U16(); data = len == 0xFFFF ? null : Bytes(len); }
                        if (data == null) return null;
                        string s = Encoding.Unicode.GetString(data);
                        return Translator.NormalizeDate(s) ?? s;
                    }
                // Any other parameter type, decimal or varbinary for instance, is refused with
                // 8016 in this stub, though SQL Server accepts them.
                default: throw new TdsException(8016, $"Unsupported parameter data type 0x{type:X2}.");
            }
        }

        string DateTime8()
        {
            int days = I32(); long t = (uint)I32();
            return Translator.FormatDate(Epoch1900.AddDays(days).AddMilliseconds(Math.Round(t * 10 / 3.0)));
        }

        byte[] Plp()
        {
            long total = I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) != 0;) ms.Write(Bytes(n), 0, n);
            return ms.ToArray();
        }
    }
}
