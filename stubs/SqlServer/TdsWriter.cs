// Stand-in for Microsoft SQL Server, used only by this project's tests and local runs (not the real product).
// Builds TDS response tokens in memory and sends them as packets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    enum ColType { Int4, Int8, Bit, Float, DateTime, NVarChar, NVarCharMax }

    sealed class Column
    {
        public string Name; public ColType Type;
    }

    sealed class Result
    {
        public List<Column> Columns;             // null: no result set
        public List<object[]> Rows = new List<object[]>();
        public long Count = -1;                   // -1: no row count
        public byte CurCmd;
    }

    sealed class TdsException : Exception
    {
        public int Number; public byte Class;
        public TdsException(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
    }

    sealed class TdsWriter
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
        public const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
        readonly MemoryStream ms = new MemoryStream();

        public void U8(int v) => ms.WriteByte((byte)v);
        public void U16(int v) { U8(v); U8(v >> 8); }
        public void I32(int v) { U16(v); U16(v >> 16); }
        public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        public void Raw(byte[] b) => ms.Write(b, 0, b.Length);
        public void Ucs(string s) => Raw(Encoding.Unicode.GetBytes(s));
        public void BVarChar(string s) { U8(s.Length); Ucs(s); }
        public void UsVarChar(string s) { U16(s.Length); Ucs(s); }

        int lenPos;
        void BeginLen(byte token) { U8(token); lenPos = (int)ms.Position; U16(0); }
        void EndLen()
        {
            int len = (int)ms.Position - lenPos - 2; var b = ms.GetBuffer();
            b[lenPos] = (byte)len; b[lenPos + 1] = (byte)(len >> 8);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            BeginLen(0xE3); U8(type); BVarChar(newValue); BVarChar(oldValue); EndLen();
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            BeginLen(0xE3); U8(type); U8(newValue.Length); Raw(newValue); U8(oldValue.Length); Raw(oldValue); EndLen();
        }

        public void LoginResponse(string database, int packetSize)
        {
            // The stub always writes the same login tokens after this one, whatever the client
            // asked for apart from database and packet size.
            EnvChange(1, database, "master");
            EnvChange(7, Collation, new byte[0]);
            EnvChange(2, "us_english", "");
            EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            BeginLen(0xAD); U8(1); Raw(new byte[] { 0x74, 0, 0, 4 }); BVarChar("Microsoft SQL Server"); Raw(new byte[] { 15, 0, 7, 0xD0 }); EndLen();
            Done(TokDone, 0, 0, 0);
        }

        public void Error(int number, byte cls, string message)
        {
            BeginLen(0xAA); I32(number); U8(1); U8(cls); UsVarChar(message); BVarChar("127.0.0.1"); BVarChar(""); I32(1); EndLen();
        }

        public void Done(byte token, int status, int curCmd, long count)
        {
            U8(token); U16(status); U16(curCmd); I64(count);
        }

        public void Result(Result r, byte doneToken, bool more)
        {
            if (r.Columns != null)
            {
                U8(0x81); U16(r.Columns.Count);
                // Every column is described with the same fixed flags and user type, whereas SQL
                // Server sets these per column from its definition, such as its nullability or
                // identity.
                foreach (var c in r.Columns) { I32(0); U16(0x0001); TypeInfo(c); BVarChar(c.Name ?? ""); }
                foreach (var row in r.Rows)
                {
                    U8(0xD1);
                    for (int i = 0; i < row.Length; i++) Value(r.Columns[i], row[i]);
                }
            }
            Done(doneToken, (more ? DoneMore : 0) | (r.Count >= 0 ? DoneCount : 0), r.CurCmd, Math.Max(r.Count, 0));
        }

        void TypeInfo(Column c)
        {
            switch (c.Type)
            {
                case ColType.Int4: U8(0x26); U8(4); break;
                case ColType.Int8: U8(0x26); U8(8); break;
                case ColType.Bit: U8(0x68); U8(1); break;
                case ColType.Float: U8(0x6D); U8(8); break;
                case ColType.DateTime: U8(0x6F); U8(8); break;
                // Every NVarChar column reports 8000 bytes as its maximum, whatever length it was
                // declared with, unlike SQL Server, which reports the declared length.
                case ColType.NVarChar: U8(0xE7); U16(8000); Raw(Collation); break;
                case ColType.NVarCharMax: U8(0xE7); U16(0xFFFF); Raw(Collation); break;
            }
        }

        /// <summary>The value as the CLR type written for the column.</summary>
        static object Normalize(Column c, object v)
        {
            if (v == null || v is DBNull) return null;
            var inv = CultureInfo.InvariantCulture;
            switch (c.Type)
            {
                case ColType.Int4: case ColType.Int8: return Convert.ToInt64(v, inv);
                case ColType.Bit: return Convert.ToBoolean(v, inv);
                case ColType.Float: return Convert.ToDouble(v, inv);
                case ColType.DateTime: return Convert.ToDateTime(v, inv);
                default: return Convert.ToString(v, inv);
            }
        }

        void Value(Column c, object raw)
        {
            object v = Normalize(c, raw);
            if (v == null)
            {
                if (c.Type == ColType.NVarChar) U16(0xFFFF);
                else if (c.Type == ColType.NVarCharMax) I64(-1);
                else U8(0);
                return;
            }
            switch (c.Type)
            {
                case ColType.Int4: U8(4); I32((int)(long)v); break;
                case ColType.Int8: U8(8); I64((long)v); break;
                case ColType.Bit: U8(1); U8((bool)v ? 1 : 0); break;
                case ColType.Float: U8(8); I64(BitConverter.DoubleToInt64Bits((double)v)); break;
                case ColType.DateTime:
                    {
                        var d = (DateTime)v;
                        int days = (d.Date - Epoch1900).Days;
                        long t = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (t >= 300L * 86400) { days++; t -= 300L * 86400; }
                        U8(8); I32(days); I32((int)t);
                        break;
                    }
                default:
                    {
                        var bytes = Encoding.Unicode.GetBytes((string)v);
                        if (c.Type == ColType.NVarChar) { U16(bytes.Length); Raw(bytes); }
                        else { I64(bytes.Length); if (bytes.Length > 0) { I32(bytes.Length); Raw(bytes); } I32(0); }
                        break;
                    }
            }
        }

        /// <summary>Sends everything written so far as one TDS message (type 4, tabular result).</summary>
        public void Send(Stream s, int packetSize, ref byte packetId)
        {
            var data = ms.ToArray(); int max = packetSize - 8, off = 0;
            var outBuf = new MemoryStream();
            do
            {
                int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
                outBuf.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, packetId++, 0 }, 0, 8);
                outBuf.Write(data, off, n); off += n;
            } while (off < data.Length);
            var all = outBuf.ToArray();
            s.Write(all, 0, all.Length);
            s.Flush();
            ms.SetLength(0);
        }
    }
}
