/*
 * Runs the application's Main and the licence service against licence files written next to the
 * test binaries, and checks the status each one reports. Start captures the console output and
 * exit code of one Main call. Description reads the text that a status shows to the user. Every
 * test deletes the licence file in finally, so later tests start without one.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using AutoMapper;
using Core.Contract.LicenseCenter;
using Core.Service.LicenseCenter;
using Xunit;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;

namespace Core.Tests
{
    /// <summary>
    /// The licence file lies next to the application, here the test's output folder.
    /// </summary>
    [Collection("Process-wide state")]
    public class StartTests
    {
        private static readonly string LicenseFile = Path.Combine(AppContext.BaseDirectory, "test.license");

        /// <summary>
        /// Reads the DescriptionAttribute of the status's enum field, the text expected in the
        /// console output and at the start of the licence message.
        /// </summary>
        private static string Description(LicenseStatusEnum status) =>
            typeof(LicenseStatusEnum).GetField(status.ToString()).GetCustomAttribute<DescriptionAttribute>().Description;

        private static (int ExitCode, string Output) Start()
        {
            // Main configures AutoMapper's static mapper on each run, so it is cleared first to
            // let another call in the same process configure it again.
            Mapper.Reset();
            var console = Console.Out;
            var output = new StringWriter();
            // Console output is redirected for the call and restored in finally, even if Main
            // throws.
            Console.SetOut(output);
            try
            {
                return (Program.Main(new string[0]), output.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void StartBootstrapsAndReportsAMissingOrInvalidLicenceFile()
        {
            // Removes any leftover file so the first run sees no licence at all.
            File.Delete(LicenseFile);
            var start = Start();
            Assert.Equal(1, start.ExitCode);
            Assert.Contains(Description(LicenseStatusEnum.LicenseFileNotFound), start.Output);

            try
            {
                // Both runs must exit with 1; only the reported description tells a missing file
                // from an unreadable one.
                File.WriteAllText(LicenseFile, "not a licence");
                start = Start();
                Assert.Equal(1, start.ExitCode);
                Assert.Contains(Description(LicenseStatusEnum.InvalidLicenseFile), start.Output);
            }
            finally
            {
                File.Delete(LicenseFile);
            }
        }

        /// <summary>
        /// No licence file passes: an individual one cannot be verified here, and a concurrent one
        /// is refused by the stand-in for its licence server.
        /// </summary>
        [Theory]
        [InlineData("<License><Type>Individual</Type><ExpirationDate>2999-01-01</ExpirationDate></License>", LicenseStatusEnum.InvalidLicenseFile)]
        [InlineData("<License><Type>Debug</Type></License>", LicenseStatusEnum.InvalidLicenseFile)]
        [InlineData("<License><Type>Concurrent</Type><LicenseServerUrl>not a url</LicenseServerUrl></License>", LicenseStatusEnum.InvalidLicenseServerUrl)]
        [InlineData("<License><Type>Concurrent</Type><LicenseServerUrl>http://127.0.0.1:8080/</LicenseServerUrl></License>", LicenseStatusEnum.LicenseServerError)]
        public async Task NoLicenceFilePassesTheCheck(string licence, LicenseStatusEnum status)
        {
            try
            {
                File.WriteAllText(LicenseFile, licence);
                // Each case builds a fresh service, so no status carries over from an earlier
                // case.
                var service = new TraccLicenseService(new LicenseManager());
                await service.CheckLicenseAsync();
                Assert.Equal(status, service.LicenseStatus);
                Assert.False(service.IsLicensed);
                Assert.StartsWith(Description(status), service.LicenseMessage);
            }
            finally
            {
                File.Delete(LicenseFile);
            }
        }
    }
}
