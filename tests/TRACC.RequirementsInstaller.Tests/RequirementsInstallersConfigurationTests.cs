/*
 * Reads every download link exposed by RequirementsInstallersConfiguration, checks one against its
 * configured value, and checks that no two links end in the same file name.
 */
using System.IO;
using System.Linq;
using TRACC.RequirementsInstaller;
using Xunit;

namespace TRACC.RequirementsInstaller.Tests
{
    public class RequirementsInstallersConfigurationTests
    {
        [Fact]
        public void EveryDownloadLinkIsReadFromAppConfig()
        {
            // Each property is read from the test project's app configuration.
            var links = new[]
            {
                RequirementsInstallersConfiguration.AccessConnectivityEngineX64,
                RequirementsInstallersConfiguration.AccessConnectivityEngineX86,
                RequirementsInstallersConfiguration.DotNet35,
                RequirementsInstallersConfiguration.DotNet40,
                RequirementsInstallersConfiguration.GeoCoder,
                RequirementsInstallersConfiguration.SqlServerExpressX64,
                RequirementsInstallersConfiguration.SqlServerExpressX86,
                RequirementsInstallersConfiguration.SqlServerLocalDbX64,
                RequirementsInstallersConfiguration.SqlServerLocalDbX86,
                RequirementsInstallersConfiguration.TRACCInstallerX64,
                RequirementsInstallersConfiguration.TRACCInstallerX86
            };

            // Path.GetFileName keeps a link's last segment, so the DotNet35 link gives
            // DotNet35.zip; a count after Distinct equal to the array length means every name is
            // unique.
            Assert.Equal("http://127.0.0.1/Requirements/DotNet35.zip", RequirementsInstallersConfiguration.DotNet35);
            // The installers save each download by its file name in one folder, so no two may share it.
            Assert.Equal(links.Length, links.Select(Path.GetFileName).Distinct().Count());
        }
    }
}
