using System;
using System.Collections.Generic;
using System.Data;

namespace Privora.IO.Core.Importers.Tabular
{
    /// <summary>
    /// Abstract base for csv, excel and access readers
    /// </summary>
    public abstract class ImporterBase : IDisposable
    {
        /// <summary>
        /// file name with or without path
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Initialise the base reader object with an abstract file name
        /// </summary>
        /// <param name="filename">file name with or without path</param>
        protected ImporterBase(string filename)
        {
            Filename = filename;
        }

        /// <summary>
        /// Disposing the objects
        /// </summary>
        public void Dispose()
        {
            // nothing to dispose of currently
        }

        /// <summary>
        /// Returns null by default. Readers that return null make NonSpatialFileImporter.GetRows()
        /// throw on Any().
        /// </summary>
        public virtual List<string> GetDataHoldersNames()
        {
            return null;
        }

        public virtual DataTable GetRows(string dataHolderName, int numberOfRows)
        {
            throw new NotSupportedException();
        }

        public virtual IList<string> GetColumnsNames(string dataHolderName)
        {
            throw new NotSupportedException();
        }

        public virtual int GetRowsCount(string dataHolderName)
        {
            throw new NotSupportedException();
        }
    }
}
