// Stands in for System.Data.OleDb.OleDbCommand: a query text run on an open OleDbConnection.
using System;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        /// <summary>
        /// The first column of the first row, or null when the query gives no row.
        /// </summary>
        public object ExecuteScalar()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteScalar requires an open and available Connection.");
            var table = Connection.Query(CommandText);
            return table.Rows.Count == 0 || table.Columns.Count == 0 ? null : table.Rows[0][0];
        }

        public void Dispose()
        {
        }
    }
}
