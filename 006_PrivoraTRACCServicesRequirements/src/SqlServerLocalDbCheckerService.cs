/*
 * Checks whether SQL Server Express LocalDB is present. Check first asks the LocalDB service. If
 * the service reports the engine as installed, Check reports one progress step per instance and
 * per version, then records their names. Otherwise it runs the sqllocaldb command-line tool and
 * looks for the tool's banner in its output. Every report is stored in CheckerProgress.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autofac;
using Privora.TRACC.Services.SqlServer;

namespace Privora.TRACC.Services.RequirementsChecker
{
    public class SqlServerLocalDbCheckerService : CheckerService, ISqlServerLocalDbCheckerService
    {
        public SqlServerLocalDbCheckerService()
            : base("SQL Server LocalDb Checker")
        {
        }

        /// <summary>
        /// These two lists are assigned only on the service path; the command-line fallback and
        /// failures leave them at their previous values.
        /// </summary>
        public IReadOnlyList<string> InstalledInstances { get; protected set; }

        public IReadOnlyList<string> InstalledVersions { get; protected set; }

        /// <summary>
        /// Once resolved by Check, the service stays assigned and is reused by later calls.
        /// </summary>
        public ISqlServerLocalDbService SqlServerLocalDbService { get; set; }

        public override bool Check()
        {
            ClearHistory();

            var result = false;

            // Resolution happens before the try block, so a resolve failure reaches the caller
            // instead of being reported as a failed check.
            if (SqlServerLocalDbService == null)
            {
                SqlServerLocalDbService = Container.Resolve<ISqlServerLocalDbService>();
            }

            try
            {
                if (SqlServerLocalDbService.IsLocalDbInstalled())
                {
                    var ListLocalDbInstanceInfo = SqlServerLocalDbService.GetInstances().ToList();
                    var ListLocalDbVersionInfo = SqlServerLocalDbService.GetVersions().ToList();

                    // The total counts one step per instance and version plus one for the
                    // completion report; for example, 2 instances and 1 version give 4.
                    CheckerProgress = ReportStarted(
                        ListLocalDbInstanceInfo.Count + ListLocalDbVersionInfo.Count + 1,
                        "Start checking...");

                    ListLocalDbInstanceInfo.ForEach(x =>
                    {
                        CheckerProgress = ReportProgress(
                            "Founded Instance: " +
                            $"Name: '{x.Name}', " +
                            $"Exists: '{x.Exists}', " +
                            $"IsRunning: '{x.IsRunning}', " +
                            $"IsShared: '{x.IsShared}', " +
                            $"SharedName: '{x.SharedName}', " +
                            $"LocalDbVersion: '{x.LocalDbVersion}'");
                    });

                    ListLocalDbVersionInfo.ForEach(x =>
                    {
                        CheckerProgress = ReportProgress(
                            "Founded Version: " +
                            $"Name: '{x.Name}', " +
                            $"Exists: '{x.Exists}', " +
                            $"Version: '{x.Version}'");
                    });

                    CheckerProgress = ReportCompleted("Engine is installed.");
                    // InstalledInstances comes from a second GetInstances call rather than the
                    // list built above.
                    this.InstalledVersions = SqlServerLocalDbService.Versions;
                    this.InstalledInstances = new List<string>(SqlServerLocalDbService.GetInstances().Select(a => a.Name));
                    result = true;
                }
                else
                {
                    // Fallback path: sqllocaldb runs with no arguments, and only its standard
                    // output is inspected.
                    using (var p = new Process())
                    {
                        p.StartInfo = new ProcessStartInfo("sqllocaldb")
                        {
                            CreateNoWindow = false,
                            ErrorDialog = true,
                            WindowStyle = ProcessWindowStyle.Hidden,
                            RedirectStandardError = true,
                            RedirectStandardOutput = true,
                            UseShellExecute = false,
                        };
                        // If the executable cannot be started, Start throws, and the catch below
                        // reports the check as failed.
                        p.Start();
                        p.WaitForExit();

                        var output = p.StandardOutput.ReadToEnd();
                        if (output.Contains("SQL Server Express LocalDB Command Line Tool"))
                        {
                            CheckerProgress = ReportCompleted("Engine is installed.");
                            result = true;
                        }
                        else
                        {
                            // Result stays false, so Check reports the engine as missing.
                            CheckerProgress = ReportInternalFailureOccured("Engine is not installed.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the service calls or the process, ends the check as
                // failed.
                CheckerProgress = ReportException(ex, "Engine installation checking failed.");
                result = false;
            }

            return result;
        }
    }
}
