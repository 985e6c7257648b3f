using System;
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Operations;
using Privora.TRACC.Services.SqlServer;

namespace Privora.TRACC.Services.RequirementsChecker
{
    /// <summary>
    /// Checker service to manage the Microsoft SQL Express LocalDB edition.
    /// </summary>
    public interface ISqlServerLocalDbCheckerService : ICheckerService, IHotOperation, IHotService, IHotDisposer, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The installed SqlLocalDb instances.
        /// </summary>
        IReadOnlyList<string> InstalledInstances { get; }

        /// <summary>
        /// The installed SqlLocalDb versions.
        /// </summary>
        IReadOnlyList<string> InstalledVersions { get; }

        /// <summary>
        /// The SqlLocalDb Service.
        /// Settable so a caller can supply the service. Otherwise Check resolves it from the
        /// container.
        /// </summary>
        ISqlServerLocalDbService SqlServerLocalDbService { get; set; }
    }
}
