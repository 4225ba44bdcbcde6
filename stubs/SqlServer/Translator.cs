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

    enum StmtKind { Query, Insert, Update, Delete, Other, Ignore, CreateDatabase }

    sealed class Stmt
    {
        public StmtKind Kind; public string Sql; public string Name;
        public List<string> After = new List<string>();
    }

    static class Translator
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly Regex DateRx = new Regex(@"^(\d{4})-(\d{2})-(\d{2})(?:[ T](\d{2}):(\d{2})(?::(\d{2})(?:\.(\d{1,7}))?)?)?$");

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
                if (c == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                    // Any literal that looks like a date is rewritten to the rounded canonical
                    // form, even where it ends up in a text column, whereas SQL Server keeps a
                    // string literal as written until it is converted to a date type.
                    string v = NormalizeDate(sb.ToString()) ?? sb.ToString();
                    r.Add(new Tok(TK.Str, "'" + v.Replace("'", "''") + "'", v));
                    continue;
                }
                if (c == '[')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < n && s[i] != ']') sb.Append(s[i++]);
                    i++;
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
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    r.Add(new Tok(TK.Num, s.Substring(st, i - st)));
                    continue;
                }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=") { r.Add(new Tok(TK.Sym, two)); i += 2; continue; }
                r.Add(new Tok(TK.Sym, c.ToString())); i++;
            }
            return r;
        }

        // ---------------------------------------------------------------- splitting
        /// <summary>Splits a batch/script into its statements at each ';'.</summary>
        public static List<List<Tok>> Split(string sql)
        {
            var res = new List<List<Tok>> { new List<Tok>() };
            foreach (var t in Tokenize(sql))
            {
                // Statements are separated only by ';', so two statements with none between them
                // form a single statement here, whereas SQL Server does not require the semicolon.
                if (!t.Is(";")) res[res.Count - 1].Add(t);
                else if (res[res.Count - 1].Count > 0) res.Add(new List<Tok>());
            }
            if (res[res.Count - 1].Count == 0) res.RemoveAt(res.Count - 1);
            return res;
        }

        // ---------------------------------------------------------------- translation
        public static Stmt Translate(List<Tok> toks, string dataFolder)
        {
            var st = new Stmt();
            string first = toks[0].U, second = toks.Count > 1 ? toks[1].U : "";
            switch (first)
            {
                case "SELECT": st.Kind = StmtKind.Query; break;
                case "INSERT": st.Kind = StmtKind.Insert; break;
                case "UPDATE": st.Kind = StmtKind.Update; break;
                case "DELETE": st.Kind = StmtKind.Delete; break;
                case "CREATE" when second == "DATABASE":
                    st.Kind = StmtKind.CreateDatabase; st.Name = toks[2].T.Trim('"'); return st;
                // Every SET statement is accepted and dropped, so options such as NOCOUNT change
                // nothing here, unlike SQL Server.
                case "SET": st.Kind = StmtKind.Ignore; return st; // SET IDENTITY_INSERT: SQLite takes explicit IDs as they are
                default: st.Kind = StmtKind.Other; break;
            }
            var o = Rewrite(toks, dataFolder);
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

        static List<Tok> Rewrite(List<Tok> t, string dataFolder)
        {
            var o = new List<Tok>(); string limit = null;
            Tok At(int k) => k < t.Count ? t[k] : new Tok(TK.Sym, "");
            for (int i = 0; i < t.Count; i++)
            {
                Tok c = t[i], n = At(i + 1);
                if (c.K == TK.Word)
                {
                    switch (c.U)
                    {
                        case "SCOPE_IDENTITY": o.Add(new Tok(TK.Word, "last_insert_rowid")); continue;
                        case "GETDATE": // a column's DEFAULT GETDATE()
                            if (!n.Is("(") || !At(i + 2).Is(")")) break;
                            o.Add(new Tok(TK.Word, "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))"));
                            i += 2; continue;
                        case "TOP":
                            // TOP is translated only when a bare number follows it; TOP (n), which
                            // SQL Server also accepts, passes through untranslated.
                            if (n.K == TK.Num) { limit = n.T; i++; continue; }
                            break;
                        case "MAX":
                            if (o.Count > 0 && o[o.Count - 1].Is("(") && n.Is(")")) { o.Add(new Tok(TK.Num, "-1")); continue; }
                            break;
                        case "SYS":
                            if (n.Is(".") && At(i + 2).W("DATABASES")) { o.Add(new Tok(TK.Word, Databases(dataFolder))); i += 2; continue; }
                            break;
                    }
                }
                if (c.K == TK.Var) { o.Add(new Tok(TK.Var, c.T.ToLowerInvariant())); continue; }
                o.Add(c);
            }
            if (limit != null) o.Add(new Tok(TK.Word, "LIMIT " + limit));
            return o;
        }

        /// <summary>SQLite stand-in for sys.databases: one row per *.sqlite file of the data folder.</summary>
        static string Databases(string dataFolder)
        {
            // Only names taken from the data folder's files are listed, so master and the other
            // system databases, and every column but name, are absent, unlike SQL Server's
            // sys.databases.
            var names = Directory.GetFiles(dataFolder, "*.sqlite").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x).ToList();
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
