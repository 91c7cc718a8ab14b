// Stand-in for the maker's NASA.PROCNASA.DataAccess.SqlHelper. SQL Server cannot run here: each
// batch runs on SQLite (connection strings are SQLite's, "Data Source=<file>"), rewriting only the
// T-SQL forms that its callers send: TOP n, ISNULL, @@RowCount, #temp tables,
// IF (...) IS NOT NULL BEGIN ... END and INFORMATION_SCHEMA.TABLES.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace NASA.PROCNASA.DataAccess
{
    public static class SqlHelper
    {
        private static readonly Regex IfBlock = new Regex(@"^IF\s*\((.+)\)\s*IS\s+NOT\s+NULL\s+BEGIN\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex EndBlock = new Regex(@"\bEND$", RegexOptions.IgnoreCase);

        public static DataTable ExecuteDatatable(string Sql, string ConnectionString)
        {
            DataTable table;
            RunBatch(Sql, ConnectionString, out table);
            return table;
        }

        public static object ExecuteScalar(string Sql, string ConnectionString, params SqlParameter[] Parameters)
        {
            DataTable table;
            RunBatch(Sql, ConnectionString, out table, Parameters);
            if (table == null || table.Rows.Count == 0) return null;
            return ToSqlServerValue(table.Rows[0][0]);
        }

        public static int ExecuteNonQuery(string Sql, string ConnectionString)
        {
            DataTable table;
            return RunBatch(Sql, ConnectionString, out table);
        }

        /// <summary>
        /// Los enteros de SQL Server son int: los enteros de SQLite que caben en int se devuelven así.
        /// </summary>
        internal static object ToSqlServerValue(object Value)
        {
            if (Value is long && (long)Value >= int.MinValue && (long)Value <= int.MaxValue) return (int)(long)Value;
            return Value;
        }

        /// <summary>
        /// Ejecuta el lote sentencia por sentencia en una sola conexión; devuelve las filas afectadas
        /// y el resultado del último SELECT.
        /// </summary>
        private static int RunBatch(string Sql, string ConnectionString, out DataTable LastTable, params SqlParameter[] Parameters)
        {
            LastTable = null;
            int changes = 0;
            bool inBlock = false, skipBlock = false;

            using (var cn = new SqliteConnection(ConnectionString))
            {
                cn.Open();
                // Statements are split at every line break as well as at ';', unlike a SQL Server
                // batch, which is parsed whole, so a statement spread over several lines runs here
                // as separate pieces.
                foreach (string statement in SplitStatements(Sql))
                {
                    string sql = statement;
                    Match ifMatch = IfBlock.Match(sql);
                    // Only an IF ... IS NOT NULL BEGIN written on one line is recognized, and
                    // blocks do not nest as in T-SQL: the first statement ending in END closes the
                    // block, and the condition holds when the first value of its first row is not
                    // null.
                    if (ifMatch.Success)
                    {
                        DataTable condition = Execute(cn, ifMatch.Groups[1].Value, Parameters, ref changes);
                        inBlock = true;
                        skipBlock = condition == null || condition.Rows.Count == 0 || condition.Rows[0][0] == DBNull.Value;
                        sql = ifMatch.Groups[2].Value.Trim();
                    }

                    bool endsBlock = inBlock && EndBlock.IsMatch(sql);
                    if (endsBlock) sql = sql.Substring(0, sql.Length - 3).Trim();

                    if (sql.Length > 0 && !(inBlock && skipBlock))
                    {
                        DataTable result = Execute(cn, sql, Parameters, ref changes);
                        if (result != null) LastTable = result;
                    }

                    if (endsBlock) inBlock = skipBlock = false;
                }
            }
            return changes;
        }

        private static DataTable Execute(SqliteConnection Connection, string Sql, SqlParameter[] Parameters, ref int Changes)
        {
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = Rewrite(Sql);
                foreach (SqlParameter p in Parameters ?? new SqlParameter[0])
                    if (cmd.CommandText.IndexOf(p.ParameterName, StringComparison.OrdinalIgnoreCase) >= 0)
                        cmd.Parameters.AddWithValue(p.ParameterName, p.Value ?? DBNull.Value);
                if (!Regex.IsMatch(cmd.CommandText, @"^\s*SELECT\b", RegexOptions.IgnoreCase))
                {
                    Changes += Math.Max(0, cmd.ExecuteNonQuery());
                    return null;
                }
                using (var reader = cmd.ExecuteReader())
                    return ReadTable(reader);
            }
        }

        /// <summary>
        /// Every column is typed object and keeps SQLite's values, so integers come back here as
        /// Int64 where SQL Server int columns give Int32; only ExecuteScalar converts them.
        /// </summary>
        internal static DataTable ReadTable(IDataReader Reader)
        {
            var table = new DataTable();
            for (int i = 0; i < Reader.FieldCount; i++)
                table.Columns.Add(Reader.GetName(i), typeof(object));
            while (Reader.Read())
            {
                object[] values = new object[Reader.FieldCount];
                Reader.GetValues(values);
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// Traduce a SQLite las formas de T-SQL que usan los llamadores.
        /// </summary>
        private static string Rewrite(string Sql)
        {
            string sql = Sql.Trim().TrimEnd(';').Trim();
            sql = Regex.Replace(sql, @"INFORMATION_SCHEMA\.TABLES", "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type='table')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"CREATE\s+TABLE\s+#", "CREATE TEMP TABLE ", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"#(\w+)", "$1");
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@RowCount\b", "changes()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^SELECT\s+TOP\s+(\d+)\s+(.*)$", "SELECT $2 LIMIT $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            sql = Regex.Replace(sql, @"^(INSERT\s+INTO\s+[\w.]+\s*\([^)]*\))\s*\((SELECT\b.*)\)$", "$1 $2", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return sql;
        }

        /// <summary>
        /// Separa el lote en sentencias por ';' o salto de línea fuera de las cadenas.
        /// </summary>
        private static List<string> SplitStatements(string Sql)
        {
            var list = new List<string>();
            var current = new StringBuilder();
            bool inString = false;
            foreach (char c in Sql ?? string.Empty)
            {
                if (c == '\'') inString = !inString;
                if (!inString && (c == ';' || c == '\n' || c == '\r'))
                {
                    if (current.ToString().Trim().Length > 0) list.Add(current.ToString().Trim());
                    current.Clear();
                }
                else current.Append(c);
            }
            if (current.ToString().Trim().Length > 0) list.Add(current.ToString().Trim());
            return list;
        }
    }
}
