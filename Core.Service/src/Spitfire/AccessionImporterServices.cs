using System;
using System.Collections.Generic;
using Core.Contract.Interfaces.Spitfire;
using Core.Contract.Spitfire.Args;

namespace Core.Service.Spitfire
{
    public interface IPTNetworkAccessionImporterService : IAccessionImporterService
    {
    }

    public interface IOriginAccessionImporterService : IAccessionImporterService
    {
    }

    public interface IDestinationAccessionImporterService : IAccessionImporterService
    {
    }

    /// <summary>
    /// Imports networks from an Accession file. No line of the code base runs an import, and
    /// AccessionImportArgs does not say which file or items it reads.
    /// </summary>
    public class PTNetworkImporterService : IPTNetworkAccessionImporterService
    {
        public IEnumerable<int> Import(AccessionImportArgs accessionImportArgs)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Imports origin sets from an Accession file (see PTNetworkImporterService).
    /// </summary>
    public class OriginImporterService : IOriginAccessionImporterService
    {
        public IEnumerable<int> Import(AccessionImportArgs accessionImportArgs)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Imports destination sets from an Accession file (see PTNetworkImporterService).
    /// </summary>
    public class DestinationImporterService : IDestinationAccessionImporterService
    {
        public IEnumerable<int> Import(AccessionImportArgs accessionImportArgs)
        {
            throw new NotSupportedException();
        }
    }
}
