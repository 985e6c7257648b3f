using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using TRACC.RequirementsInstaller.Installers;
using Xunit;

namespace TRACC.RequirementsInstaller.Tests
{
    public class InstallerTests
    {
        static InstallerTests()
        {
            // The application data folder (and so the installer's working folders) goes to a
            // temporary folder instead of the user's own; it must exist to be taken.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RequirementsInstallerTests-" + Guid.NewGuid().ToString("N")));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder.FullName);
        }

        [Fact]
        public async Task InstallerLogIsWrittenOnlyOnceTheCheckHasRun()
        {
            var installer = new GeoCoderInstaller();
            var logFile = Path.Combine(Installer.LogsWorkingDirectory, "GeoCoderInstaller.log");

            await installer.SaveInstallerLogsAsync();
            Assert.False(File.Exists(logFile));

            installer.Check();
            await installer.SaveInstallerLogsAsync();

            var log = File.ReadAllText(logFile);
            // The checker's history under "Checker :", the installer's own under "Installer :".
            Assert.Matches("(?s)Checker :-+.*Start checking.*Installer :-+.*'GeoCoder Engine Installer' Initialized", log);
        }

        [Fact]
        public async Task SecondDownloadListsTheSetupOnce()
        {
            var installer = new GeoCoderInstaller();
            // A setup already in the working folder is taken without downloading.
            File.WriteAllText(Path.Combine(Installer.WorkingDirectory, "GeoCoder.zip"), "");

            Assert.True(await installer.DownloadAsync(CancellationToken.None));
            Assert.True(await installer.DownloadAsync(CancellationToken.None));

            Assert.Single(installer.DownloadedFiles);
        }
    }
}
