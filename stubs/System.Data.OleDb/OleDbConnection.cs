// Stands in for System.Data.OleDb.OleDbConnection off Windows. It takes the connection strings
// OLEDDataReader builds (Jet 4.0 / ACE 12.0): an Excel workbook, or a folder of dBASE or text/CSV
// files, as Data Source. Access databases need the Windows-only providers and are refused.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private TableSource _source;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; } = "";

        public ConnectionState State { get; private set; } = ConnectionState.Closed;

        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");

            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            if (!builder.TryGetValue("Data Source", out var dataSource) || string.IsNullOrEmpty(dataSource as string))
                throw new InvalidOperationException("The connection string names no Data Source.");
            builder.TryGetValue("Extended Properties", out var extendedProperties);
            _source = TableSource.Create((string)dataSource, extendedProperties as string ?? "");
            State = ConnectionState.Open;
        }

        public void Close()
        {
            _source = null;
            State = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Only the Tables rowset is served: sheets named as Jet names them ("Sheet1$", "'My sheet$'"),
        /// or the files of a folder ("fares#csv", "STOPS"). Restrictions are not applied.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is closed.");
            if (schema != OleDbSchemaGuid.Tables)
                throw new NotSupportedException("This OLE DB stand-in serves only the Tables schema rowset.");

            var table = new DataTable("Tables");
            foreach (var column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
                table.Columns.Add(column, typeof(string));
            foreach (var name in _source.TableNames().OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                table.Rows.Add(null, null, name, "TABLE");
            return table;
        }

        /// <summary>
        /// Runs a Jet SQL query: each table it names is loaded into an in-memory SQLite database
        /// under that name, "TOP n" becomes "LIMIT n", and SQLite runs the rest.
        /// </summary>
        internal DataTable Query(string sql)
        {
            if (State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is closed.");
            return SqlRunner.Run(sql, _source);
        }
    }
}
