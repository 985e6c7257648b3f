/*
 * Installs the .NET 3.5 and 4.0 prerequisites in three phases that share state held by the
 * Installer base class. Check resolves a checker service from the container and relays its
 * progress. DownloadAsync fetches the 3.5 package and then the 4.0 package into WorkingDirectory,
 * reusing files already there and appending each path to DownloadedFiles. InstallAsync unzips
 * every listed archive and runs each extracted setup with .NET-specific start info. Every
 * service's progress is copied into CheckerProgress and forwarded to ProgressChangedCommand, so
 * failure messages can end with the last service message; DownloadAsync must run before
 * InstallAsync.
 */
namespace TRACC.RequirementsInstaller.Installers
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Autofac;

    using Privora.Corelib.Common.HotBase;
    using Privora.Corelib.Services.Operations;
    using Privora.TRACC.Services.RequirementsChecker;

    using Prism.Commands;

    /// <summary>
    /// DotNet Installer
    /// </summary>
    public class DotNetInstaller : Installer
    {
        #region Constructors

        /// <summary>
        /// Supplies the label this installer is constructed with in the base class.
        /// </summary>
        public DotNetInstaller()
            : base(".Net Installer")
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the DotNet Checker Service.
        /// </summary>
        /// <value>
        /// The DotNet Checker Service.
        /// </value>
        protected IDotNetCheckerService DotNetCheckerService { get; set; }

        #endregion

        #region ICheckerService implementation

        /// <inheritdoc/>
        public override bool Check()
        {
            // A fresh checker is resolved on every call and kept in the property so
            // SaveInstallerLogsAsync can read its history; before the first Check the property is
            // null.
            this.DotNetCheckerService = this.Container.Resolve<IDotNetCheckerService>();
            // The callback copies each checker update into CheckerProgress and relays it to this
            // installer's own command; the ?. skips relaying when no command is set.
            this.DotNetCheckerService.ProgressChangedCommand = new HotCommand<OperationProgress>(
                (progress) =>
                    {
                        this.CheckerProgress = progress;
                        ((DelegateCommand<OperationProgress>)this.ProgressChangedCommand)?.Execute(progress);
                    });

            // The result comes straight from the checker; this class adds no checks of its own.
            return this.DotNetCheckerService.Check();
        }

        #endregion

        #region IInstaller Implementation

        /// <inheritdoc/>
        public override async Task<bool> DownloadAsync(CancellationToken token)
        {
            await base.DownloadAsync(token);

            // 3.5 is fetched first and 4.0 only if 3.5 succeeded, so a failed 3.5 download returns
            // false with nothing tried for 4.0; on success DownloadedFiles gains the 3.5 path and
            // then the 4.0 path for InstallAsync.
            var result = await this.DownloadNet35Async(token);
            if (result)
            {
                result = await this.DownloadNet40Async(token);
            }

            return result;
        }

        /// <inheritdoc/>
        public override async Task<bool> InstallAsync(CancellationToken token)
        {
            await base.InstallAsync(token);

            var result = false;

            // Without administrator rights the method returns false before it reports any progress
            // of its own.
            if (!this.DoesUserHaveAdministratorPrivilege())
            {
                return result;
            }

            try
            {
                this.CheckerProgress = this.ReportStarted(3, "Start installing...");

                // Every listed path must be non-blank and exist before anything is unzipped, so
                // one missing archive fails the whole install. An empty list passes All vacuously,
                // the loop does nothing and result stays false.
                if (this.DownloadedFiles != null
                    && this.DownloadedFiles.All(x => !string.IsNullOrWhiteSpace(x) && File.Exists(x)))
                {
                    foreach (var downloadedFile in this.DownloadedFiles)
                    {
                        // The zip service's callback is rebound for each archive so its progress
                        // lands in CheckerProgress; the unzip failure message below then ends with
                        // that service's last RawMessage.
                        this.ZipService.ProgressChangedCommand = new HotCommand<OperationProgress>(
                            (progress) =>
                                {
                                    this.CheckerProgress = progress;
                                    ((DelegateCommand<OperationProgress>)this.ProgressChangedCommand)?.Execute(progress);
                                });
                        // Archives are extracted into the same WorkingDirectory they were
                        // downloaded to, using the password held by the base class.
                        var unzipInput = new UnzipInput
                                             {
                                                 SourceFilePath = downloadedFile,
                                                 DestinationDirectory = WorkingDirectory,
                                                 Password = this.DownloadedSetupFilePassword
                                             };
                        var unzipResult = await this.ZipService.UnZipAsync(unzipInput, token);
                        // Only a Completed progress counts as a successful extraction; anything
                        // else goes to the failure branch.
                        if (unzipResult.Progress.Completed)
                        {
                            // Each extracted file is run as a setup in turn. result becomes true
                            // after a success and is not reset, so archives [A, B] where A
                            // installs one file and B extracts no files still end with true.
                            foreach (var unzippedFile in unzipResult.UnzippedFiles)
                            {
                                this.InstallerService.ProgressChangedCommand = new HotCommand<OperationProgress>(
                                    (progress) =>
                                        {
                                            this.CheckerProgress = progress;
                                            ((DelegateCommand<OperationProgress>)this.ProgressChangedCommand)?.Execute(
                                                progress);
                                        });
                                // GetDotNetInstallerProcessStartInfo builds the process settings
                                // for this file, and the installer's Name is passed as the
                                // category.
                                var setupInstallerInput = new SetupInstallerInput
                                                              {
                                                                  Category = this.Name,
                                                                  FilePath = unzippedFile,
                                                                  ProcessStartInfo =
                                                                      SetupInstallerProcessStartInfo
                                                                          .GetDotNetInstallerProcessStartInfo(
                                                                              unzippedFile)
                                                              };

                                var setupInstallerResult = await this.InstallerService.InstallAsync(
                                                               setupInstallerInput,
                                                               token);
                                if (setupInstallerResult.Progress.Completed)
                                {
                                    this.CheckerProgress =
                                        this.ReportCompleted("Setup File installed successfully.");
                                    result = true;
                                }
                                else
                                {
                                    // The first failed setup ends the whole method at once,
                                    // skipping any remaining files and archives; RawMessage here
                                    // is the installer service's last report.
                                    this.CheckerProgress = this.ReportInternalFailureOccured(
                                        "Installation failed, could not install setup file. "
                                        + this.CheckerProgress.RawMessage);
                                    result = false;
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            // A failed extraction leaves the archive loop with break, and the
                            // method returns false; setups already run are not undone here.
                            this.CheckerProgress = this.ReportInternalFailureOccured(
                                "Installation failed, could not unzip the downloaded setup file. "
                                + this.CheckerProgress.RawMessage);
                            result = false;
                            break;
                        }
                    }
                }
                else
                {
                    // CheckerProgress still holds the start report set above, so its text is what
                    // gets appended; result stays false.
                    this.CheckerProgress =
                        this.ReportInternalFailureOccured(
                            "Installation failed due to setup file/s not found. "
                            + this.CheckerProgress.RawMessage);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the services or the file checks becomes a reported failure
                // and a false result instead of propagating to the caller.
                this.CheckerProgress = this.ReportException(
                    ex,
                    ".Net installation failed. " + this.CheckerProgress.RawMessage);
                result = false;
            }

            return result;
        }

        /// <inheritdoc/>
        public override async Task SaveInstallerLogsAsync()
        {
            await base.SaveInstallerLogsAsync();
            // Saves logs under the class name, pairing the checker's history, which is null if
            // Check never ran, with this installer's own history.
            await this.SaveInstallerLogsAsync(
                nameof(DotNetInstaller),
                this.DotNetCheckerService?.GetHistory(),
                this.GetHistory());
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Downloads the Net3.5 Setup File.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>A promise of the operation.</returns>
        protected virtual async Task<bool> DownloadNet35Async(CancellationToken token)
        {
            var result = false;

            try
            {
                // The link is read from configuration and its last path segment names the local
                // file: a link ending in /net35.zip is saved as WorkingDirectory\net35.zip.
                var downloadLink = RequirementsInstallersConfiguration.DotNet35;
                this.CheckerProgress = this.ReportStarted(2, $"Start downloading '{downloadLink}'");
                var downloadedFilePath = Path.Combine(
                    WorkingDirectory,
                    Path.GetFileName(downloadLink));

                // An existing file with that name is reused and nothing is downloaded; only this
                // branch sets SetupFilePath.
                if (File.Exists(downloadedFilePath))
                {
                    this.CheckerProgress = this.ReportCompleted("Requirement setup file exists.");
                    this.SetupFilePath = downloadedFilePath;
                    this.DownloadedFiles.Add(downloadedFilePath);
                    result = true;
                    return result;
                }

                var downloadFileInput = new DownloadFileInput
                                            {
                                                DownloadLink = downloadLink,
                                                DownloadedFilePath = downloadedFilePath
                                            };

                // Rebinding the download service's callback routes its progress into
                // CheckerProgress, so the failure message below ends with the downloader's last
                // RawMessage.
                this.DownloadFileService.ProgressChangedCommand = new HotCommand<OperationProgress>(
                    (progress) =>
                        {
                            this.CheckerProgress = progress;
                            ((DelegateCommand<OperationProgress>)this.ProgressChangedCommand)?.Execute(progress);
                        });
                this.CheckerProgress = this.ReportProgress("Downloading " + downloadLink);
                var downloadFileResult = await this.DownloadFileService.DownloadAsync(downloadFileInput, token);
                if (downloadFileResult.Progress.Completed)
                {
                    this.CheckerProgress = this.ReportCompleted("Setup File Downloaded successfully.");
                    // The path recorded is the one the service reports, which InstallAsync later
                    // checks with File.Exists.
                    this.DownloadedFiles.Add(downloadFileResult.DownloadedFilePath);
                    result = true;
                    return result;
                }

                // Reached only when the download returned without Completed; result stays false.
                this.CheckerProgress = this.ReportInternalFailureOccured(
                    "Installation failed due to downloader failed to download the setup. " + this.CheckerProgress.RawMessage);
            }
            catch (Exception ex)
            {
                // Exceptions, such as one from the download service, become a reported failure and
                // false, so DownloadAsync stops before trying 4.0.
                this.CheckerProgress = this.ReportException(
                    ex,
                    ".Net 3.5 downloading failed. " + this.CheckerProgress.RawMessage);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Same steps as DownloadNet35Async using the 4.0 link; it runs only after the 3.5 download
        /// succeeded, so its path is appended after the 3.5 path.
        /// </summary>
        protected virtual async Task<bool> DownloadNet40Async(CancellationToken token)
        {
            var result = false;

            try
            {
                var downloadLink = RequirementsInstallersConfiguration.DotNet40;
                this.CheckerProgress = this.ReportStarted(2, $"Start downloading '{downloadLink}'");
                var downloadedFilePath = Path.Combine(
                    WorkingDirectory,
                    Path.GetFileName(downloadLink));

                if (File.Exists(downloadedFilePath))
                {
                    this.CheckerProgress = this.ReportCompleted("Requirement setup file exists.");
                    this.SetupFilePath = downloadedFilePath;
                    this.DownloadedFiles.Add(downloadedFilePath);
                    result = true;
                    return result;
                }

                var downloadFileInput = new DownloadFileInput
                                            {
                                                DownloadLink = downloadLink,
                                                DownloadedFilePath = downloadedFilePath
                                            };

                this.DownloadFileService.ProgressChangedCommand = new HotCommand<OperationProgress>(
                    (progress) =>
                        {
                            this.CheckerProgress = progress;
                            ((DelegateCommand<OperationProgress>)this.ProgressChangedCommand)?.Execute(progress);
                        });
                this.CheckerProgress = this.ReportProgress("Downloading " + downloadLink);
                var downloadFileResult = await this.DownloadFileService.DownloadAsync(downloadFileInput, token);
                if (downloadFileResult.Progress.Completed)
                {
                    this.CheckerProgress = this.ReportCompleted("Setup File Downloaded successfully.");
                    this.DownloadedFiles.Add(downloadFileResult.DownloadedFilePath);
                    result = true;
                    return result;
                }

                this.CheckerProgress = this.ReportInternalFailureOccured(
                    "Installation failed due to downloader failed to download the setup. " + this.CheckerProgress.RawMessage);
            }
            catch (Exception ex)
            {
                // The message names 4.0 so the log shows which of the two downloads failed.
                this.CheckerProgress = this.ReportException(
                    ex,
                    ".Net 4.0 downloading failed. " + this.CheckerProgress.RawMessage);
                result = false;
            }

            return result;
        }
        #endregion
    }
}
