// Stands in for System.Data.OleDb.OleDbDataAdapter: fills a DataTable from its SelectCommand.
namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        /// <summary>
        /// Like the real adapter, it opens a closed connection for the fill and closes it again.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            var connection = SelectCommand.Connection;
            bool wasClosed = connection.State == ConnectionState.Closed;
            if (wasClosed)
                connection.Open();
            try
            {
                var result = connection.Query(SelectCommand.CommandText);
                dataTable.Load(result.CreateDataReader());
                return result.Rows.Count;
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }
    }
}
