/*
 * Lists a workbook's sheets by opening the OLEDB connection and returning the TABLE_NAME of every
 * row in the unrestricted Tables schema. It returns null when no schema table comes back.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Privora.IO.Contract;

namespace Privora.IO.Core.Importers.Tabular
{
    public class ExcelOLEDBDataReader : OLEDDataReader
    {
         public ExcelOLEDBDataReader(string filename, AccessReaderEngine accessReaderEngine, string extendedProperties = "", string password = "") 
            : base(filename, accessReaderEngine, extendedProperties, password)
        {
        }

        /// <summary>
        /// Get a list of data holder names. In this case the excel sheets
        /// </summary>
        /// <returns>Excel sheet names</returns>
        public override List<string> GetDataHoldersNames()
        {
            try
            {
                OledbConnection.Open();
                var data = OledbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                return data?.Rows.Cast<DataRow>().Select(row => row["TABLE_NAME"].ToString()).ToList();
            }
            finally
            {
                // Errors from closing are swallowed, so they cannot replace the returned list or
                // an exception raised by the lookup.
                try
                {
                    OledbConnection.Close();
                }
                catch
                {
                    //ignored
                }
            }
        }
    }
}
