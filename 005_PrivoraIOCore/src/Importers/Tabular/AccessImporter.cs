/*
 * Chooses how an Access .mdb or .accdb file is read. The DirectOLEDB and DirectACE engines get an
 * Access OLEDB reader that carries the password, Proxied gets the out-of-process proxy reader with
 * the same password, and any other engine value assigns no reader here.
 */
using System;
using Privora.IO.Contract;
using PointMap;
using static Privora.IO.Contract.AccessReaderEngine;

namespace Privora.IO.Core.Importers.Tabular
{
    /// <inheritdoc />
    /// <summary>
    /// imports data form a *.mdb or *.accdb file
    /// </summary>
    [Serializable]
    public class AccessImporter : QueryableImporter
    {
        /// <inheritdoc />
        public AccessImporter(string filename, string password = "", AccessReaderEngine accessReaderEngine = DirectACE) : base(filename, accessReaderEngine)
        {
            switch (accessReaderEngine)
            {
                case DirectOLEDB:
                case DirectACE:
                    DataReaderEngine = new AccessOLEDBDataREader(filename, accessReaderEngine, "", password);
                    break;
                case Proxied:
                    DataReaderEngine = new ProxyOLEDDataReader(filename, "", password);
                    break;
            }
        }
    }
}
