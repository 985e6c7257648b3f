/*
 * Installs the setup behind the SqlServerLocalDb download links. Check asks a checker service
 * resolved from Container. DownloadAsync puts the archive that matches the system's bitness in the
 * shared working directory and adds its path to DownloadedFiles. InstallAsync deletes an existing
 * LocalDb registry tree under HKEY_LOCAL_MACHINE, extracts the archive and runs only the extracted
 * files named sqllocaldb. It needs a recorded download path and administrator rights, since the
 * registry key is opened for writing. Progress from each service is stored in CheckerProgress and
 * forwarded to ProgressChangedCommand, and errors inside the try blocks become reports and a false
 * result.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;

using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Operations;

using Privora.TRACC.Services.RequirementsChecker;

using Microsoft.Win32;

namespace TRACC.RequirementsInstaller.Installers
{
    public class SqlServerLocalDbInstaller : Installer
    {
        public SqlServerLocalDbInstaller()
            : base("Sql Server LocalDb Engine Installer")
        {
        }

        /// <summary>
        /// Null until Check runs. SaveInstallerLogsAsync tolerates that through its
        /// null-conditional read.
        /// </summary>
        protected ISqlServerLocalDbCheckerService SqlServerLocalDbCheckerService { get; set; }

        public override bool Check()
        {
            SqlServerLocalDbCheckerService = Container.Resolve<ISqlServerLocalDbCheckerService>();
            // The callback is set before Check so that progress raised during the check reaches
            // CheckerProgress and the outer listener.
            SqlServerLocalDbCheckerService.ProgressChangedCommand = new HotCommand<OperationProgress>(progress =>
            {
                CheckerProgress = progress;
                ProgressChangedCommand?.Execute(progress);
            });

            return SqlServerLocalDbCheckerService.Check();
        }

        public override async Task<bool> DownloadAsync(CancellationToken token)
        {
            // This await is outside the try block, so exceptions from the base step propagate to
            // the caller.
            await base.DownloadAsync(token);

            var result = false;

            try
            {
                var downloadLink = this.EnvironmentService.Is64BitOperatingSystem()
                    ? RequirementsInstallersConfiguration.SqlServerLocalDbX64
                    : RequirementsInstallersConfiguration.SqlServerLocalDbX86;

                CheckerProgress = ReportStarted(2, $"Start downloading '{downloadLink}'");
                // The local path is the working directory plus the link's last segment. For
                // example, a link ending in /localdb.zip is saved as localdb.zip there.
                var downloadedFilePath = Path.Combine(Installer.WorkingDirectory, Path.GetFileName(downloadLink));
                // An existing file is reused without checking its content. Only this branch sets
                // SetupFilePath.
                if (File.Exists(downloadedFilePath))
                {
                    CheckerProgress = ReportCompleted("Requirement setup file exists.");
                    SetupFilePath = downloadedFilePath;
                    DownloadedFiles.Add(downloadedFilePath);
                    result = true;
                    return result;
                }

                var input = new DownloadFileInput
                {
                    DownloadLink = downloadLink,
                    DownloadedFilePath = downloadedFilePath
                };

                DownloadFileService.ProgressChangedCommand = new HotCommand<OperationProgress>(progress =>
                {
                    CheckerProgress = progress;
                    ProgressChangedCommand?.Execute(progress);
                });

                CheckerProgress = ReportProgress($"Downloading {downloadLink}");
                var downloadResult = await DownloadFileService.DownloadAsync(input, token);
                // Success comes from the returned progress. Otherwise the failure text appends the
                // downloader's last RawMessage, which the callback above copied into
                // CheckerProgress.
                if (downloadResult.Progress.Completed)
                {
                    CheckerProgress = ReportCompleted("Setup File Downloaded successfully.");
                    DownloadedFiles.Add(downloadResult.DownloadedFilePath);
                    result = true;
                    return result;
                }

                CheckerProgress = ReportInternalFailureOccured(
                    $"Installation failed due to downloader failed to download the setup. {CheckerProgress.RawMessage}");
            }
            catch (Exception ex)
            {
                // Cancellation that surfaces as an exception also ends here, returning false.
                CheckerProgress = ReportException(ex, $"Sql Server LocalDb Engine downloading failed. {CheckerProgress.RawMessage}");
                result = false;
            }

            return result;
        }

        public override async Task<bool> InstallAsync(CancellationToken token)
        {
            await base.InstallAsync(token);

            var result = false;

            // Both the registry cleanup and the install are skipped when the user lacks
            // administrator rights, and false is returned.
            if (DoesUserHaveAdministratorPrivilege())
            {
                try
                {
                    CheckerProgress = ReportStarted(3, "Start installing...");

                    // Takes the first recorded path. A missing list, an empty list or a deleted
                    // file leads to the not-found report.
                    var downloadedFilePath = DownloadedFiles?.FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(downloadedFilePath) && File.Exists(downloadedFilePath))
                    {
                        // The cleanup runs before extraction and whether or not the unzip then
                        // succeeds. A run that fails later can therefore leave the old registry
                        // tree removed with nothing installed in its place.
                        CleanupRegistryKey();

                        ZipService.ProgressChangedCommand = new HotCommand<OperationProgress>(progress =>
                        {
                            CheckerProgress = progress;
                            ProgressChangedCommand?.Execute(progress);
                        });

                        var input = new UnzipInput
                        {
                            SourceFilePath = downloadedFilePath,
                            DestinationDirectory = Installer.WorkingDirectory,
                            Password = DownloadedSetupFilePassword
                        };
                        var unzipResult = await ZipService.UnZipAsync(input, token);
                        if (unzipResult.Progress.Completed)
                        {
                            // Keeps only files whose name without extension equals sqllocaldb,
                            // ignoring case. For example, SqlLocalDB.msi matches but
                            // SqlLocalDB_x64.msi does not. If nothing matches, no setup runs and
                            // the result stays false with no failure report. Several matches with
                            // different extensions each run.
                            foreach (var unzippedFile in unzipResult.UnzippedFiles.Where(x => 
                                string.Equals(Path.GetFileNameWithoutExtension(x), "sqllocaldb", StringComparison.CurrentCultureIgnoreCase)))
                            {
                                InstallerService.ProgressChangedCommand = new HotCommand<OperationProgress>(progress =>
                                {
                                    CheckerProgress = progress;
                                    ProgressChangedCommand?.Execute(progress);
                                });

                                var setupInput = new SetupInstallerInput
                                {
                                    Category = Name,
                                    FilePath = unzippedFile,
                                    ProcessStartInfo = SetupInstallerProcessStartInfo.GetLocalDbInstallerProcessStartInfo(unzippedFile)
                                };
                                var setupResult = await InstallerService.InstallAsync(setupInput, token);
                                if (setupResult.Progress.Completed)
                                {
                                    CheckerProgress = ReportCompleted("Setup File installed successfully.");
                                    result = true;
                                }
                                else
                                {
                                    CheckerProgress =
                                        ReportInternalFailureOccured(
                                            $"Installation failed, could not install setup file. {CheckerProgress.RawMessage}");
                                    result = false;
                                    // The first failed setup ends the loop, leaving any remaining
                                    // matches uninstalled and the result false.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            CheckerProgress = ReportInternalFailureOccured(
                                $"Installation failed, could not unzip the downloaded setup file. {CheckerProgress.RawMessage}");
                        }
                    }
                    else
                    {
                        CheckerProgress =
                            ReportInternalFailureOccured(
                                $"Installation failed due to setup file path not found. {CheckerProgress.RawMessage}");
                    }
                }
                catch (Exception ex)
                {
                    // Also catches exceptions from CleanupRegistryKey, for example when the
                    // registry key cannot be opened for writing.
                    CheckerProgress = ReportException(ex, $"Sql Server LocalDb Engine installation failed. {CheckerProgress.RawMessage}");
                    result = false;
                }
            }

            return result;
        }

        public override async Task SaveInstallerLogsAsync()
        {
            await base.SaveInstallerLogsAsync();
            // Combines the checker's history (null if Check never ran) with this installer's own
            // history under a fixed label.
            await SaveInstallerLogsAsync("SqlServerLocalDbInstaller", SqlServerLocalDbCheckerService?.GetHistory(), GetHistory());
        }

        /// <summary>
        /// Deletes HKLM\Software\Microsoft\Microsoft SQL Server Local DB and everything below it.
        /// OpenSubKey returns null for a missing key, so the null-conditional chain turns an absent
        /// Software or Microsoft key into a no-op. Passing false to DeleteSubKeyTree likewise
        /// avoids an exception when the LocalDb key itself is absent. The progress message is
        /// reported even when nothing was deleted.
        /// </summary>
        private void CleanupRegistryKey()
        {
            var key = Registry.LocalMachine.OpenSubKey("Software", true)?.OpenSubKey("Microsoft", true);
            key?.DeleteSubKeyTree("Microsoft SQL Server Local DB", false);

            CheckerProgress = ReportProgress("LocalDb registry cleaned");
        }
    }
}
