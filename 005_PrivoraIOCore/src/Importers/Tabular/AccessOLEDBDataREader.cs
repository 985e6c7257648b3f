using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Privora.IO.Contract;

namespace Privora.IO.Core.Importers.Tabular
{
    public class AccessOLEDBDataREader : OLEDDataReader
    {
        public AccessOLEDBDataREader(string filename, AccessReaderEngine accessReaderEngine, string extendedProperties = "", string password = "")
            :base(filename, accessReaderEngine, extendedProperties, password)
        {
        }

        /// <summary>
        /// Gets header columns
        /// </summary>
        /// <param name="dataHolderName">table name</param>
        /// <returns>Get columns </returns>
        public override List<string> GetColumnsNames(string dataHolderName)
        {
            try
            {
                OledbConnection.Open();
                // The restriction array is catalog, schema, table and column, so only the table
                // name is filtered. Column 3 of each row holds COLUMN_NAME.
                var columnNames = OledbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, dataHolderName, null });
                if (columnNames != null)
                    return columnNames.Rows.Cast<DataRow>().Select(row => row[3].ToString()).ToList();
            }
            finally
            {
                OledbConnection.Close();
            }
            return new List<string>();
        }

        /// <summary>
        /// Get a list of data holder names. In this case the tables names
        /// </summary>
        /// <returns>table and view names</returns>
        public override List<string> GetDataHoldersNames()
        {
            try
            {
                if (OledbConnection.State == ConnectionState.Closed)
                {
                    OledbConnection.Open();
                }
                // Tables are found through the tables schema, restricted to the TABLE type.
                var tablesTable = OledbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                if (tablesTable != null)
                {
                    var tablesNames = tablesTable.Select(" TABLE_NAME not like '%MSys%'").ToList(); // get all the tables without the system tables.
                    var viewTable = OledbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Views, null);
                    // Views are added, and duplicate names are dropped below.
                    tablesNames.AddRange(viewTable.Select().ToList());
                    List<string> data = new List<string>(tablesNames.Count());

                    foreach (var tableName in tablesNames)
                    {
                        var name = tableName["TABLE_NAME"].ToString();
                        if (!data.Contains(name))
                            data.Add(name);
                    }
                    return data;
                }
            }
            finally
            {
                OledbConnection.Close();
            }
            // Returns null, not an empty list, when the schema table is null.
            return null;
        }
    }
}
