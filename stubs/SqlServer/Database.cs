// Stand-in for Microsoft SQL Server, used only by this project's tests and local runs (not the real product).
// One SQLite connection per client session: runs translated statements and buffers their results.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    sealed class Database : IDisposable
    {
        readonly SqliteConnection cn;
        readonly string dataFolder;
        public int TranCount { get; private set; }

        public Database(string dataFolder, string file)
        {
            this.dataFolder = dataFolder;
            cn = new SqliteConnection("Data Source=" + (file ?? ":memory:") + ";Version=3;");
            cn.Open();
            Run("PRAGMA busy_timeout = 10000", null);
        }

        public void Dispose() => cn.Dispose();

        /// <summary>The file of a database by name (case-insensitive), or null when there is none.</summary>
        public static string FindFile(string dataFolder, string database)
        {
            if (!Directory.Exists(dataFolder)) return null;
            return Directory.GetFiles(dataFolder, "*.sqlite")
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), database, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Runs a T-SQL batch, yielding one result per statement; stops at the first error (thrown).</summary>
        public IEnumerable<Result> ExecuteBatch(string sql, Dictionary<string, object> prms)
        {
            foreach (var toks in Translator.Split(sql))
                yield return Execute(Translator.Translate(toks, dataFolder), prms);
        }

        Result Execute(Stmt s, Dictionary<string, object> prms)
        {
            switch (s.Kind)
            {
                case StmtKind.Ignore: return new Result();
                case StmtKind.Begin: Begin(); return new Result();
                case StmtKind.Commit:
                    if (TranCount == 0) throw new TdsException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    Commit(); return new Result();
                case StmtKind.Rollback:
                    if (TranCount == 0) throw new TdsException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    Rollback(s.Name); return new Result();
                case StmtKind.Save: Save(s.Name); return new Result();
                case StmtKind.CreateDatabase: // an empty SQLite file in the data folder
                    if (FindFile(dataFolder, s.Name) != null) throw new TdsException(1801, $"Database '{s.Name}' already exists.");
                    File.Create(Path.Combine(dataFolder, s.Name + ".sqlite")).Dispose(); return new Result();
            }
            var r = Run(s.Sql, prms);
            foreach (var extra in s.After) Run(extra, null);
            switch (s.Kind)
            {
                case StmtKind.Insert: r.CurCmd = 0xC3; break;
                case StmtKind.Delete: r.CurCmd = 0xC4; break;
                case StmtKind.Update: r.CurCmd = 0xC5; break;
                default: if (r.Columns == null) r.Count = -1; break;
            }
            return r;
        }

        public void Begin() { if (TranCount == 0) Run("BEGIN IMMEDIATE", null); TranCount++; }

        public void Commit()
        {
            if (TranCount > 1) { TranCount--; return; }
            TranCount = 0;
            try { Run("COMMIT", null); }
            catch (TdsException e) when (e.Message.Contains("no transaction is active")) { }
        }

        public void Rollback(string savepoint)
        {
            if (!string.IsNullOrEmpty(savepoint) && TranCount > 0)
            {
                try { Run("ROLLBACK TO \"" + savepoint + "\"", null); return; }
                catch (TdsException e) when (e.Message.Contains("no such savepoint")) { }
            }
            TranCount = 0;
            try { Run("ROLLBACK", null); }
            catch (TdsException e) when (e.Message.Contains("no transaction is active")) { }
        }

        public void Save(string savepoint)
        {
            if (TranCount == 0) throw new TdsException(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
            Run("SAVEPOINT \"" + savepoint + "\"", null);
        }

        Result Run(string sql, Dictionary<string, object> prms)
        {
            try
            {
                using (var cmd = new SqliteCommand(sql, cn))
                {
                    cmd.CommandTimeout = 10;
                    if (prms != null)
                        foreach (var p in prms) cmd.Parameters.Add(new SqliteParameter(p.Key, p.Value ?? DBNull.Value));
                    using (var rd = cmd.ExecuteReader())
                    {
                        if (rd.FieldCount == 0) { rd.Close(); return new Result { Count = Math.Max(rd.RecordsAffected, 0) }; }
                        var r = new Result { Columns = new List<Column>(), CurCmd = 0xC1 };
                        while (rd.Read())
                        {
                            var row = new object[rd.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                            {
                                try { row[i] = rd.GetValue(i); }
                                catch (Exception) { try { row[i] = rd.GetString(i); } catch (Exception) { row[i] = null; } }
                            }
                            r.Rows.Add(row);
                        }
                        for (int i = 0; i < rd.FieldCount; i++) r.Columns.Add(Describe(rd.GetName(i), rd.GetDataTypeName(i), r.Rows, i));
                        r.Count = r.Rows.Count;
                        return r;
                    }
                }
            }
            catch (SqliteException e) { throw Map(e); }
        }

        static TdsException Map(SqliteException e)
        {
            string m = e.Message.Replace("\r", "").Replace("\n", " ").Replace("SQLite error ", "").Trim();
            int n = m.Contains("no such table") ? 208 : m.Contains("no such column") ? 207 : m.Contains("UNIQUE constraint") ? 2627
                : m.Contains("NOT NULL constraint") ? 515 : m.Contains("syntax error") ? 102 : m.Contains("locked") || m.Contains("busy") ? 1205 : 50000;
            return new TdsException(n, m);
        }

        static readonly Regex SizeRx = new Regex(@"\(\s*(-?\d+)\s*(?:,\s*(\d+)\s*)?\)");
        static readonly Regex DateValueRx = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}$");
        static readonly Regex PlainNameRx = new Regex(@"^[\p{L}_#@][\p{L}\p{N}_#@$ ]*$");

        /// <summary>Result column type: from the declared SQLite column type, else from the buffered values.</summary>
        static Column Describe(string name, string decl, List<object[]> rows, int i)
        {
            var c = new Column { Name = name };
            string d = (decl ?? "").ToLowerInvariant();
            var size = SizeRx.Match(d);
            var values = rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull)).ToList();
            if (d == "") c.Name = PlainNameRx.IsMatch(name) ? name : "";
            if (d.Contains("bigint")) c.Type = ColType.Int8;
            else if (d.Contains("smallint")) c.Type = ColType.Int2;
            else if (d.Contains("tinyint")) c.Type = ColType.Int1;
            else if (d.Contains("int")) c.Type = ColType.Int4;
            else if (d.StartsWith("bit")) c.Type = ColType.Bit;
            else if (d.Contains("float") || d.Contains("real") || d.Contains("double")) c.Type = ColType.Float;
            else if (d.Contains("money"))
            {
                c.Type = ColType.Decimal; c.Precision = (byte)(d.Contains("small") ? 10 : 19); c.Scale = 4;
            }
            else if (d.Contains("decimal") || d.Contains("numeric"))
            {
                c.Type = ColType.Decimal;
                if (size.Success) { c.Precision = byte.Parse(size.Groups[1].Value); c.Scale = size.Groups[2].Success ? byte.Parse(size.Groups[2].Value) : (byte)0; }
            }
            else if (d.Contains("date")) c.Type = ColType.DateTime;
            else if (d.Contains("char") || d.Contains("text") || d.Contains("xml") || d.Contains("uniqueidentifier")) c.Type = ColType.NVarChar;
            else if (values.Count == 0) c.Type = ColType.NVarChar;
            else if (values.All(v => v is long || v is int))
                c.Type = values.All(v => Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue) ? ColType.Int4 : ColType.Int8;
            else if (values.All(v => v is long || v is int || v is double)) c.Type = ColType.Float;
            else if (values.All(v => v is string s && DateValueRx.IsMatch(s))) c.Type = ColType.DateTime;
            else c.Type = ColType.NVarChar;
            if (c.Type == ColType.NVarChar && (d.Contains("text") || (size.Success && (size.Groups[1].Value == "-1" || int.Parse(size.Groups[1].Value) > 4000))
                || values.Any(v => v is string s && s.Length > 4000)))
                c.Type = ColType.NVarCharMax;
            return c;
        }

        /// <summary>Fills the database file with the objects of a T-SQL script, dropping whatever it held before.</summary>
        public static void Create(string dataFolder, string database, string script)
        {
            Directory.CreateDirectory(dataFolder);
            string file = Path.Combine(dataFolder, database + ".sqlite");
            using (var db = new Database(dataFolder, file))
            {
                db.Begin();
                try
                {
                    var old = db.Run("SELECT type, name FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%'", null);
                    foreach (var row in old.Rows) db.Run("DROP " + row[0] + " IF EXISTS \"" + ((string)row[1]).Replace("\"", "\"\"") + "\"", null);
                    foreach (var r in db.ExecuteBatch(script, null)) { }
                    db.Commit();
                }
                catch (Exception e) { db.Rollback(null); throw new InvalidDataException("Script error in " + database + ": " + e.Message, e); }
            }
        }
    }
}
