/*
 * Writes the same three stop rows as an .xlsx, a .dbf and a .csv into a temporary folder, then
 * checks that each importer, read directly or through the OLE DB proxy, lists the same data holder
 * names and gives the same rows, first rows and row count. AssertStops holds the shared checks;
 * the tests add the header option, a path with an apostrophe, column names and how proxy failures
 * come back.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Privora.IO.Contract;
using Privora.IO.Core.Importers.Tabular;
using Xunit;

namespace Privora.IO.Core.Tests
{
    public class TabularImportTests : IDisposable
    {
        /// <summary>
        /// Extended properties for the OLE DB text driver: the first line is the header and fields
        /// are delimited.
        /// </summary>
        private const string TextProperties = "text;HDR=Yes;FMT=Delimited";
        private readonly string _folder;
        private readonly string _xlsx;
        private readonly string _dbf;
        private readonly string _csv;

        public TabularImportTests()
        {
            var folder = _folder = TestFiles.NewFolder();
            _xlsx = TestFiles.Workbook(Path.Combine(folder, "stops.xlsx"),
                ("Stops", new[] { new object[] { "NAME", "STAGE" }, new object[] { "Town", 1 }, new object[] { "Mill", 2 }, new object[] { "Park", 3 } }),
                ("Zones", new[] { new object[] { "ZONE" }, new object[] { "A" } }));
            _dbf = TestFiles.Dbf(Path.Combine(folder, "stops.dbf"), ("Town", 1), ("Mill", 2), ("Park", 3));
            _csv = Path.Combine(folder, "stops.csv");
            // The quoted Park must read as Park, the same as the unquoted names.
            File.WriteAllText(_csv, "NAME,STAGE\nTown,1\nMill,2\n\"Park\",3\n");
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void DirectReadersGiveNamesRowsFirstRowsAndCount()
        {
            // Excel sheets are named with a trailing $, the dBASE file by its file name, and the
            // CSV with # in place of the dot.
            AssertStops(new ExcelImporter(_xlsx, true), "Stops$", "Zones$");
            AssertStops(new DBFImporter(_dbf), "stops.dbf");
            AssertStops(new QueryableImporter(_csv, new CsvOLEDBDataReader(_csv, AccessReaderEngine.DirectACE, TextProperties)), "stops#csv");

            // Without HDR the heading is a row and the columns are F1, F2...
            var noHeader = new ExcelImporter(_xlsx).GetRows("Stops$", 1);
            Assert.Equal(new object[] { "NAME", "STAGE" }, noHeader.Rows[0].ItemArray);
            Assert.Equal("F2", noHeader.Columns[1].ColumnName);

            // An apostrophe in the path stays inside the quoted data source.
            var quoted = Directory.CreateDirectory(Path.Combine(_folder, "Dave's files")).FullName;
            File.Copy(_xlsx, Path.Combine(quoted, "stops.xlsx"));
            AssertStops(new ExcelImporter(Path.Combine(quoted, "stops.xlsx"), true), "Stops$", "Zones$");
        }

        [Fact]
        public void ProxiedReadersGiveTheSameThroughOLEDBProxy()
        {
            AssertStops(new ExcelImporter(_xlsx, true, AccessReaderEngine.Proxied), "Stops$", "Zones$");
            AssertStops(new DBFImporter(_dbf, AccessReaderEngine.Proxied), "stops.dbf");
            var csv = new QueryableImporter(_csv, new ProxyOLEDDataReader(_csv, TextProperties));
            AssertStops(csv, "stops#csv");
            Assert.Equal(new[] { "NAME", "STAGE" }, csv.GetColumnsNames("stops#csv"));
            // The proxy is told which file's columns to give.
            File.WriteAllText(Path.Combine(_folder, "zones.csv"), "ZONE\nA\n");
            // zones.csv is written after the importer was made for stops.csv, and asking for
            // zones#csv still gives its column.
            Assert.Equal(new[] { "ZONE" }, csv.GetColumnsNames("zones#csv"));

            // A failure in the proxy comes back as an exception with its message.
            var error = Assert.Throws<Exception>(() => csv.GetRows("missing#csv"));
            Assert.Contains("missing#csv", error.Message);
        }

        private static void AssertStops(NonSpatialFileImporter importer, params string[] names)
        {
            Assert.Equal(names, importer.GetDataHoldersNames());

            var all = importer.GetRows();
            Assert.Equal(new[] { "Town", "Mill", "Park" }, all.Rows.Cast<DataRow>().Select(r => r["NAME"].ToString()));
            // Convert.ToInt32 lets the check hold whatever numeric type each reader gives STAGE.
            Assert.Equal(new[] { 1, 2, 3 }, all.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["STAGE"])));

            // A row limit of 2 keeps the first two rows in file order.
            var firstTwo = importer.GetRows(names[0], 2);
            Assert.Equal(new[] { "Town", "Mill" }, firstTwo.Rows.Cast<DataRow>().Select(r => r["NAME"].ToString()));
            // The count is of data rows only, so the heading is not counted.
            Assert.Equal(3, importer.GetRowsCount(names[0]));
        }
    }
}
