/*
 * Fetches and installs the TRACC requirement in two steps that share state through the base
 * installer. DownloadAsync picks the x64 or x86 package by operating-system bitness, then either
 * reuses a copy already in the working directory or downloads it, and records the path in
 * DownloadedFiles. InstallAsync needs administrator rights; it unzips the first recorded file into
 * the working directory with the configured password and runs each extracted Setup_x64 or
 * Setup_x86 executable elevated. Progress from the download, zip and installer services is copied
 * into CheckerProgress and forwarded through ProgressChangedCommand.
 */
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Operations;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TRACC.RequirementsInstaller.Installers
{
    public class TRACCInstaller : Installer
    {
        public TRACCInstaller() : base("TRACC Installer")
        {
        }

        public override async Task<bool> DownloadAsync(CancellationToken token)
        {
            await base.DownloadAsync(token);
            bool result = false;
            try
            {
                // The configured value serves both as the download link and, through
                // Path.GetFileName, as the local file name.
                var filename = EnvironmentService.Is64BitOperatingSystem() ? RequirementsInstallersConfiguration.TRACCInstallerX64 : RequirementsInstallersConfiguration.TRACCInstallerX86;
                CheckerProgress = ReportStarted(2d, $"Start downloading '{filename}'");

                var downloadedPath = Path.Combine(WorkingDirectory, Path.GetFileName(filename));
                // A file of that name already present is accepted without checking its contents,
                // and no download happens.
                if (File.Exists(downloadedPath))
                {
                    CheckerProgress = ReportCompleted($"Requirement setup file exists.");
                    SetupFilePath = downloadedPath;
                    DownloadedFiles.Add(downloadedPath);
                    result = true;
                    return result;
                }

                var input = new DownloadFileInput()
                {
                    DownloadLink = filename,
                    DownloadedFilePath = downloadedPath
                };

                // Assigning here replaces the service's previous progress handler rather than
                // adding to it.
                DownloadFileService.ProgressChangedCommand = new HotCommand<OperationProgress>((progress) =>
                {
                    CheckerProgress = progress;
                    ProgressChangedCommand?.Execute(progress);
                });

                CheckerProgress = ReportProgress($"Downloading {filename}");

                DownloadFileResult download = await DownloadFileService.DownloadAsync(input, token);

                // On failure, CheckerProgress still holds the downloader's last report, so its
                // RawMessage is appended to the failure text.
                if (download.Progress.Completed)
                {
                    CheckerProgress = ReportCompleted($"Setup File Downloaded successfully.");
                    DownloadedFiles.Add(download.DownloadedFilePath);
                    result = true;
                    return result;
                }
                else
                    CheckerProgress = ReportInternalFailureOccured($"Installation failed due to downloader failed to download the setup. {CheckerProgress.RawMessage}");
            }
            catch (Exception ex)
            {
                // Exceptions are reported and turned into a false result instead of propagating to
                // the caller.
                CheckerProgress = ReportException(ex, $"TRACC installation file downloading failed. {CheckerProgress.RawMessage}");
                result = false;
            }
            // The method reaches this line with false after a reported download failure or an
            // exception.
            return result;
        }

        public override async Task<bool> InstallAsync(CancellationToken token)
        {
            await base.InstallAsync(token);
            bool result = false;

            // Without administrator rights the method returns false without reporting any
            // progress.
            if (DoesUserHaveAdministratorPrivilege())
            {
                try
                {
                    CheckerProgress = ReportStarted(3d, $"Start installing...");
                    // Only the first recorded file is unzipped. When DownloadedFiles is null or
                    // empty the path is null, and the not-found failure is reported.
                    var setupFilePath = DownloadedFiles?.FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(setupFilePath) && File.Exists(setupFilePath))
                    {
                        ZipService.ProgressChangedCommand = new HotCommand<OperationProgress>((progress) =>
                        {
                            CheckerProgress = progress;
                            ProgressChangedCommand?.Execute(progress);
                        });
                        var unzipInput = new UnzipInput()
                        {
                            SourceFilePath = setupFilePath,
                            DestinationDirectory = WorkingDirectory,
                            Password = DownloadedSetupFilePassword
                        };
                        UnzipResult unzip = await ZipService.UnZipAsync(unzipInput, token);
                        if (unzip.Progress.Completed)
                        {
                            // Files match by name without extension, ignoring case: on a 64-bit
                            // system 'setup_X64.exe' qualifies and 'Setup_x86.exe' is skipped. If
                            // nothing matches, the loop never runs and the method returns false
                            // with no failure reported.
                            foreach (var exe in unzip.UnzippedFiles.Where(x => string.Equals(Path.GetFileNameWithoutExtension(x), $"Setup_x{ (EnvironmentService.Is64BitOperatingSystem() ? "64" : "86")}", StringComparison.CurrentCultureIgnoreCase)))
                            {
                                InstallerService.ProgressChangedCommand = new HotCommand<OperationProgress>((progress) =>
                                {
                                    CheckerProgress = progress;
                                    ProgressChangedCommand?.Execute(progress);
                                });
                                // The 'runas' verb asks Windows to start the setup elevated, and
                                // ErrorDialog shows the system error dialog if the process cannot
                                // start.
                                var installInput = new SetupInstallerInput()
                                {
                                    Category = Name,
                                    FilePath = exe,
                                    ProcessStartInfo = new System.Diagnostics.ProcessStartInfo
                                    {
                                        Verb = "runas",
                                        ErrorDialog = true,
                                        FileName = exe
                                    }
                                };
                                bool install = (await InstallerService.InstallAsync(installInput, token)).Progress.Completed;
                                // Success on one executable sets the result, but a later failure
                                // returns false at once, so true means every matching setup
                                // succeeded.
                                if (install)
                                {
                                    CheckerProgress = ReportCompleted($"Setup File installed successfully.");
                                    result = true;
                                }
                                else
                                {
                                    CheckerProgress = ReportInternalFailureOccured($"Installation failed, could not install setup file. {CheckerProgress.RawMessage}");
                                    result = false;
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            CheckerProgress = ReportInternalFailureOccured($"Installation failed, could not unzip the downloaded setup file. {CheckerProgress.RawMessage}");
                            return result;
                        }
                    }
                    else
                        CheckerProgress = ReportInternalFailureOccured($"Installation failed due to setup file path not found. {CheckerProgress.RawMessage}");
                }
                catch (Exception ex)
                {
                    CheckerProgress = ReportException(ex, $"TRACC installation failed. {CheckerProgress.RawMessage}");
                    result = false;
                }
            }
            return result;
        }
    }
}
