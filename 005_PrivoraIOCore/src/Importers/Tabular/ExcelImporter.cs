/*
 * Builds an Excel importer whose OLEDB extended properties choose Excel 8.0 for DirectOLEDB and
 * Excel 12.0 otherwise, state whether row one holds headers, and set IMEX=1. The reader made here
 * replaces the one the base constructor creates.
 */
using PointMap;

namespace Privora.IO.Core.Importers.Tabular
{
    using Privora.IO.Contract;

    public class ExcelImporter : NonSpatialFileImporter
    {
        public ExcelImporter(string filename, bool isFirstRowColumnNames = false, AccessReaderEngine accessReaderEngine = AccessReaderEngine.DirectACE)
            : base(filename, accessReaderEngine)
        {
            var engineType = accessReaderEngine == AccessReaderEngine.DirectOLEDB ? "Excel 8.0" : "Excel 12.0";
            var firstRowColumns = isFirstRowColumnNames ? "HDR=YES" : "HDR=NO";
            // With the default arguments this gives Excel 12.0;HDR=NO;IMEX=1.
            var extendedProperties = engineType + ";" + firstRowColumns + ";" + "IMEX=1";

            switch (accessReaderEngine)
            {
                case AccessReaderEngine.DirectOLEDB:
                case AccessReaderEngine.DirectACE:
                    DataReaderEngine = new ExcelOLEDBDataReader(filename, accessReaderEngine, extendedProperties, "");
                    break;
                case AccessReaderEngine.Proxied:
                    DataReaderEngine = new ProxyOLEDDataReader(filename, extendedProperties, "");
                    break;
            }
        }
    }
}
