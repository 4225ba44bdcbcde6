// Stand-in for Microsoft SQL Server, used only by this project's tests and local runs (not the real product).
// Translates the small T-SQL dialect the project uses into SQLite statements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    enum TK { Word, Ident, Str, Num, Var, Sym }

    sealed class Tok
    {
        public TK K; public string T; public string U;
        public Tok(TK k, string t, string u = null) { K = k; T = t; U = u ?? t.ToUpperInvariant(); }
        public bool Is(string s) => K == TK.Sym && T == s;
        public bool W(string s) => (K == TK.Word || K == TK.Ident) && U == s;
    }

    enum StmtKind { Query, Insert, Update, Delete, Ddl, Begin, Commit, Rollback, Save, Ignore, Other, CreateDatabase }

    sealed class Stmt
    {
        public StmtKind Kind; public string Sql; public string Name;
        public List<string> After = new List<string>();
    }

    static class Translator
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        const string NowExpr = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        static readonly Regex DateRx = new Regex(@"^(\d{4})-(\d{2})-(\d{2})(?:[ T](\d{2}):(\d{2})(?::(\d{2})(?:\.(\d{1,7}))?)?)?$");
        static readonly HashSet<string> Starters = new HashSet<string> {
            "CREATE", "DROP", "ALTER", "INSERT", "UPDATE", "DELETE", "TRUNCATE", "SET", "USE", "PRINT",
            "COMMIT", "ROLLBACK", "BEGIN", "SAVE", "DECLARE", "EXEC", "EXECUTE" };

        /// <summary>Returns the canonical 'yyyy-MM-dd HH:mm:ss.fff' form of a date-looking string, or null.</summary>
        public static string NormalizeDate(string s)
        {
            if (!DateRx.IsMatch(s) || !DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d)) return null;
            return FormatDate(d);
        }

        /// <summary>The date rounded as SQL Server's datetime rounds it (to 1/300 s), in the canonical form.</summary>
        public static string FormatDate(DateTime d)
        {
            long t = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
            return d.Date.AddMilliseconds(Math.Round(t * 10 / 3.0)).ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        // ---------------------------------------------------------------- tokenizer
        public static List<Tok> Tokenize(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                    string v = NormalizeDate(sb.ToString()) ?? sb.ToString();
                    r.Add(new Tok(TK.Str, "'" + v.Replace("'", "''") + "'", v));
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                    while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                    r.Add(new Tok(TK.Ident, "\"" + sb.ToString().Replace("\"", "\"\"") + "\"", sb.ToString().ToUpperInvariant()));
                    continue;
                }
                int st = i;
                if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < n && (s[i] == '@' || char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    r.Add(new Tok(c == '@' ? TK.Var : TK.Word, s.Substring(st, i - st)));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.' ||
                        ((s[i] == '+' || s[i] == '-') && (s[i - 1] == 'e' || s[i - 1] == 'E')))) i++;
                    r.Add(new Tok(TK.Num, s.Substring(st, i - st)));
                    continue;
                }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||") { r.Add(new Tok(TK.Sym, two)); i += 2; continue; }
                r.Add(new Tok(TK.Sym, c.ToString())); i++;
            }
            return r;
        }

        // ---------------------------------------------------------------- splitting
        /// <summary>Splits a batch/script into statements: GO lines, ';' and statement keywords at top level.</summary>
        public static List<List<Tok>> Split(string sql)
        {
            var res = new List<List<Tok>>();
            foreach (var chunk in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                var cur = new List<Tok>(); int depth = 0; bool values = false;
                void Flush() { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); values = false; }
                foreach (var t in Tokenize(chunk))
                {
                    if (depth == 0 && t.Is(";")) { Flush(); continue; }
                    if (depth == 0 && cur.Count > 0 && StartsNew(cur, t, values)) Flush();
                    if (t.Is("(")) depth++; else if (t.Is(")") && depth > 0) depth--;
                    if (depth == 0 && t.W("VALUES")) values = true;
                    cur.Add(t);
                }
                Flush();
            }
            return res;
        }

        static bool StartsNew(List<Tok> cur, Tok t, bool values)
        {
            if (t.K != TK.Word) return false;
            string prev = cur[cur.Count - 1].U, first = cur[0].U;
            bool ddl = first == "CREATE" || first == "ALTER";
            if (t.U == "SELECT")
                return !(prev == "UNION" || prev == "ALL" || prev == "EXCEPT" || prev == "INTERSECT" || prev == "AS" || prev == "(")
                    && !(first == "INSERT" && !values) && first != "WITH" && !ddl;
            if (!Starters.Contains(t.U)) return false;
            if (ddl && (prev == "ON" || prev == "OF" || prev == "INSTEAD" || t.U == "SET")) return false;
            return t.U != "SET" || first != "UPDATE";
        }

        // ---------------------------------------------------------------- translation
        public static Stmt Translate(List<Tok> toks, string dataFolder)
        {
            var st = new Stmt();
            string first = toks[0].U, second = toks.Count > 1 ? toks[1].U : "";
            switch (first)
            {
                case "SELECT": case "WITH": st.Kind = StmtKind.Query; break;
                case "INSERT": st.Kind = StmtKind.Insert; break;
                case "UPDATE": st.Kind = StmtKind.Update; break;
                case "DELETE": st.Kind = StmtKind.Delete; break;
                case "CREATE" when second == "DATABASE" && toks.Count > 2:
                    st.Kind = StmtKind.CreateDatabase; st.Name = toks[2].K == TK.Ident ? toks[2].T.Trim('"') : toks[2].T; return st;
                case "CREATE": case "DROP": case "ALTER": st.Kind = StmtKind.Ddl; break;
                case "SET": case "USE": case "PRINT": st.Kind = StmtKind.Ignore; return st;
                case "TRUNCATE": st.Kind = StmtKind.Delete; st.Sql = "DELETE FROM " + Join(Rewrite(toks.Skip(2).ToList(), dataFolder)); return st;
                case "BEGIN": case "COMMIT": case "ROLLBACK": case "SAVE":
                    bool tran = second == "TRAN" || second == "TRANSACTION" || second == "WORK";
                    if (first == "BEGIN" && !tran && toks.Count > 1) break;
                    st.Kind = first == "BEGIN" ? StmtKind.Begin : first == "COMMIT" ? StmtKind.Commit : first == "SAVE" ? StmtKind.Save : StmtKind.Rollback;
                    int ni = tran ? 2 : 1;
                    if (ni < toks.Count && toks[ni].K != TK.Sym) st.Name = toks[ni].T.Trim('"');
                    return st;
                default: st.Kind = StmtKind.Other; break;
            }
            var o = Rewrite(RewriteConvert(toks), dataFolder);
            if (o.Count > 2 && o[0].U == "CREATE" && o[1].U == "TABLE") o = CreateTable(o, st.After);
            st.Sql = Join(o);
            return st;
        }

        static string Join(List<Tok> t)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < t.Count; i++)
            {
                if (i > 0 && !(t[i - 1].Is("(") || t[i - 1].Is(".") || t[i].Is(")") || t[i].Is(",") || t[i].Is(".") || t[i].Is("(")))
                    sb.Append(' ');
                sb.Append(t[i].T);
            }
            return sb.ToString();
        }

        static int Close(List<Tok> t, int open)
        {
            for (int d = 0, i = open; i < t.Count; i++)
            {
                if (t[i].Is("(")) d++;
                else if (t[i].Is(")") && --d == 0) return i;
            }
            throw new FormatException("Incorrect syntax: missing ')'.");
        }

        static bool IsDateType(List<Tok> type) => type.Count > 0 &&
            (type[0].U == "DATETIME" || type[0].U == "DATE" || type[0].U == "SMALLDATETIME" || type[0].U == "DATETIME2");

        /// <summary>CONVERT(type, x[, style]) and CAST(x AS type): date types become the bare value, others a CAST.</summary>
        static List<Tok> RewriteConvert(List<Tok> t)
        {
            t = new List<Tok>(t);
            for (int i = 0; i < t.Count - 1; i++)
            {
                if (!((t[i].W("CONVERT") || t[i].W("CAST")) && t[i + 1].Is("("))) continue;
                int j = Close(t, i + 1);
                var args = new List<List<Tok>> { new List<Tok>() };
                for (int k = i + 2, d = 0; k < j; k++)
                {
                    if (t[k].Is("(")) d++; else if (t[k].Is(")")) d--;
                    if (d == 0 && (t[i].W("CONVERT") ? t[k].Is(",") : t[k].W("AS"))) args.Add(new List<Tok>());
                    else args[args.Count - 1].Add(t[k]);
                }
                if (args.Count < 2) continue;
                List<Tok> type = t[i].W("CONVERT") ? args[0] : args[1], expr = t[i].W("CONVERT") ? args[1] : args[0];
                var rep = new List<Tok>();
                if (IsDateType(type))
                {
                    rep.Add(new Tok(TK.Sym, "("));
                    if (type[0].U == "DATE") rep.Add(new Tok(TK.Word, "substr")); // date: keep only the day part
                    rep.Add(new Tok(TK.Sym, "(")); rep.AddRange(expr);
                    rep.AddRange(Tokenize(type[0].U == "DATE" ? ",1,10) || ' 00:00:00.000')" : "))"));
                }
                else if (t[i].W("CONVERT"))
                {
                    rep.Add(new Tok(TK.Word, "CAST")); rep.Add(new Tok(TK.Sym, "(")); rep.AddRange(expr);
                    rep.Add(new Tok(TK.Word, "AS")); rep.AddRange(type); rep.Add(new Tok(TK.Sym, ")"));
                }
                else continue;
                t.RemoveRange(i, j - i + 1); t.InsertRange(i, rep); i--;
            }
            return t;
        }

        static List<Tok> Rewrite(List<Tok> t, string dataFolder)
        {
            var o = new List<Tok>(); var limits = new Dictionary<int, string>(); int depth = 0;
            Tok At(int k) => k < t.Count ? t[k] : new Tok(TK.Sym, "");
            for (int i = 0; i < t.Count; i++)
            {
                Tok c = t[i], n = At(i + 1);
                if (c.W("DBO") && n.Is(".")) { i++; continue; }
                if (c.K == TK.Word)
                {
                    switch (c.U)
                    {
                        case "ISNULL": o.Add(new Tok(TK.Word, "IFNULL")); continue;
                        case "LEN": o.Add(new Tok(TK.Word, "LENGTH")); continue;
                        case "SCOPE_IDENTITY": o.Add(new Tok(TK.Word, "last_insert_rowid")); continue;
                        case "GETDATE": case "SYSDATETIME": case "GETUTCDATE":
                            if (!n.Is("(") || !At(i + 2).Is(")")) break;
                            string now = c.U == "GETUTCDATE" ? NowExpr.Replace(",'localtime'", "") : NowExpr;
                            o.Add(new Tok(TK.Word, o.Count > 0 && o[o.Count - 1].U == "DEFAULT" ? "(" + now + ")" : now));
                            i += 2; continue;
                        case "TOP":
                            if (n.K == TK.Num) { limits[depth] = n.T; i++; continue; }
                            if (n.Is("(") && At(i + 3).Is(")")) { limits[depth] = At(i + 2).T; i += 3; continue; }
                            break;
                        case "WITH": case "INCLUDE":
                            if (n.Is("(")) { i = Close(t, i + 1); continue; }
                            break;
                        case "CLUSTERED": case "NONCLUSTERED": continue;
                        case "ON": case "TEXTIMAGE_ON":
                            if (n.W("PRIMARY") || c.U == "TEXTIMAGE_ON") { i++; continue; }
                            break;
                        case "MAX":
                            if (o.Count > 0 && o[o.Count - 1].Is("(") && n.Is(")")) { o.Add(new Tok(TK.Num, "-1")); continue; }
                            break;
                        case "SYS":
                            if (n.Is(".") && At(i + 2).W("DATABASES")) { o.Add(new Tok(TK.Word, Databases(dataFolder))); i += 2; continue; }
                            break;
                    }
                }
                if (c.K == TK.Var)
                {
                    if (c.U == "@@IDENTITY") { o.Add(new Tok(TK.Word, "last_insert_rowid()")); continue; }
                    if (c.U == "@@ROWCOUNT") { o.Add(new Tok(TK.Word, "changes()")); continue; }
                    o.Add(new Tok(TK.Var, c.T.ToLowerInvariant())); continue;
                }
                if (c.Is("(")) depth++;
                if (c.Is(")"))
                {
                    if (limits.TryGetValue(depth, out var lim)) { o.Add(new Tok(TK.Word, "LIMIT " + lim)); limits.Remove(depth); }
                    depth--;
                }
                o.Add(c);
            }
            if (limits.TryGetValue(0, out var l0)) o.Add(new Tok(TK.Word, "LIMIT " + l0));
            return o;
        }

        /// <summary>SQLite stand-in for sys.databases: one row per *.sqlite file of the data folder.</summary>
        static string Databases(string dataFolder)
        {
            var names = Directory.Exists(dataFolder ?? "")
                ? Directory.GetFiles(dataFolder, "*.sqlite").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x).ToList()
                : new List<string>();
            if (names.Count == 0) return "(SELECT NULL AS name WHERE 0)";
            return "(" + string.Join(" UNION ALL ", names.Select(x => "SELECT '" + x.Replace("'", "''") + "' AS name")) + ")";
        }

        /// <summary>
        /// IDENTITY columns keep their declared type (so result sets report int/bigint) and are numbered
        /// by a trigger that copies the rowid into them; an explicit value moves the rowid along with it.
        /// </summary>
        static List<Tok> CreateTable(List<Tok> o, List<string> after)
        {
            int p = o.FindIndex(x => x.Is("("));
            if (p < 0) return o;
            string table = o[p - 1].K == TK.Ident ? o[p - 1].T.Substring(1, o[p - 1].T.Length - 2) : o[p - 1].T;
            var keep = Enumerable.Repeat(true, o.Count).ToArray();
            int end = Close(o, p), start = p + 1;
            for (int i = p + 1, d = 1; i <= end; i++)
            {
                if (o[i].Is("(")) d++; else if (o[i].Is(")")) d--;
                if (!((d == 1 && o[i].Is(",")) || i == end)) continue;
                int idn = -1;
                for (int k = start; k < i; k++) if (o[k].W("IDENTITY") && o[k].K == TK.Word) idn = k;
                if (idn >= 0)
                {
                    keep[idn] = false;
                    if (idn + 1 < i && o[idn + 1].Is("(")) for (int k = idn + 1; k <= Close(o, idn + 1); k++) keep[k] = false;
                    for (int k = start; k < i - 1; k++) if (o[k].W("NOT") && o[k + 1].W("NULL")) keep[k] = keep[k + 1] = false;
                    string col = o[start].K == TK.Ident ? o[start].T : "\"" + o[start].T + "\"";
                    string q = "\"" + table.Replace("\"", "\"\"") + "\"";
                    after.Add($"CREATE TRIGGER \"{table.Replace("\"", "\"\"")}__identity\" AFTER INSERT ON {q} FOR EACH ROW BEGIN " +
                              $"UPDATE {q} SET {col} = IFNULL(NEW.{col}, NEW.rowid), rowid = IFNULL(NEW.{col}, NEW.rowid) WHERE rowid = NEW.rowid; END");
                }
                start = i + 1;
            }
            return o.Where((x, i) => keep[i]).ToList();
        }
    }
}
