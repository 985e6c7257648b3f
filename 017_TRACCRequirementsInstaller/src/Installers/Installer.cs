/*
 * Provides a base for requirement installers: it keeps a working folder and an installer-logs
 * folder under the application data folder, and it wires up an Autofac container holding five
 * checker services. The static constructor creates the folders before first use, and each instance
 * constructor builds its own container. DownloadAsync and InstallAsync resolve the download,
 * setup-installer and zip services from that container, so those properties stay unset until the
 * matching method has run. The log helper appends checker and installer history to a per-name file
 * in the logs folder.
 */
using Autofac;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Operations;
using Privora.TRACC.Services.RequirementsChecker;

using GeneralConfiguration = Core.Common.GeneralConfiguration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace TRACC.RequirementsInstaller.Installers
{
    /// <summary>
    /// Base class for the requirement installers.
    /// </summary>
    public class Installer : CheckerService
    {
        #region Internal Class's Properties

        /// <summary>
        /// The logs folder sits inside the working folder, so both paths move together if
        /// ApplicationDataFolder changes.
        /// </summary>
        public static string LogsWorkingDirectory => Path.Combine(WorkingDirectory, "InstallerLogs");
        public static string WorkingDirectory => Path.Combine(GeneralConfiguration.ApplicationDataFolder, "RequirementsData");

        #endregion Internal Class's Properties

        #region Internal Class's Constructor

        /// <summary>
        /// Runs once, before the type is first used, so the folders exist before any static or
        /// instance member touches them.
        /// </summary>
        static Installer()
        {
            EnsureWorkingDirectoriesBeExist();
        }


        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="name">Name of trace source.</param>
        protected Installer(string name)
            :   base(name)
        {
            // The builder from RegisterServices gets the five checker registrations added to it.
            // PropertiesAutowired lets Autofac fill the public settable properties of each checker
            // when it is resolved.
            var containerBuilder = RegisterServices();

            containerBuilder.RegisterType<AccessConnectivityCheckerService>()
                                                        .As<IAccessConnectivityCheckerService>()
                                                        .PropertiesAutowired();

            containerBuilder.RegisterType<DotNetCheckerService>()
                                                        .As<IDotNetCheckerService>()
                                                        .PropertiesAutowired();

            containerBuilder.RegisterType<GeoCoderCheckerService>()
                                                        .As<IGeoCoderCheckerService>()
                                                        .PropertiesAutowired();

            containerBuilder.RegisterType<SqlServerLocalDbCheckerService>()
                                                        .As<ISqlServerLocalDbCheckerService>()
                                                        .PropertiesAutowired();

            containerBuilder.RegisterType<SqlServerCheckerService>()
                                                        .As<ISqlServerCheckerService>()
                                                        .PropertiesAutowired();

            Container = containerBuilder.Build();            

            // Empty or whitespace-only names raise ArgumentNullException here too, not just null.
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentNullException(nameof(name));

            EnsureWorkingDirectoriesBeExist();
            // One list per instance; the property is get-only, so callers change its contents but
            // never replace it.
            DownloadedFiles = new List<string>();
        }

        #endregion Internal Class's Constructor

        #region Internal Class's Properties

        public List<string> DownloadedFiles { get; }

        public string DownloadedSetupFilePassword { get; set; }

        public IDownloadFileService DownloadFileService { get; set; }

        public ISetupInstallerService InstallerService { get; set; }

        /// <summary>
        /// Only this class and derived installers can assign the setup path.
        /// </summary>
        public string SetupFilePath { get; protected set; }

        public IZipService ZipService { get; set; }

        #endregion Internal Class's Properties

        #region Internal Class's Methods

        /// <summary>
        /// Creates the working folder before the logs folder nested inside it. Calling it again
        /// when both folders exist does nothing.
        /// </summary>
        public static void EnsureWorkingDirectoriesBeExist()
        {
            if (Directory.Exists(WorkingDirectory) == false)
                Directory.CreateDirectory(WorkingDirectory);

            if (Directory.Exists(LogsWorkingDirectory) == false)
                Directory.CreateDirectory(LogsWorkingDirectory);
        }


        /// <summary>
        /// The base version only resolves the download service and resets the list, and it always
        /// returns true. The token is not used here.
        /// </summary>
        public virtual async Task<bool> DownloadAsync(CancellationToken token)
        {
            DownloadFileService = Container.Resolve<IDownloadFileService>();
            // Each download starts a new list, so a second install runs each setup only once.
            DownloadedFiles.Clear();

            // Awaiting a completed task keeps the method async without doing real work.
            await Task.CompletedTask; return true;
        }


        /// <summary>
        /// Each call resolves fresh service instances from the container and overwrites the
        /// properties, always returning true.
        /// </summary>
        public virtual async Task<bool> InstallAsync(CancellationToken token)
        {
            InstallerService = Container.Resolve<ISetupInstallerService>();

            ZipService = Container.Resolve<IZipService>();

            await Task.CompletedTask; return true;
        }


        /// <summary>
        /// Caller name, file path and line are filled in at the call site and passed to the failure
        /// report, so the failure points at the method that asked for the check.
        /// </summary>
        protected bool DoesUserHaveAdministratorPrivilege([CallerMemberName] string callerName = null,
                                                                             [CallerFilePath] string callerFilePath = null,
                                                                             [CallerLineNumber] int callerLineNumber = 0)
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());

            var retVal = principal.IsInRole(WindowsBuiltInRole.Administrator);

            if (retVal == false)
            {
                // ReSharper disable once StringLiteralTypo
                const string errorMessage = "'TRACC Requirements Checker' needs to run as administrator, please Run TRACC as Administrator and try again.";

                // The failure result becomes the current CheckerProgress before the user sees the
                // message.
                CheckerProgress = ReportInternalFailureOccured(errorMessage, callerName, callerFilePath, callerLineNumber);

                // The dialog blocks until closed, and false is returned afterwards.
                MessageBox.Show(errorMessage, "Administrator privileges required");
            }

            return retVal;
        }


        public virtual async Task SaveInstallerLogsAsync()
        {
            if (Directory.Exists(LogsWorkingDirectory) == false)
                Directory.CreateDirectory(LogsWorkingDirectory);

            await Task.CompletedTask;
        }


        protected async Task SaveInstallerLogsAsync(string logName,
                                                                   IEnumerable<HistoryLog> checkerLogs,
                                                                   IEnumerable<HistoryLog> installerLogs)
        {
            // If either sequence is null, nothing is written and no file is created.
            if ((checkerLogs == null) || (installerLogs == null)) return;

            EnsureWorkingDirectoriesBeExist();

            // For example, logName "SqlServer" gives
            // ApplicationDataFolder\RequirementsData\InstallerLogs\SqlServer.log.
            var fileName = Path.Combine(LogsWorkingDirectory, $"{logName}.log");

            // The true argument appends, so repeated calls with one name add sections to the same
            // UTF-8 file instead of replacing it.
            using (var streamWriter = new StreamWriter(fileName, true, System.Text.Encoding.UTF8, 4096))
            {
                await streamWriter.WriteLineAsync("Checker :---------------------------------------------------------------------------");

                // ToList enumerates the logs once, then writes each entry's ToString on its own
                // line.
                checkerLogs.ToList().ForEach(x => streamWriter.WriteLine(x.ToString()));
                // Two blank lines separate the checker section from the installer header.
                await streamWriter.WriteLineAsync();
                await streamWriter.WriteLineAsync();

                await streamWriter.WriteLineAsync("Installer :---------------------------------------------------------------------------");

                installerLogs.ToList().ForEach(x => streamWriter.WriteLine(x.ToString()));
                // Two trailing blank lines separate this run from any later appended run.
                await streamWriter.WriteLineAsync();
                await streamWriter.WriteLineAsync();
            }
        }

        #endregion Internal Class's Methods
    }
}
