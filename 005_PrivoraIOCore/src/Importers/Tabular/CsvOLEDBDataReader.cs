/*
 * Reads a CSV file through OLEDB as a single table. Its only data holder is named after the file,
 * and that name is used when no data holder name is given. Column names are read from the columns
 * of a one-row query against it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Privora.IO.Contract;

namespace Privora.IO.Core.Importers.Tabular
{
    public class CsvOLEDBDataReader : OLEDDataReader
    {
        public CsvOLEDBDataReader(string filename, AccessReaderEngine accessReaderEngine, string extendedProperties = "", string password = "")
            :base(filename, accessReaderEngine, extendedProperties, password)
        {
        }

        /// <summary>
        /// Get a list of data holder names. In this case the file name
        /// </summary>
        /// <returns>csv data holder name</returns>
        public override List<string> GetDataHoldersNames()
        {
            // For a .csv path the base reader makes the folder the data source, so the file is
            // addressed by name: for example C:\data\stops.csv gives stops#csv.
            return new List<string> { Path.GetFileNameWithoutExtension(_filePath) + "#csv" };
        }

        /// <summary>
        /// Gets header columns
        /// </summary>
        /// <returns>get columns</returns>
        public override List<string> GetColumnsNames(string dataHolderName)
        {
            List<string> columns = new List<string>();
            try
            {
                if (OledbConnection.State.Equals(ConnectionState.Open)) { OledbConnection.Open(); }

                DataTable firstRow = new DataTable();

                // no data holder name for CSV data reader for whatever reason..
                if (string.IsNullOrEmpty(dataHolderName))
                {
                    var datas = GetDataHoldersNames();
                    if (datas != null && datas.Any())
                    {
                        dataHolderName = datas.First();
                    }
                }
                // Names are taken from the returned table's columns, not its values, so a result
                // with no rows can still supply them; a null result or one with no columns leaves
                // the list empty.
                firstRow = GetRows(dataHolderName, 1);
                if (firstRow != null && firstRow.Columns.Count != 0)
                {
                    columns.AddRange(firstRow.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
                }

                return columns;
            }
            finally
            {
                OledbConnection.Close();
            }
        }
    }
}
