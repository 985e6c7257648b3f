using System.Collections.Generic;
using System.Data;

namespace Privora.IO.Contract
{
    /// <summary>
    /// Reads the tables (sheets) of a file opened through OLE DB.
    /// </summary>
    public interface IOLEDBDataReader
    {
        List<string> GetDataHoldersNames();

        List<string> GetColumnsNames(string dataHolderName);

        /// <summary>
        /// The first numberOfRows rows of a table, or all of them for -1.
        /// </summary>
        DataTable GetRows(string dataHolderName, int numberOfRows);

        int GetRowsCount(string dataHolderName);

        DataTable ExecuteQuery(string query);

        int ExecuteScalar(string query);
    }
}
