// Part of the System.Data.OleDb stand-in: runs the Jet SQL the code sends on Microsoft.Data.Sqlite.
// Each table the query names is loaded into an in-memory database under that very name, and
// "SELECT TOP n ..." is read as "SELECT ... LIMIT n".
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class SqlRunner
    {
        private static readonly Regex TableReference = new Regex(@"\[([^\]]+)\]|\b(?:FROM|JOIN)\s+([^\s\[\](),;]+)", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"^\s*SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);

        public static DataTable Run(string sql, TableSource source)
        {
            using (var db = new SqliteConnection("Data Source=:memory:"))
            {
                db.Open();
                var loaded = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
                // Only bracketed names and the one name right after FROM or JOIN are loaded. In a
                // comma list such as FROM a, b, table b is not loaded and SQLite finds no such
                // table, where Jet reads both.
                foreach (Match match in TableReference.Matches(sql))
                {
                    var name = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
                    if (loaded.ContainsKey(name))
                        continue;
                    var table = source.Load(name);
                    if (table != null)
                    {
                        loaded[name] = table;
                        Copy(db, name, table);
                    }
                }

                var top = Top.Match(sql);
                // Only a TOP at the very start of the query becomes LIMIT; a TOP inside a subquery
                // reaches SQLite unchanged, where Jet accepts it.
                if (top.Success)
                    sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length).Trim().TrimEnd(';') + " LIMIT " + top.Groups[2].Value;

                using (var command = db.CreateCommand())
                {
                    command.CommandText = sql;
                    using (var reader = command.ExecuteReader())
                        return Read(reader, loaded.Values.ToList());
                }
            }
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static void Copy(SqliteConnection db, string name, DataTable table)
        {
            var columns = table.Columns.Cast<DataColumn>().ToList();
            using (var create = db.CreateCommand())
            {
                create.CommandText = $"CREATE TABLE {Quote(name)} ({string.Join(", ", columns.Select(c => Quote(c.ColumnName)))})";
                create.ExecuteNonQuery();
            }
            using (var transaction = db.BeginTransaction())
            using (var insert = db.CreateCommand())
            {
                insert.Transaction = transaction;
                insert.CommandText = $"INSERT INTO {Quote(name)} VALUES ({string.Join(", ", columns.Select(c => "$p" + c.Ordinal))})";
                foreach (DataRow row in table.Rows)
                {
                    insert.Parameters.Clear();
                    foreach (var column in columns)
                        insert.Parameters.AddWithValue("$p" + column.Ordinal, row[column] is decimal d ? (double)d : row[column]);
                    insert.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// A result column named like a column of a loaded table takes that column's type; others
        /// take the type of their values, with whole numbers that fit read as int (as Jet's COUNT).
        /// </summary>
        private static DataTable Read(SqliteDataReader reader, List<DataTable> sources)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }

            var result = new DataTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var name = reader.GetName(i);
                var type = sources.Select(t => t.Columns[name]).FirstOrDefault(c => c != null)?.DataType
                           ?? TableSource.ColumnType(rows.Select(r => r[i]));
                if (type == typeof(long) && rows.All(r => r[i] is DBNull || (long)r[i] >= int.MinValue && (long)r[i] <= int.MaxValue))
                    type = typeof(int);
                result.Columns.Add(result.Columns.Contains(name) ? name + i : name, type);
            }
            foreach (var row in rows)
                result.Rows.Add(row.Select((v, i) => TableSource.ToColumnType(v, result.Columns[i].DataType)).ToArray());
            return result;
        }
    }
}
