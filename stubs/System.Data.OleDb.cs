// Stand-in for the Jet OLE DB provider's System.Data.OleDb (Microsoft.Jet.OLEDB.4.0 and the .mdb
// file), on SQLite through Mono.Data.Sqlite. Mono's own OleDb throws NotImplementedException; these
// source types win over it. The connection opens the file named by Data Source, and makes it from
// GBMMS_DB/GBMMS_Data.sql beside the program when it is missing. A command's Access SQL is
// translated to SQLite when it runs (JetSql), and the Access functions it calls are SQLite functions
// here. Parameters bind by position, as Jet does. Dates are TEXT 'yyyy-MM-dd HH:mm:ss'.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 参数类型
    /// </summary>
    public enum OleDbType { Integer = 3, Single = 4, Double = 5, Date = 7, Boolean = 11, VarChar = 200 }

    /// <summary>
    /// 命令参数(按位置绑定,名称只是标签)
    /// </summary>
    public class OleDbParameter
    {
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public OleDbParameter(string name, OleDbType dbType) { ParameterName = name; OleDbType = dbType; }
        public OleDbParameter(string name, OleDbType dbType, int size) : this(name, dbType) { }
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// 数据库连接
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        static OleDbConnection()
        {
            foreach (Type t in new[] { typeof(JetCDate), typeof(JetCStr), typeof(JetFormat), typeof(JetYear), typeof(JetMonth), typeof(JetDay) })
                SqliteFunction.RegisterFunction(t);
        }

        private readonly string path;
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            path = ((string)builder["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
        }

        public void Open()
        {
            bool missing = !File.Exists(path);
            if (missing)
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            Sqlite = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ConnectionString);
            Sqlite.Open();
            if (missing)
            {
                using (SqliteCommand cmd = Sqlite.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GBMMS_DB", "GBMMS_Data.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Close()
        {
            if (Sqlite != null)
                Sqlite.Dispose();
            Sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// 数据库命令
    /// </summary>
    public class OleDbCommand
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
            Parameters = new List<OleDbParameter>();
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
        public List<OleDbParameter> Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// SQLite 命令:翻译后的 SQL 把第 i 个参数标记写成 @pi
        /// </summary>
        internal SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = Connection.Sqlite.CreateCommand();
            cmd.CommandText = JetSql.Translate(CommandText);
            for (int i = 0; i < Parameters.Count; i++)
            {
                object v = Parameters[i].Value;
                if (Parameters[i].OleDbType == OleDbType.Date && v is string)
                    v = JetSql.ToDate(v, true);
                if (v is DateTime)
                    v = ((DateTime)v).ToString(JetSql.DateFormat, CultureInfo.InvariantCulture);
                else if (v is bool)
                    v = (bool)v ? 1 : 0;
                cmd.Parameters.Add(new SqliteParameter("@p" + i, v ?? DBNull.Value));
            }
            return cmd;
        }
    }

    /// <summary>
    /// 数据适配器
    /// </summary>
    public class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand cmd = command.ToSqlite())
                return new SqliteDataAdapter(cmd).Fill(dataTable);
        }
    }

    /// <summary>
    /// Access SQL 到 SQLite 的翻译
    /// </summary>
    internal static class JetSql
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        private static readonly string[] StoredDate = { DateFormat, "yyyy-MM-dd" };

        /// <summary>
        /// Rewrites the Jet forms the program uses; the rest of the text is kept. Tokens added here
        /// hold a space, so they never count as a bracket when later rules match brackets.
        /// </summary>
        internal static string Translate(string sql)
        {
            List<string> t = Tokens(sql);
            int marker = 0;
            for (int i = 0; i < t.Count; i++)
            {
                string w = t[i], low = w.ToLowerInvariant();
                int next = Next(t, i), prev = Prev(t, i);
                // ? and @Name markers alike take the parameters in order
                if (w == "?" || w.StartsWith("@"))
                    t[i] = "@p" + marker++;
                else if (w.StartsWith("[") && w.Contains("."))
                    t[i] = "[" + w.Substring(1, w.Length - 2).Replace(".", "].[") + "]";
                // 'text'+x joins texts
                else if (w == "+" && (IsText(t, prev) || IsText(t, next)))
                    t[i] = "||";
                // Jet's / always gives a real number
                else if (w == "/")
                    t[i] = "*1.0/";
                else if (w == "(" && (Is(t, prev, "from") || Is(t, prev, ",")) && Is(t, next, "select"))
                    AliasDerivedTable(t, i);
                else if (low == "top" && Is(t, prev, "select"))
                    Top(t, i, next);
                // UNION ALL (SELECT ...): SQLite takes the select without brackets
                else if (low == "union")
                {
                    int open = Is(t, next, "all") ? Next(t, next) : next;
                    if (Is(t, open, "(") && Is(t, Next(t, open), "select"))
                    {
                        t[Close(t, open)] = "";
                        t[open] = "";
                    }
                }
                else if (Is(t, next, "("))
                    Function(t, i, low, Close(t, next));
            }
            return string.Concat(t);
        }

        private static void Function(List<string> t, int i, string name, int close)
        {
            switch (name)
            {
                case "mid": t[i] = "substr"; break;
                case "len": t[i] = "length"; break;
                case "cdate":
                case "format": t[i] = "jet_" + name; break;
                // The CASTs give the results Jet's comparison rules: cstr(x)=1 and Year(x)='2024' hold.
                case "cstr": t[i] = "CAST( jet_cstr"; t.Insert(close + 1, " AS TEXT)"); break;
                case "year":
                case "month":
                case "day": t[i] = "CAST( jet_" + name; t.Insert(close + 1, " AS INTEGER)"); break;
                case "isnull": t[i] = "( "; t.Insert(close + 1, " IS NULL)"); break;
            }
        }

        /// <summary>
        /// SELECT TOP n ... becomes SELECT ... LIMIT n, the LIMIT at the end of that select.
        /// </summary>
        private static void Top(List<string> t, int i, int countIndex)
        {
            string n = t[countIndex];
            t[i] = t[countIndex] = "";
            int depth = 0, k = i;
            while (++k < t.Count && !(t[k] == ")" && depth == 0))
                depth += t[k] == "(" ? 1 : t[k] == ")" ? -1 : 0;
            t.Insert(k, " LIMIT " + n);
        }

        /// <summary>
        /// Jet lets the outer query name the columns of an unnamed "(select X.* ...)" as X.column;
        /// SQLite needs the derived table to be called X for that.
        /// </summary>
        private static void AliasDerivedTable(List<string> t, int open)
        {
            int close = Close(t, open), after = Next(t, close);
            if (after < t.Count && t[after] != ")" && Array.IndexOf(new[] { "where", "group", "order", "union", "having", "inner", "left", "right", "join" }, t[after].ToLowerInvariant()) < 0)
                return;
            int depth = 0;
            for (int k = open + 1; k < close; k++)
            {
                depth += t[k] == "(" ? 1 : t[k] == ")" ? -1 : 0;
                if (depth == 0 && t[k] == "*" && Is(t, Prev(t, k), "."))
                {
                    t.Insert(close + 1, " AS " + t[Prev(t, Prev(t, k))]);
                    return;
                }
            }
        }

        private static List<string> Tokens(string s)
        {
            List<string> t = new List<string>();
            for (int i = 0, j; i < s.Length; i = j)
            {
                char c = s[i];
                j = i + 1;
                if (char.IsWhiteSpace(c))
                    while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                else if (c == '\'')
                {
                    // '' inside a text is a quote
                    while ((j = s.IndexOf('\'', j) + 1) > 0 && j < s.Length && s[j] == '\'') j++;
                }
                else if (c == '[')
                    j = s.IndexOf(']', i) + 1;
                else if (IsWord(c) || c == '@')
                    while (j < s.Length && (IsWord(s[j]) || (char.IsDigit(c) && s[j] == '.'))) j++;
                if (j == 0)
                    j = s.Length;
                t.Add(s.Substring(i, j - i));
            }
            return t;
        }

        private static bool IsWord(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        private static bool Is(List<string> t, int k, string s)
        {
            return k >= 0 && k < t.Count && string.Equals(t[k], s, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsText(List<string> t, int k)
        {
            return k >= 0 && k < t.Count && t[k].StartsWith("'");
        }

        private static int Next(List<string> t, int k)
        {
            while (++k < t.Count && t[k].Trim() == "") { }
            return k;
        }

        private static int Prev(List<string> t, int k)
        {
            while (--k >= 0 && t[k].Trim() == "") { }
            return k;
        }

        private static int Close(List<string> t, int open)
        {
            int depth = 0, k = open;
            for (; k < t.Count; k++)
            {
                depth += t[k] == "(" ? 1 : t[k] == ")" ? -1 : 0;
                if (depth == 0) break;
            }
            return k;
        }

        /// <summary>
        /// A date from a value: a stored date text, or (anyText) any date text of the current culture.
        /// </summary>
        internal static DateTime? ToDate(object v, bool anyText)
        {
            DateTime d;
            string s = v as string;
            if (v is DateTime)
                return (DateTime)v;
            if (s != null && (DateTime.TryParseExact(s, StoredDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                || (anyText && DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))))
                return d;
            return null;
        }

        /// <summary>
        /// Access Format codes (y, m, d, h, n, s in any case) as .NET codes; other characters stay.
        /// </summary>
        internal static string Format(DateTime d, string format)
        {
            string net = "";
            foreach (char c in format)
            {
                int k = "ymdhns".IndexOf(char.ToLowerInvariant(c));
                net += k < 0 ? "\\" + c : "yMdHms"[k].ToString();
            }
            return d.ToString(net, CultureInfo.CurrentCulture);
        }
    }

    [SqliteFunction(Name = "jet_cdate", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetCDate : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime? d = JetSql.ToDate(args[0], true);
            return d == null ? null : d.Value.ToString(JetSql.DateFormat, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// CStr: a date as the current culture's short date text (general date text when it has a time).
    /// </summary>
    [SqliteFunction(Name = "jet_cstr", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetCStr : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime? d = JetSql.ToDate(args[0], false);
            if (d == null)
                return args[0] is DBNull ? null : Convert.ToString(args[0], CultureInfo.InvariantCulture);
            return d.Value.TimeOfDay == TimeSpan.Zero ? d.Value.ToString("d") : d.Value.ToString();
        }
    }

    [SqliteFunction(Name = "jet_format", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class JetFormat : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime? d = JetSql.ToDate(args[0], true);
            if (d == null)
                return args[0] is DBNull ? null : Convert.ToString(args[0], CultureInfo.InvariantCulture);
            return JetSql.Format(d.Value, Convert.ToString(args[1]));
        }
    }

    [SqliteFunction(Name = "jet_year", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetYear : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime? d = JetSql.ToDate(args[0], true);
            return d == null ? null : (object)d.Value.Year;
        }
    }

    [SqliteFunction(Name = "jet_month", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetMonth : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime? d = JetSql.ToDate(args[0], true);
            return d == null ? null : (object)d.Value.Month;
        }
    }

    [SqliteFunction(Name = "jet_day", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetDay : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime? d = JetSql.ToDate(args[0], true);
            return d == null ? null : (object)d.Value.Day;
        }
    }
}
