/*
 * Checks whether a SQL Server engine is installed and reports each step through CheckerProgress,
 * and passes instance queries on to one ISqlServerService. Check reports every instance service
 * found in the registry as a progress step. It then ends with a completed report and true when
 * IsInstalled holds, or with a failure report and false when it does not. Any exception along the
 * way also gives a failure report and false. GetSqlServerService resolves the SQL service from the
 * container the first time it is needed.
 */
using System;
using System.Linq;
using Autofac;
using Privora.TRACC.Services.SqlServer;

namespace Privora.TRACC.Services.RequirementsChecker
{
    /// <summary>
    /// Checks SQL Server Express through the SqlServerService: its instance services in the
    /// registry, whether an instance runs, and the sysadmin role of a login.
    /// </summary>
    public class SqlServerCheckerService : CheckerService, ISqlServerCheckerService
    {
        public SqlServerCheckerService()
            : base("SQL Server Express Checker")
        {
        }

        public ISqlServerService SqlServerService { get; set; }

        public override bool Check()
        {
            ClearHistory();

            var result = false;

            try
            {
                var services = GetSqlServerService().GetServicesFromRegistry().ToList();

                // The total is one step for each listed service plus one for the closing report,
                // so with two services found it is 3.
                CheckerProgress = ReportStarted(services.Count + 1, "Start checking...");

                services.ForEach(x => { CheckerProgress = ReportProgress($"Founded Instance Service: '{x}'"); });

                // The GetSqlServerService call above has already filled SqlServerService, so the
                // property can be read directly here.
                if (SqlServerService.IsInstalled())
                {
                    CheckerProgress = ReportCompleted("Engine is installed.");
                    result = true;
                }
                else
                {
                    CheckerProgress = ReportInternalFailureOccured("Engine is not installed.");
                }
            }
            catch (Exception ex)
            {
                CheckerProgress = ReportException(ex, "Engine installation checking failed.");
                result = false;
            }

            return result;
        }

        public bool CheckAdminPrivilege(string instanceName, string userName = "", string password = "")
        {
            return GetSqlServerService().CheckAdminPrivilege(instanceName, userName, password);
        }

        public bool IsServiceRunning(string instanceName, string userName = "", string password = "")
        {
            return GetSqlServerService().IsServiceRunning(instanceName, userName, password);
        }

        /// <summary>
        /// Resolved from the container only when nothing was assigned, so a service set from
        /// outside is kept.
        /// </summary>
        private ISqlServerService GetSqlServerService()
        {
            if (SqlServerService == null)
            {
                SqlServerService = Container.Resolve<ISqlServerService>();
            }

            return SqlServerService;
        }
    }
}
