/*
 * Reads records of type T from a file opened through an AccessImporter, which is built once from
 * the path and password when the object is created. Read runs a fixed sequence: CheckStructure
 * must pass, then ReadTables loads one DataTable per AccessionTableNames key for the given ids,
 * and Convert turns those tables into the result list. The hook methods throw
 * NotImplementedException unless a subclass overrides them. CheckHeaderExists is a helper that
 * subclasses can call to check the file.
 */
using Privora.IO.Core.Importers.Tabular;
using Core.Common.Enumerations;
using Core.Contract;
using Core.Contract.Exceptions;
using Core.Contract.Interfaces.AccessionReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Core.Data.AccessionReader
{
    public abstract class AccessionReader<T> : IAccessionReader<T>
    {
        protected readonly AccessImporter AccessFileImporter;
        protected Dictionary<AccessionTableNames, IList<string>> ShouldHaveColumns;

        protected AccessionReader(string path, string password)
        {
            AccessFileImporter = new AccessImporter(path, password, RuntimeSettings.AccessReaderEngine);
        }

        public IList<T> Read(IList<int> ids)
        {
            // A failed check stops Read before any table is loaded, so Convert never sees a file
            // with the wrong layout.
            if (!CheckStructure())
            {
                throw new CoreGenericException("Invalid Accession File.", Edition.Client);
            }

            var tables = ReadTables(ids);

            return Convert(tables);
        }

        public virtual IList<T> ReadHeaders()
        {
            throw new NotImplementedException();
        }

        protected virtual IDictionary<AccessionTableNames, DataTable> ReadTables(IList<int> ids)
        {
            throw new NotImplementedException();
        }

        protected virtual IList<T> Convert(IDictionary<AccessionTableNames, DataTable> tables)
        {
            throw new NotImplementedException();
        }

        protected virtual bool CheckStructure()
        {
            throw new NotImplementedException();
        }

        protected void CheckHeaderExists()
        {
            // Each AccessionTableNames member must appear, by its enum name, among the importer's
            // data holder names. A single missing name is enough to throw. GetDataHoldersNames is
            // called again for each member.
            if (Enum.GetValues(typeof(AccessionTableNames)).Cast<AccessionTableNames>().Any(table => !AccessFileImporter.GetDataHoldersNames().Contains(table.ToString())))
            {
                throw new CoreGenericException("Invalid Accession File.", Edition.Client);
            }
        }
    }
}
