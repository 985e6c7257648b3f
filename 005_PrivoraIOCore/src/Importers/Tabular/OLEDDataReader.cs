using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Privora.IO.Contract;

namespace Privora.IO.Core.Importers.Tabular
{
    /// <summary>
    /// Reads a non spatial file
    /// </summary>
    public class OLEDDataReader : IOLEDBDataReader
    {
        /// <summary>
        /// The OLEDB connection string
        /// </summary>
        private string _connectionString;

        /// <summary>
        /// The OLEDB connection
        /// </summary>
        protected OleDbConnection _oledbConn;

        /// <summary>
        /// Indicates which accedd engine to use. either 2007+ or <= 2003
        /// </summary>
        protected AccessReaderEngine _accessReaderEngine;

        /// <summary>
        /// source file path
        /// </summary>
        protected string _filePath;

        /// <summary>
        /// The connection string depends on the extension. Excel and Access files use the file
        /// itself as the data source, while dBASE and CSV use the containing folder, where each
        /// file acts as a table.
        /// </summary>
        public OLEDDataReader(string filePath, AccessReaderEngine accessReaderEngine, string extendedProperties = "",
            string password = "")
        {
            _accessReaderEngine = accessReaderEngine;
            _filePath = filePath;
            string connectionString = null;
            var extension = Path.GetExtension(filePath);
            // A path with no extension leaves ConnectionString null instead of throwing.
            if (extension != null)
            {
                switch (extension.ToLower())
                {
                    case ".xls":
                    case ".xlsx":
                        connectionString = MakeConnectionString(filePath, accessReaderEngine, extendedProperties, password);
                        break;

                    case ".mdb":
                    case ".accdb":
                        connectionString = MakeConnectionString(filePath, accessReaderEngine, extendedProperties, password);
                        break;

                    case ".dbf":
                        // dBASE ignores the caller's extended properties and password and always
                        // uses "dBASE IV".
                        connectionString = MakeConnectionString(Path.GetDirectoryName(filePath), accessReaderEngine,
                            "dBASE IV");
                        break;

                    case ".csv":
                        connectionString = MakeConnectionString(Path.GetDirectoryName(filePath), accessReaderEngine,
                            extendedProperties, password);
                        break;


                    default:
                        throw new ArgumentException("The " + extension + " file type is no supported!");
                }
            }


            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// Creates a valid OLEDB connection string
        /// </summary>
        /// <param name="datasource">file path</param>
        /// <param name="accessReaderEngine">Indicates which accedd engine to use. either 2007+ or <= 2003</param>
        /// <param name="extendedProperties">The extended properties</param>
        /// <param name="password">Passsword for the file</param>
        /// <returns>valid OLEDB connection string</returns>
        public static string MakeConnectionString(string datasource, AccessReaderEngine accessReaderEngine, string extendedProperties = "",
            string password = "")
        {
            // Only DirectOLEDB selects the Jet 4.0 provider. Every other engine value, including
            // Proxied, selects ACE 12.0.
            var jetProvider = accessReaderEngine == AccessReaderEngine.DirectOLEDB ? "Microsoft.Jet.OLEDB.4.0" : "Microsoft.ACE.OLEDB.12.0";
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(jetProvider))
            {
                parts.Add("Provider=" + jetProvider);
            }
            if (!string.IsNullOrEmpty(extendedProperties))
            {
                parts.Add("Extended Properties='" + extendedProperties + "'");
            }
            if (!string.IsNullOrEmpty(password))
            {
                // The password is placed into the string as is, so a ';' inside it would split it
                // into a separate keyword.
                parts.Add("Persist Security Info=False;Jet OLEDB:Database Password=" + password);
            }
            if (!string.IsNullOrEmpty(datasource))
            {
                parts.Add("Data Source='" + datasource.Replace("'", "''") + "'");
            }
            return string.Join(";", parts);
        }

        /// <summary>
        /// DataReaderType getter
        /// </summary>
        public AccessReaderEngine Type
        {
            get { return _accessReaderEngine; }
        }

        /// <summary>
        /// OLEDB connection getter and setter
        /// </summary>
        public virtual OleDbConnection OledbConnection
        {
            // The connection is created lazily and given the connection string only while its own
            // is empty. After a Dispose, the string may be cleared and is then filled in again on
            // next access.
            get
            {
                if (_oledbConn == null)
                {
                    _oledbConn = new OleDbConnection();
                }
                if (_oledbConn.ConnectionString == "")
                {
                    _oledbConn.ConnectionString = this.ConnectionString;
                }
                return _oledbConn;
            }
            set { _oledbConn = value; ; }
        }

        /// <summary>
        /// Ole db connection getter and setter
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Executes a given query
        /// </summary>
        /// <param name="query">query to be executed</param>
        /// <returns></returns>
        public virtual DataTable ExecuteQuery(string query)
        {
            DataTable t = new DataTable();
            // Disposing closes the cached connection but the reference is kept, so later calls
            // reuse the same object.
            using (OledbConnection)
            {
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter
                {
                    SelectCommand = new OleDbCommand(query, OledbConnection)
                };
                dataAdapter.Fill(t); //Fill the datatable
            }
            return t;
        }

        /// <summary>
        /// returns the first row first column
        /// </summary>
        /// <param name="query">query to be executed</param>
        /// <returns>returns the first row first column</returns>
        public virtual int ExecuteScalar(string query)
        {
            using (OledbConnection)
            {
                if (OledbConnection.State == ConnectionState.Closed)
                {
                    OledbConnection.Open();
                }

                using (OleDbCommand cmd = new OleDbCommand(query, OledbConnection))
                {
                    var obj = cmd.ExecuteScalar();
                    if (OledbConnection.State == ConnectionState.Open)
                    {
                        OledbConnection.Close();
                    }

                    // The cast throws if the query returns null or a non-int value such as a long.
                    return (int)obj;
                }
            }
        }

        /// <summary>
        /// Get the names of a data holder.
        /// In this case the excel sheet names
        /// </summary>
        /// <param name="dataHolderName">Excel sheet names</param>
        /// <param name="numberOfRows">the number of rows to retrive from the data holder</param>
        /// <returns>number of rows to read</returns>
        public virtual DataTable GetRows(string dataHolderName, int numberOfRows)
        {
            // -1 means all rows. Any other value adds "top n". Doubled quotes in the name are
            // collapsed to single ones before it is placed in brackets.
            var q = " SELECT " + (numberOfRows == -1 ? "" : $" top {numberOfRows} ") + " * FROM [" + dataHolderName.Replace("''", "'") + "] ";
            return ExecuteQuery(q);
        }

        /// <summary>
        /// Get the rows count
        /// </summary>
        /// <param name="dataHolderName">The name of the data holder</param>
        /// <returns>Get the number of rows</returns>
        public virtual int GetRowsCount(string dataHolderName)
        {
            var q = "SELECT count(*) FROM [" + dataHolderName.Replace("''", "'") + "] ";
            // A count that fails to parse gives 0.
            Int32.TryParse(ExecuteQuery(q).Rows[0][0].ToString(), out int count);
            return count;
        }

        /// <summary>
        /// Get the names of a data holder.
        /// </summary>
        /// <returns>lsit of strings containing the names of the worksheets</returns>
        public virtual List<string> GetDataHoldersNames()
        {
            return new List<string>();
        }

        /// <summary>
        /// Gets header columns
        /// </summary>
        /// <returns>Get columns </returns>
        public virtual List<string> GetColumnsNames(string dataHolderName)
        {
            return new List<string>();
        }
    }
}
