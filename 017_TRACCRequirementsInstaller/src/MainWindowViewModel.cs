/*
 * Drives the requirements installer window. One view model owns an installer object for each
 * prerequisite, plus one for the main application, and exposes a check command and an install
 * command for each. A check or install clears that installer's history, runs it, then calls
 * SaveLogs. SaveLogs writes the installers' logs, bundles them with a per-user data folder into a
 * timestamped zip, and can show a feedback dialog. Busy and Free wrap each operation, and the
 * commands can run only while IsBusy is false. Registry values under HKLM\Software decide whether
 * the main-application button is shown and whether it installs or uninstalls.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Privora.Corelib.Common.Extensions;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Operations;
using Microsoft.Win32;
using Prism.Commands;
using TRACC.RequirementsInstaller.Installers;
using Process = System.Diagnostics.Process;

namespace TRACC.RequirementsInstaller
{
    /// <summary>
    /// View model for MainWindow. It holds one installer object per prerequisite and routes every
    /// check, install and log-export action through the same Busy, work, SaveLogs, Free sequence.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase
    {
        #region  Fields

        /// <summary>
        /// Each installer field is created once in the constructor and reused for every check,
        /// install and log save. ClearHistory must be called before each new run so its logs
        /// describe only that run.
        /// </summary>
        private AccessConnectivityEngineInstaller _accessConnectivityEngineInstaller;
        private DotNetInstaller _dotNetInstaller;
        private GeoCoderInstaller _geoCoderInstaller;
        private string _operationMessage;
        private SqlServerExpressInstaller _sqlServerExpressInstaller;
        private SqlServerLocalDbInstaller _sqlServerLocalDbInstaller;
        /// <summary>
        /// Never used by RunCheckers. It is used only by the install/uninstall path in
        /// OnInstallTRACCCommandExecuted.
        /// </summary>
        private TRACCInstaller _traccInstaller;
      
        /// <summary>
        /// Either "Install TRACC" or "Uninstall TRACC". OnInstallTRACCCommandExecuted inspects this
        /// text to choose its branch, so the wording matters.
        /// </summary>
        private string _traccInstallerTitle;
        /// <summary>
        /// Collapsed when the running executable sits in the same folder as the registered
        /// InstallerPath, otherwise Visible.
        /// </summary>
        private Visibility _installTraccButtonVisibility;
        #endregion

        #region  Constructors

        /// <summary>
        /// Creates its own MainWindow and binds it to this instance. It then builds the installers,
        /// giving each the base class's CurrentVersion. Next it decides whether the
        /// install-main-application button is visible. Finally it wires up the commands.
        /// </summary>
        public MainWindowViewModel()
            : base(new MainWindow())
        {
            SetViewDataContext(this);
            // The blur overlay starts hidden. SaveLogs shows it only while the modal feedback
            // dialog is open.
            BlurVisibility = Visibility.Collapsed;
            AccessConnectivityEngineInstaller = new AccessConnectivityEngineInstaller
                                                { CurrentVersion = CurrentVersion };
            DotNetInstaller = new DotNetInstaller { CurrentVersion = CurrentVersion };
            GeoCoderInstaller = new GeoCoderInstaller { CurrentVersion = CurrentVersion };
            SqlServerLocalDbInstaller = new SqlServerLocalDbInstaller { CurrentVersion = CurrentVersion };
            SqlServerExpressInstaller = new SqlServerExpressInstaller { CurrentVersion = CurrentVersion };
            TRACCInstaller = new TRACCInstaller { CurrentVersion = CurrentVersion };
            // Every command is gated on !IsBusy and re-evaluates when IsBusy changes. While one
            // operation runs, every other button is disabled, which prevents two installers from
            // touching the shared logs folder at once.
            CheckAccessConnectivityCommand = new HotCommand(async () => await OnCheckAccessConnectivityCommandExecuted(),
                                                            () => !IsBusy).ObservesProperty(() => IsBusy);

            CheckDotNetCommand = new HotCommand(async () => await OnCheckDotNetCommandExecuted(),
                                                () => !IsBusy).ObservesProperty(() => IsBusy);

            CheckGeoCoderCommand = new HotCommand(async () => await OnCheckGeoCoderCommandExecuted(),
                                                  () => !IsBusy).ObservesProperty(() => IsBusy);

            CheckSqlExpressCommand = new HotCommand(async () => await OnCheckSqlExpressCommandExecuted(),
                                                    () => !IsBusy).ObservesProperty(() => IsBusy);

            CheckSqlLocalDbCommand = new HotCommand(async () => await OnCheckSqlLocalDbCommandExecuted(),
                                                    () => !IsBusy).ObservesProperty(() => IsBusy);

            InstallAccessConnectivityCommand = new HotCommand(async () => await OnInstallAccessConnectivityCommandExecuted(),
                                                              () => !IsBusy).ObservesProperty(() => IsBusy);

            InstallDotNetCommand = new HotCommand(async () => await OnInstallDotNetCommandExecuted(),
                                                  () => !IsBusy).ObservesProperty(() => IsBusy);

            InstallGeoCoderCommand = new HotCommand(async () => await OnInstallGeoCoderCommandExecuted(),
                                                    () => !IsBusy).ObservesProperty(() => IsBusy);

            InstallSqlExpressCommand = new HotCommand(async () => await OnInstallSqlExpressCommandExecuted(),
                                                      () => !IsBusy).ObservesProperty(() => IsBusy);

            InstallSqlLocalDbCommand = new HotCommand(async () => await OnInstallSqlLocalDbCommandExecuted(),
                                                      () => !IsBusy).ObservesProperty(() => IsBusy);

            SendLogsCommand = new HotCommand(async () => await OnSendLogsCommandExecute(),
                                             () => !IsBusy).ObservesProperty(() => IsBusy);
            try
            {
                // This gives the folder of the running executable, e.g.
                // "C:\Apps\Req\Installer.exe" becomes "C:\Apps\Req". If a path has no backslash,
                // LastIndexOf returns -1, Substring throws, and the catch below makes the button
                // visible.
                var installerParentDirectory = Assembly.GetExecutingAssembly().Location;
                installerParentDirectory = installerParentDirectory?.Substring(0, installerParentDirectory.LastIndexOf("\\"));
                // TRACCKey is null when the registry key is missing. In that case the path stays
                // null, never equals the executable folder, and the button is shown.
                var traccInstallerPath = TRACCKey?.GetValue("InstallerPath") as string;
                traccInstallerPath = traccInstallerPath?.Substring(0, traccInstallerPath.LastIndexOf("\\"));
                // The comparison uses ordinal string equality, so "C:\apps" and "C:\Apps" count as
                // different folders and leave the button visible.
                if (installerParentDirectory == traccInstallerPath)
                    InstallTRACCButtonVisibility = Visibility.Collapsed;
                else
                    InstallTRACCButtonVisibility = Visibility.Visible;
            }
            catch
            {
                // Any registry or path failure falls back to showing the button rather than hiding
                // it.
                InstallTRACCButtonVisibility = Visibility.Visible;
            }
            // This is a placeholder only. OnViewLoaded replaces it with the value derived from the
            // registry once the view has loaded.
            TRACCInstallerTitle = "Install TRACC";

            // This is a Prism DelegateCommand rather than a HotCommand. It uses the same !IsBusy
            // gate, so it is also disabled during any other operation.
            InstallTRACCCommand = new DelegateCommand(async () => await OnInstallTRACCCommandExecuted(),
                                                      () => !IsBusy).ObservesProperty(() => IsBusy);
        }

        #endregion

        #region  Methods

        /// <summary>
        /// Used after an install that reported success when the follow-up Check still returns
        /// false. The change is then assumed to need a restart before it can be detected.
        /// </summary>
        protected static void PromptRestartAfterInstallation()
        {
            MessageBox.Show("Please restart your system to apply changes.", "Installation completed.",
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand);
        }
        #endregion

        #region  Properties

        public ICommand CheckAccessConnectivityCommand { get; set; }
        public ICommand CheckDotNetCommand { get; set; }
        public ICommand CheckGeoCoderCommand { get; set; }
        public ICommand CheckSqlExpressCommand { get; set; }
        public ICommand CheckSqlLocalDbCommand { get; set; }
        public ICommand InstallAccessConnectivityCommand { get; set; }
        public ICommand InstallDotNetCommand { get; set; }
        public ICommand InstallGeoCoderCommand { get; set; }
        public ICommand InstallSqlExpressCommand { get; set; }
        public ICommand InstallSqlLocalDbCommand { get; set; }
        public ICommand SendLogsCommand { get; set; }

        /// <summary>
        /// Typed as DelegateCommand rather than ICommand, unlike the other commands.
        /// </summary>
        public DelegateCommand InstallTRACCCommand { get; set; }

        public AccessConnectivityEngineInstaller AccessConnectivityEngineInstaller
        {
            get => _accessConnectivityEngineInstaller;
            set => SetProperty(ref _accessConnectivityEngineInstaller, value);
        }

        public DotNetInstaller DotNetInstaller
        {
            get => _dotNetInstaller;
            set => SetProperty(ref _dotNetInstaller, value);
        }

        public GeoCoderInstaller GeoCoderInstaller
        {
            get => _geoCoderInstaller;
            set => SetProperty(ref _geoCoderInstaller, value);
        }

        public string OperationMessage
        {
            get => _operationMessage;
            set => SetProperty(ref _operationMessage, value);
        }

        public SqlServerExpressInstaller SqlServerExpressInstaller
        {
            get => _sqlServerExpressInstaller;
            set => SetProperty(ref _sqlServerExpressInstaller, value);
        }

        public SqlServerLocalDbInstaller SqlServerLocalDbInstaller
        {
            get => _sqlServerLocalDbInstaller;
            set => SetProperty(ref _sqlServerLocalDbInstaller, value);
        }

        public TRACCInstaller TRACCInstaller
        {
            get => _traccInstaller;
            set => SetProperty(ref _traccInstaller, value);
        }
        
        public string TRACCInstallerTitle
        {
            get => _traccInstallerTitle;
            set => SetProperty(ref _traccInstallerTitle, value);
        }


        #endregion

        /// <summary>
        /// Closing the main window ends the whole application, not just this view.
        /// </summary>
        protected override void OnViewClosed()
        {
            base.OnViewClosed();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// On first load the title is derived from the registry, the working directories are
        /// created, and every prerequisite checker runs silently. The window therefore opens with
        /// current status and a fresh log bundle.
        /// </summary>
        protected override async Task OnViewLoaded()
        {
            await base.OnViewLoaded();
            SetTRACCInstallerTitle();

            // Runs before RunCheckers because the checkers' logs and zips are written into these
            // directories.
            Installer.EnsureWorkingDirectoriesBeExist();
            await RunCheckers(false, View);
        }

        /// <summary>
        /// Supplies a fresh MainWindow when the base class needs a new view after the old one has
        /// closed.
        /// </summary>
        protected override void RegisterViewWhenClosed()
        {
            SetView(new MainWindow());
        }

        /// <summary>
        /// Checks every prerequisite in a fixed order, then saves one log bundle for the whole
        /// pass. It does not check TRACCInstaller. The comment argument is passed through only to
        /// the feedback dialog.
        /// </summary>
        public async Task RunCheckers(bool showFeedbackView, Window feedbackViewOwner, string comment = "")
        {
            Busy();

            // ClearHistory before Check on each installer keeps the saved logs limited to this
            // pass.
            AccessConnectivityEngineInstaller.ClearHistory();
            AccessConnectivityEngineInstaller.Check();

            DotNetInstaller.ClearHistory();
            DotNetInstaller.Check();

            GeoCoderInstaller.ClearHistory();
            GeoCoderInstaller.Check();

            SqlServerLocalDbInstaller.ClearHistory();
            SqlServerLocalDbInstaller.Check();

            SqlServerExpressInstaller.ClearHistory();
            SqlServerExpressInstaller.Check();

            // Logs are saved once, after all checks finish, so the bundle reflects the complete
            // pass.
            await SaveLogs(showFeedbackView, feedbackViewOwner, comment);

            Free();
        }


        /// <summary>
        /// Builds a nested zip in three passes. First the "*.log" files become RequirementsLogs.zip
        /// and the loose logs are deleted. Next the per-user data folder becomes UserData.zip.
        /// Last, the "*.zip" files in the logs directory become the timestamped bundle. If
        /// requested, a feedback dialog is then opened for that bundle.
        /// </summary>
        protected virtual async Task SaveLogs(bool showFeedbackView, Window feedbackViewOwner, string comment = "")
        {
            Busy();

            Installer.EnsureWorkingDirectoriesBeExist();

            // Old zips are removed first so the final "*.zip" pass does not pull earlier bundles
            // into the new one.
            DeleteZipFilesInLogsWorkingDirectory();

            // The invariant-culture timestamp has the form month/day/year hour:minute:second.
            // Slashes become "-" and colons become "_", so the file name holds no path or drive
            // separators. The space between date and time is kept.
            var zipFilePath = Installer.LogsWorkingDirectory + "\\TRACCLogs-" +
                              DateTime.Now.ToString(CultureInfo.InvariantCulture)
                                      .Replace("/", "-").Replace(":", "_") + ".zip";

            // Each installer writes its logs into the working directory before zipping starts.
            // These writes are awaited one after another, in the same order as RunCheckers.
            await AccessConnectivityEngineInstaller.SaveInstallerLogsAsync();
            await DotNetInstaller.SaveInstallerLogsAsync();
            await GeoCoderInstaller.SaveInstallerLogsAsync();
            await SqlServerLocalDbInstaller.SaveInstallerLogsAsync();
            await SqlServerExpressInstaller.SaveInstallerLogsAsync();

            using (var zipService = new ZipService())
            {
                await zipService.ZipAsync(new ZipInput
                                          {
                                              SearchPattern = "*.log",
                                              SourceDirectory = Installer.LogsWorkingDirectory,
                                              ZipFilePath = Path.Combine(Installer.LogsWorkingDirectory, "RequirementsLogs.zip")
                                          }, CancellationToken.None);
                // Loose .log files are deleted only after RequirementsLogs.zip is written. Logs
                // from this run are then not zipped again by a later SaveLogs.
                DeleteLogFilesInLogsWorkingDirectory();
            }


            using (var zipService = new ZipService())
            {
                // Collects every file in a fixed subfolder of the current user's roaming
                // application-data folder.
                await zipService.ZipAsync(new ZipInput
                                          {
                                              SearchPattern = "*.*",
                                              SourceDirectory =
                                                  Path.Combine(
                                                      Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                      "Spitfire"),
                                              ZipFilePath = Path.Combine(Installer.LogsWorkingDirectory, "UserData.zip")
                                          }, CancellationToken.None);
            }

            using (var zipService = new ZipService())
            {
                // The "*.zip" pattern here picks up RequirementsLogs.zip and UserData.zip from the
                // two passes above.
                await zipService.ZipAsync(new ZipInput
                                          {
                                              SearchPattern = "*.zip",
                                              SourceDirectory = Installer.LogsWorkingDirectory,
                                              ZipFilePath = zipFilePath
                                          }, CancellationToken.None);
            }

            if (showFeedbackView)
            {
                // The blur is shown for exactly as long as the modal dialog is open, and hidden
                // again once ShowDialog returns.
                BlurVisibility = Visibility.Visible;

                try
                {
                    new FeedbackViewModel(zipFilePath, comment).ShowDialog(feedbackViewOwner);
                }
                catch
                {
                    // If showing the dialog with the given owner throws, the same bundle and
                    // comment are shown in a dialog with no owner instead.
                    new FeedbackViewModel(zipFilePath, comment).ShowDialog();
                }

                BlurVisibility = Visibility.Collapsed;
            }

            Free();
        }

        private void DeleteLogFilesInLogsWorkingDirectory()
        {
            var files = Directory.GetFiles(Installer.LogsWorkingDirectory, "*.log");
            foreach (var file in files)
            {
                File.Delete(file);
            }
        }

        private void DeleteZipFilesInLogsWorkingDirectory()
        {
            var files = Directory.GetFiles(Installer.LogsWorkingDirectory, "*.zip");
            foreach (var file in files)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The five check handlers follow one pattern: clear that installer's history, run only its
        /// Check, then save a full log bundle without showing the feedback dialog.
        /// </summary>
        private async Task OnCheckAccessConnectivityCommandExecuted()
        {
            Busy();
            AccessConnectivityEngineInstaller.ClearHistory();
            AccessConnectivityEngineInstaller.Check();
            await SaveLogs(false, View);
            Free();
        }

        private async Task OnCheckDotNetCommandExecuted()
        {
            Busy();
            DotNetInstaller.ClearHistory();
            DotNetInstaller.Check();
            await SaveLogs(false, View);
            Free();
        }

        private async Task OnCheckGeoCoderCommandExecuted()
        {
            Busy();
            GeoCoderInstaller.ClearHistory();
            GeoCoderInstaller.Check();
            await SaveLogs(false, View);
            Free();
        }

        private async Task OnCheckSqlExpressCommandExecuted()
        {
            Busy();
            SqlServerExpressInstaller.ClearHistory();
            SqlServerExpressInstaller.Check();
            await SaveLogs(false, View);
            Free();
        }
        
        private async Task OnCheckSqlLocalDbCommandExecuted()
        {
            Busy();
            SqlServerLocalDbInstaller.ClearHistory();
            SqlServerLocalDbInstaller.Check();
            await SaveLogs(false, View);
            Free();
        }

        /// <summary>
        /// The five install handlers follow one pattern: download, then install, then re-check. A
        /// failure at either stage shows the installer's RawMessage with a title naming the failed
        /// stage. Logs are saved whatever the outcome.
        /// </summary>
        private async Task OnInstallAccessConnectivityCommandExecuted()
        {
            Busy();
            AccessConnectivityEngineInstaller.ClearHistory();

            // The install is attempted only after a successful download. CancellationToken.None
            // means neither step can be cancelled from the UI.
            if (await AccessConnectivityEngineInstaller.DownloadAsync(CancellationToken.None))
            {
                if (await AccessConnectivityEngineInstaller.InstallAsync(CancellationToken.None))
                {
                    if (!AccessConnectivityEngineInstaller.Check()) PromptRestartAfterInstallation();
                }
                else
                {
                    // RawMessage may be null, so an empty string is shown rather than passing null
                    // as the message text.
                    MessageBox.Show(AccessConnectivityEngineInstaller.CheckerProgress.RawMessage ?? "", "Installation failed.",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(AccessConnectivityEngineInstaller.CheckerProgress.RawMessage ?? "", "Downloading failed.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
            }

            await SaveLogs(false, View);
            Free();
        }

        private async Task OnInstallDotNetCommandExecuted()
        {
            Busy();
            DotNetInstaller.ClearHistory();

            if (await DotNetInstaller.DownloadAsync(CancellationToken.None))
            {
                if (await DotNetInstaller.InstallAsync(CancellationToken.None))
                {
                    if (!DotNetInstaller.Check()) PromptRestartAfterInstallation();
                }
                else
                {
                    MessageBox.Show(DotNetInstaller.CheckerProgress.RawMessage ?? "", "Installation failed.", MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(DotNetInstaller.CheckerProgress.RawMessage ?? "", "Downloading failed.", MessageBoxButton.OK,
                                MessageBoxImage.Hand);
            }

            await SaveLogs(false, View);
            Free();
        }

        private async Task OnInstallGeoCoderCommandExecuted()
        {
            Busy();
            GeoCoderInstaller.ClearHistory();

            if (await GeoCoderInstaller.DownloadAsync(CancellationToken.None))
            {
                if (await GeoCoderInstaller.InstallAsync(CancellationToken.None))
                {
                    if (!GeoCoderInstaller.Check()) PromptRestartAfterInstallation();
                }
                else
                {
                    MessageBox.Show(GeoCoderInstaller.CheckerProgress.RawMessage ?? "", "Installation failed.",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(GeoCoderInstaller.CheckerProgress.RawMessage ?? "", "Downloading failed.", MessageBoxButton.OK,
                                MessageBoxImage.Hand);
            }

            await SaveLogs(false, View);
            Free();
        }

        private async Task OnInstallSqlExpressCommandExecuted()
        {
            Busy();
            SqlServerExpressInstaller.ClearHistory();
            if (await SqlServerExpressInstaller.DownloadAsync(CancellationToken.None))
            {
                if (await SqlServerExpressInstaller.InstallAsync(CancellationToken.None))
                {
                    if (!SqlServerExpressInstaller.Check()) PromptRestartAfterInstallation();
                }
                else
                {
                    MessageBox.Show(SqlServerExpressInstaller.CheckerProgress.RawMessage ?? "", "Installation failed.",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(SqlServerExpressInstaller.CheckerProgress.RawMessage ?? "", "Downloading failed.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
            }

            await SaveLogs(false, View);
            Free();
        }
        
        private async Task OnInstallSqlLocalDbCommandExecuted()
        {
            Busy();
            SqlServerLocalDbInstaller.ClearHistory();
            if (await SqlServerLocalDbInstaller.DownloadAsync(CancellationToken.None))
            {
                if (await SqlServerLocalDbInstaller.InstallAsync(CancellationToken.None))
                {
                    if (!SqlServerLocalDbInstaller.Check()) PromptRestartAfterInstallation();
                }
                else
                {
                    MessageBox.Show(SqlServerLocalDbInstaller.CheckerProgress.RawMessage ?? "", "Installation failed.",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(SqlServerLocalDbInstaller.CheckerProgress.RawMessage ?? "", "Downloading failed.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
            }

            await SaveLogs(false, View);
            Free();
        }

        /// <summary>
        /// This is the only caller that requests the feedback dialog. It calls neither Busy nor
        /// Free itself because SaveLogs does both.
        /// </summary>
        private async Task OnSendLogsCommandExecute()
        {
            await SaveLogs(true, View);
        }

        /// <summary>
        /// Installs or uninstalls the main application, depending on the registry at the time of
        /// the click. Uninstall runs unins000.exe from the folder of the registered InstallerPath
        /// with elevation and waits for it to exit. Install uses TRACCInstaller's download and
        /// install. Every exit after Busy saves logs, refreshes the title and calls Free.
        /// </summary>
        private async Task OnInstallTRACCCommandExecuted()
        {
            // This check runs before Busy, so returning here leaves the busy state untouched.
            if (!TRACCInstaller.EnvironmentService.Is64BitOperatingSystem())
            {
                MessageBox.Show("Cannot install TRACC on x86 operating system.", "Installation failed.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                return;
            }
            Busy();
            TRACCInstaller.ClearHistory();
            // The title is re-read from the registry just before branching, so the choice follows
            // the current key rather than the value shown on the button.
            SetTRACCInstallerTitle();
            if (TRACCInstallerTitle.ToLower().StartsWith("uninstall"))
            {
                try
                {
                    // The value is read again here, not taken from the constructor, so a change
                    // since startup is picked up.
                    var traccInstallerPath = TRACCKey?.GetValue("InstallerPath") as string;
                    if (string.IsNullOrWhiteSpace(traccInstallerPath))
                    {
                        MessageBox.Show("Cannot uninstall TRACC, file not found");
                        await SaveLogs(false, View);
                        SetTRACCInstallerTitle();
                        Free();
                        return;
                    }
                    var path = traccInstallerPath.Substring(0, traccInstallerPath.LastIndexOf("\\"));
                    path += "\\unins000.exe";
                    using (var process = new Process
                                         {
                                             StartInfo = new ProcessStartInfo
                                                         {
                                                             Verb = "runas",
                                                             ErrorDialog = true,
                                                             FileName = path
                                                         }
                                         })
                    {
                        process.Start();
                        // The method waits for the uninstaller to exit, so SetTRACCInstallerTitle
                        // below sees the registry as the uninstaller left it.
                        await process.WaitForExitAsync(CancellationToken.None);
                    }
                }
                catch (Exception e)
                {
                    // Start and wait failures, including a declined elevation prompt, are reported
                    // by message only. The same cleanup as the normal exit then runs.
                    MessageBox.Show(e.Message);
                    await SaveLogs(false, View);
                    SetTRACCInstallerTitle();
                    Free();
                    return;
                }
            }
            else
            {
                if (await TRACCInstaller.DownloadAsync(CancellationToken.None))
                {
                    // Unlike the prerequisite installers, no Check follows a successful install,
                    // so no restart prompt appears here.
                    if (!await TRACCInstaller.InstallAsync(CancellationToken.None))
                    {
                        MessageBox.Show(TRACCInstaller.CheckerProgress.RawMessage ?? "", "Installation failed.", MessageBoxButton.OK,
                                        MessageBoxImage.Hand);
                    }
                }
                else
                {
                    MessageBox.Show(TRACCInstaller.CheckerProgress.RawMessage ?? "", "Downloading failed.", MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
            }

            await SaveLogs(false, View);
            // Refreshing the title afterwards switches the button between Install and Uninstall to
            // match the new registry state.
            SetTRACCInstallerTitle();
            Free();
        }

        private RegistryKey PrivoRaKey
        {
            // Reads HKLM\Software\Privora. Any missing level yields null instead of throwing.
            get => Registry.LocalMachine?.OpenSubKey("Software")?.OpenSubKey("Privora");
        }
        /// <summary>
        /// Each read opens the keys again, so callers always see the registry's current state. The
        /// result is null if either level is missing.
        /// </summary>
        private RegistryKey TRACCKey
        {
            get => PrivoRaKey?.OpenSubKey("TRACC");
        }

        /// <summary>
        /// Assigned only in the constructor, so it is not updated after an install or uninstall.
        /// </summary>
        public Visibility InstallTRACCButtonVisibility
        {
            get => _installTraccButtonVisibility;
            set => SetProperty(ref _installTraccButtonVisibility, value);
        }

        /// <summary>
        /// The title depends only on whether HKLM\Software\Privora\TRACC exists. Any registry
        /// access error falls back to "Install TRACC".
        /// </summary>
        private void SetTRACCInstallerTitle()
        {
            try
            {
                var result = false;
                // result stays false when PrivoRaKey is missing. TRACCKey is only consulted when
                // its parent key exists.
                if (PrivoRaKey != null) result = TRACCKey != null;
                TRACCInstallerTitle = result ? "Uninstall TRACC" : "Install TRACC";
            }
            catch
            {
                TRACCInstallerTitle = "Install TRACC";
            }
        }
    }
}
