// Stand-in for Microsoft SQL Server, used only by this project's tests and local runs (not the real product).
// One SQLite connection per client session: runs translated statements and buffers their results.
using System;
using System.Collections.Generic;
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
                // In this stub CREATE DATABASE only makes an empty SQLite file, whereas SQL Server
                // builds a new database from its model database.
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

        /// <summary>
        /// BEGIN IMMEDIATE takes the whole file's write lock at once. A second session beginning a
        /// transaction on the same database therefore waits out the busy timeout and then fails,
        /// whereas SQL Server locks only what statements touch.
        /// </summary>
        public void Begin() => Run("BEGIN IMMEDIATE", null);
        public void Commit() => Run("COMMIT", null);
        public void Rollback() => Run("ROLLBACK", null);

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

        /// <summary>
        /// Every engine error comes out as number 50000 with SQLite's text here, unlike SQL Server,
        /// which numbers each error, such as 2627 for a duplicate key.
        /// </summary>
        static TdsException Map(SqliteException e) =>
            new TdsException(50000, e.Message.Replace("\r", "").Replace("\n", " ").Replace("SQLite error ", "").Trim());

        static readonly Regex PlainNameRx = new Regex(@"^[\p{L}_#@][\p{L}\p{N}_#@$ ]*$");

        /// <summary>Result column type: from the declared column type of the scripts (bigint, int, bit, float,
        /// datetime, nvarchar(n), nvarchar(max) as nvarchar(-1)), else from the buffered values.</summary>
        static Column Describe(string name, string decl, List<object[]> rows, int i)
        {
            var c = new Column { Name = name };
            string d = (decl ?? "").ToLowerInvariant();
            var values = rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull)).ToList();
            if (d == "") c.Name = PlainNameRx.IsMatch(name) ? name : "";
            if (d.Contains("bigint")) c.Type = ColType.Int8;
            else if (d.Contains("int")) c.Type = ColType.Int4;
            else if (d.StartsWith("bit")) c.Type = ColType.Bit;
            else if (d.Contains("float")) c.Type = ColType.Float;
            else if (d.Contains("date")) c.Type = ColType.DateTime;
            else if (d.Contains("(-1)")) c.Type = ColType.NVarCharMax;
            else if (d.Contains("char") || values.Count == 0) c.Type = ColType.NVarChar;
            else if (values.All(v => v is long))
                c.Type = values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? ColType.Int4 : ColType.Int8;
            else if (values.All(v => v is long || v is double)) c.Type = ColType.Float;
            else c.Type = ColType.NVarChar;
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
                catch (Exception e) { db.Rollback(); throw new InvalidDataException("Script error in " + database + ": " + e.Message, e); }
            }
        }
    }
}
