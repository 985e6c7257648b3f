using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using Privora.IO.Contract;

namespace Privora.IO.Core.Importers.Tabular
{
    /// <inheritdoc />
    /// <summary>
    /// Abstract class for ACcess, CSV, Dbf and Excel importers
    /// </summary>
    [Serializable]
    public abstract class NonSpatialFileImporter : ImporterBase
    {
        /// <summary>
        /// Engine for reading non spatial files
        /// </summary>
        public IOLEDBDataReader DataReaderEngine { get; set; }


        /// <inheritdoc />
        protected NonSpatialFileImporter(string path, IOLEDBDataReader engine)
            : base(path)
        {
            // A null engine is rejected here. The other constructor can leave the engine null.
            DataReaderEngine = engine ?? throw new ArgumentNullException("Data Reader Engine cannot be null.");
        }

        /// <inheritdoc />
        protected NonSpatialFileImporter(string path, AccessReaderEngine accessReaderEngine) : base(path)
        {
            // Only the direct engines get an engine here. For Proxied, the derived constructor
            // must assign one, or later calls throw a NullReferenceException.
            switch (accessReaderEngine)
            {
                case AccessReaderEngine.DirectOLEDB:
                case AccessReaderEngine.DirectACE:
                    DataReaderEngine = new OLEDDataReader(path, accessReaderEngine, "", "");
                    break;
            }
        }

        /// <summary>
        /// Gets a list of worksheets
        /// </summary>
        /// <returns>List of strings = worksheet names</returns>
        public override List<string> GetDataHoldersNames()
        {
            return DataReaderEngine.GetDataHoldersNames();
        }

        /// <summary>
        /// Gets the excel data. first worksheet only and all rows
        /// </summary>
        /// <returns>Excel data in a data table</returns>
        public virtual DataTable GetRows()
        {
            var dataHolders = GetDataHoldersNames();
            // Returns null when there are no data holders.
            return dataHolders.Any() ? GetRows(dataHolders.First(), -1) : null;
        }

        /// <summary>
        /// Get the excel data. Specifying the table name gets the whole table otherwise if a number is specified
        /// rows start from the top wont the specified nubmer is reached.
        /// </summary>
        /// <param name="dataHolderName">Excel sheet name</param>
        /// <param name="numberOfRows">Number of rows to get, -1 for all rows</param>
        /// <returns>Excel data in a data table</returns>
        public override DataTable GetRows(string dataHolderName, int numberOfRows)
        {
            return DataReaderEngine.GetRows(dataHolderName, numberOfRows);
        }

        /// <summary>
        /// get the specified rows count
        /// </summary>
        /// <param name="dataHolderName"></param>
        /// <returns></returns>
        public override int GetRowsCount(string dataHolderName)
        {
            return DataReaderEngine.GetRowsCount(dataHolderName);
        }

        /// <summary>
        /// Deserialization callback set
        /// </summary>
        /// <param name="context">Streaming context - not used</param>
        [OnDeserializing]
        void OnDeserializingMethod(StreamingContext context)
        {
        }
    }
}
