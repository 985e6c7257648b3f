using System.Collections.Generic;
using System.Data;
using Privora.IO.Contract;

namespace Privora.IO.Core.Importers.Tabular
{
    /// <inheritdoc />
    /// <summary>
    /// Importer over any OLE DB engine: a whole data holder by name, and its column names
    /// </summary>
    public class QueryableImporter : NonSpatialFileImporter
    {
        /// <inheritdoc />
        public QueryableImporter(string filename, AccessReaderEngine accessReaderEngine) : base(filename, accessReaderEngine)
        {
        }

        /// <inheritdoc />
        public QueryableImporter(string filename, IOLEDBDataReader dataReaderEngine) : base(filename, dataReaderEngine)
        {
        }

        /// <summary>
        /// Gets all the rows of a data holder
        /// </summary>
        /// <param name="dataHolderName">table or sheet name</param>
        /// <returns>the rows in a data table</returns>
        public DataTable GetRows(string dataHolderName)
        {
            return GetRows(dataHolderName, -1);
        }

        /// <inheritdoc />
        public override IList<string> GetColumnsNames(string dataHolderName)
        {
            return DataReaderEngine.GetColumnsNames(dataHolderName);
        }
    }
}
