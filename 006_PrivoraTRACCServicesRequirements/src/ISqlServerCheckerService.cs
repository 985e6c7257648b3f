using System;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Operations;
using Privora.TRACC.Services.SqlServer;

namespace Privora.TRACC.Services.RequirementsChecker;

/// <summary>
/// Checker service to manage the Microsoft SQL Server Express edition
/// on your local host.
/// </summary>
public interface ISqlServerCheckerService : ICheckerService, IHotOperation, IHotService, IHotDisposer, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// The SqlServerService.
    /// </summary>
    ISqlServerService SqlServerService { get; set; }

    /// <summary>
    /// Checks if the user has admin privilege to manage SQL Server instance.
    /// Checks for Windows authentication if username and password is not provided.
    /// </summary>
    bool CheckAdminPrivilege(string instanceName, string userName = "", string password = "");

    /// <summary>
    /// Checks if the SQL Server instance is running and accepts incoming connections.
    /// Checks for Windows authentication if username and password is not provided.
    /// </summary>
    bool IsServiceRunning(string instanceName, string userName = "", string password = "");
}
