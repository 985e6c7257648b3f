/*
 * Importer for dBASE .dbf files. One constructor accepts a ready reader. The other builds a direct
 * OLEDB reader for DirectOLEDB or DirectACE, or a proxy reader for Proxied, with no extended
 * properties or password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Privora.IO.Contract;
using PointMap;
using static Privora.IO.Contract.AccessReaderEngine;

namespace Privora.IO.Core.Importers.Tabular
{
    [Serializable]
    public class DBFImporter : QueryableImporter
    {
        public DBFImporter(string filename, IOLEDBDataReader accessReaderEngine)
            :base(filename, accessReaderEngine)
        {
            
        }



        public DBFImporter(string filename, AccessReaderEngine accessReaderEngine = DirectACE) : base(filename, accessReaderEngine)
        {
            switch (accessReaderEngine)
            {
                case DirectOLEDB:
                case DirectACE:
                    DataReaderEngine = new OLEDDataReader(filename, accessReaderEngine, "", "");
                    break;
                case Proxied:
                    DataReaderEngine = new ProxyOLEDDataReader(filename, "", "");
                    break;
            }
        }

        /// <summary>
        /// Get a list of data holder names. In this case the name of the DBF file
        /// </summary>
        /// <returns>DBF file name</returns>
        public override List<string> GetDataHoldersNames()
        {
            // The base reader opens a .dbf file's folder as its data source, so the table is the
            // file name with its extension: for example C:\gis\roads.dbf gives roads.dbf.
            return new List<string> { $"{Path.GetFileName(Filename)}" };
        }
    }
}
