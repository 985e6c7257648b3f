/*
 * Installs the GeoCoder engine in three phases that share state held by the Installer base class.
 * Check resolves a checker service and relays its progress. DownloadAsync places one configured
 * package in WorkingDirectory, reusing an existing file, and appends its path to DownloadedFiles.
 * InstallAsync unzips only the first listed file and runs each extracted file with InstallShield
 * start info. Progress from every service is copied into CheckerProgress and forwarded to
 * ProgressChangedCommand, so failure messages can end with the service's last RawMessage;
 * DownloadAsync must run before InstallAsync.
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
    /// GeoCoder Installer
    /// </summary>
    public class GeoCoderInstaller : Installer
    {
        #region Constructors

        public GeoCoderInstaller()
            : base("GeoCoder Engine Installer")
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the GeoCoder Checker Service.
        /// </summary>
        /// <value>
        /// The GeoCoder Checker Service.
        /// </value>
        protected IGeoCoderCheckerService GeoCoderCheckerService { get; set; }

        #endregion

        #region ICheckerService implementation

        /// <inheritdoc/>
        public override bool Check()
        {
            // Resolved anew on each call and stored so SaveInstallerLogsAsync can read its
            // history; until Check runs the property is null.
            this.GeoCoderCheckerService = this.Container.Resolve<IGeoCoderCheckerService>();
            // Each checker update is copied into CheckerProgress and forwarded to this installer's
            // command; the ?. skips forwarding when no command is set.
            this.GeoCoderCheckerService.ProgressChangedCommand = new HotCommand<OperationProgress>(
                (progress) =>
                    {
                        this.CheckerProgress = progress;
                        ((DelegateCommand<OperationProgress>)this.ProgressChangedCommand)?.Execute(progress);
                    });

            return this.GeoCoderCheckerService.Check();
        }

        #endregion

        #region IInstaller Implementation

        /// <inheritdoc/>
        public override async Task<bool> DownloadAsync(CancellationToken token)
        {
            await base.DownloadAsync(token);

            var result = false;

            try
            {
                // The local name is the last segment of the configured link, so a link ending in
                // /geo.zip becomes WorkingDirectory\geo.zip.
                var downloadLink = RequirementsInstallersConfiguration.GeoCoder;
                this.CheckerProgress = this.ReportStarted(2, $"Start downloading '{downloadLink}'");
                var downloadedFilePath = Path.Combine(
                    WorkingDirectory,
                    Path.GetFileName(downloadLink));

                // A file already present is reused without downloading; only this branch also sets
                // SetupFilePath.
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

                // Routes the downloader's progress into CheckerProgress so the failure message
                // below can append its last RawMessage.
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
                    // Appends the reported path; InstallAsync takes the first entry, so a path
                    // added to DownloadedFiles earlier would be the one installed.
                    this.DownloadedFiles.Add(downloadFileResult.DownloadedFilePath);
                    result = true;
                    return result;
                }

                // Reached when the download ended without Completed; result stays false.
                this.CheckerProgress = this.ReportInternalFailureOccured(
                    "Installation failed due to downloader failed to download the setup. " + this.CheckerProgress.RawMessage);
            }
            catch (Exception ex)
            {
                // Any exception becomes a reported failure and false rather than propagating.
                this.CheckerProgress = this.ReportException(
                    ex,
                    "GeoCoder Engine downloading failed. " + this.CheckerProgress.RawMessage);
                result = false;
            }

            return result;
        }

        /// <inheritdoc/>
        public override async Task<bool> InstallAsync(CancellationToken token)
        {
            await base.InstallAsync(token);

            var result = false;

            // Without administrator rights the method returns false before reporting any progress
            // of its own.
            if (!this.DoesUserHaveAdministratorPrivilege())
            {
                return result;
            }

            try
            {
                this.CheckerProgress = this.ReportStarted(3, "Start installing...");
                // Only the first entry is installed; ?. and FirstOrDefault yield null for a null
                // or empty list, which the check below turns into the not-found failure.
                var setupFilePath = this.DownloadedFiles?.FirstOrDefault();
                if (!string.IsNullOrWhiteSpace(setupFilePath) && File.Exists(setupFilePath))
                {
                    // Rebound so the zip service's progress reaches CheckerProgress, whose
                    // RawMessage the unzip failure message appends.
                    this.ZipService.ProgressChangedCommand = new HotCommand<OperationProgress>(
                        (progress) =>
                            {
                                this.CheckerProgress = progress;
                                ((DelegateCommand<OperationProgress>)this.ProgressChangedCommand)?.Execute(progress);
                            });
                    var unzipInput = new UnzipInput
                                         {
                                             SourceFilePath = setupFilePath,
                                             DestinationDirectory = WorkingDirectory,
                                             Password = this.DownloadedSetupFilePassword
                                         };
                    var unzipResult = await this.ZipService.UnZipAsync(unzipInput, token);
                    // Only a Completed progress counts as a successful extraction.
                    if (unzipResult.Progress.Completed)
                    {
                        // Extracted files run in order; a failed setup sets result false and break
                        // skips the rest, while zero extracted files leave result false.
                        foreach (var unzippedFile in unzipResult.UnzippedFiles)
                        {
                            this.InstallerService.ProgressChangedCommand = new HotCommand<OperationProgress>(
                                (progress) =>
                                    {
                                        this.CheckerProgress = progress;
                                        ((DelegateCommand<OperationProgress>)this.ProgressChangedCommand)?.Execute(
                                            progress);
                                    });
                            // InstallShield process settings are built for each file, with the
                            // installer's Name as the category.
                            var setupInstallerInput = new SetupInstallerInput
                                                          {
                                                              Category = this.Name,
                                                              FilePath = unzippedFile,
                                                              ProcessStartInfo =
                                                                  SetupInstallerProcessStartInfo
                                                                      .GetInstallShieldInstallerProcessStartInfo(
                                                                          unzippedFile)
                                                          };

                            var setupInstallerResult = await this.InstallerService.InstallAsync(
                                                           setupInstallerInput,
                                                           token);
                            // result becomes true after each success, so with no failure it ends
                            // true once at least one file has run.
                            if (setupInstallerResult.Progress.Completed)
                            {
                                this.CheckerProgress =
                                    this.ReportCompleted("Setup File installed successfully.");
                                result = true;
                            }
                            else
                            {
                                this.CheckerProgress = this.ReportInternalFailureOccured(
                                    "Installation failed, could not install setup file. "
                                    + this.CheckerProgress.RawMessage);
                                result = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // An unzip failure leaves result false; the message carries the zip
                        // service's last RawMessage.
                        this.CheckerProgress = this.ReportInternalFailureOccured(
                            "Installation failed, could not unzip the downloaded setup file. "
                            + this.CheckerProgress.RawMessage);
                    }
                }
                else
                {
                    // CheckerProgress still holds the start report here, so its text is appended.
                    this.CheckerProgress = this.ReportInternalFailureOccured(
                        "Installation failed due to setup file path not found. "
                        + this.CheckerProgress.RawMessage);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from unzipping or installing become a reported failure and false.
                this.CheckerProgress = this.ReportException(
                    ex,
                    "GeoCoder Engine installation failed. " + this.CheckerProgress.RawMessage);
                result = false;
            }

            return result;
        }

        /// <inheritdoc/>
        public override async Task SaveInstallerLogsAsync()
        {
            await base.SaveInstallerLogsAsync();
            // Saves logs under the class name, pairing the checker's history, null if Check never
            // ran, with this installer's own history.
            await this.SaveInstallerLogsAsync(
                nameof(GeoCoderInstaller),
                this.GeoCoderCheckerService?.GetHistory(),
                this.GetHistory());
        }

        #endregion
    }
}
