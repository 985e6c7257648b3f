using System.Collections.Generic;
using Privora.TRACC.Services.SqlServer;

namespace Privora.TRACC.Services.RequirementsChecker
{
    public interface ISqlServerLocalDbCheckerService : ICheckerService
    {
        IReadOnlyList<string> InstalledInstances { get; }

        IReadOnlyList<string> InstalledVersions { get; }

        /// <summary>
        /// Settable so a caller can supply the service. Otherwise Check resolves it from the
        /// container.
        /// </summary>
        ISqlServerLocalDbService SqlServerLocalDbService { get; set; }
    }
}
