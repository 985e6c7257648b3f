/*
 * Finds an installed product whose display name contains GeoCoder in any case and that has a
 * non-blank install location. It publishes that location as DatabaseLocation and succeeds only if
 * the folder exists.
 */
using System;
using System.IO;
using System.Linq;

namespace Privora.TRACC.Services.RequirementsChecker
{
    /// <summary>
    /// Checks the GeoCoder engine through its uninstall entry in the registry, whose install
    /// location holds the geocoder database.
    /// </summary>
    public class GeoCoderCheckerService : CheckerService, IGeoCoderCheckerService
    {
        public GeoCoderCheckerService()
            : base("GeoCoder Engine Checker")
        {
        }

        public string DatabaseLocation { get; protected set; }

        public override bool Check()
        {
            ClearHistory();

            var result = false;

            try
            {
                // Two steps: the product report and the closing report.
                CheckerProgress = ReportStarted(2, "Start checking...");

                // The native uninstall entries are read first, so a match there is taken before
                // one under WOW6432Node.
                var product = Product.GetInstalled(name => name.IndexOf("GeoCoder", StringComparison.OrdinalIgnoreCase) >= 0)
                    .FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.InstallLocation));
                DatabaseLocation = product?.InstallLocation;

                // This is reported even when nothing matched, and the fields then print empty.
                CheckerProgress = ReportProgress(
                    "Founded Product: " +
                    $"Name: '{product?.Name}', " +
                    $"Version: '{product?.Version}', " +
                    $"DatabaseLocation: '{DatabaseLocation}'");

                // An entry whose recorded folder no longer exists fails here even though it is
                // listed.
                if (product != null && Directory.Exists(DatabaseLocation))
                {
                    CheckerProgress = ReportCompleted("Engine is installed.");
                    result = true;
                }
                else
                {
                    CheckerProgress = ReportInternalFailureOccured("Engine is not installed.");
                }
            }
            catch (Exception ex)
            {
                CheckerProgress = ReportException(ex, "Engine installation checking failed.");
                result = false;
            }

            return result;
        }
    }
}
