/*
 * Looks up a fixed list of .NET Framework setup keys in HKLM and succeeds only when each one is
 * marked installed. Every framework gets a progress report: a found one with its full version, a
 * missing one by its short key. The found names are left in DotNetProducts, and the missing keys
 * are joined into the failure message.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Privora.TRACC.Services.RequirementsChecker
{
    /// <summary>
    /// Checks .NET Framework 3.5 and 4.0 through their setup keys in the registry.
    /// </summary>
    public class DotNetCheckerService : CheckerService, IDotNetCheckerService
    {
        private const string NdpKeyPath = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";

        /// <summary>
        /// Each required framework and its setup key under NdpKeyPath. 4.5 and later update the
        /// v4\Full key, so they count as 4.0.
        /// </summary>
        private static readonly Dictionary<string, string> RequiredFrameworks = new Dictionary<string, string>
        {
            { "3.5", "v3.5" },
            { "4.0", @"v4\Full" }
        };

        public DotNetCheckerService()
            : base(".Net Checker")
        {
        }

        public IEnumerable<string> DotNetProducts { get; protected set; }

        public override bool Check()
        {
            ClearHistory();

            var result = false;

            try
            {
                var products = new List<string>();
                var missing = new List<string>();

                // Two frameworks give 3 steps: one report for each and one for the closing report.
                CheckerProgress = ReportStarted(RequiredFrameworks.Count + 1, "Start checking...");

                foreach (var framework in RequiredFrameworks)
                {
                    // A missing key gives null and, through the null-conditional chain below,
                    // counts as not installed, as does any Install value whose text is not 1.
                    using (var key = Registry.LocalMachine.OpenSubKey($@"{NdpKeyPath}\{framework.Value}"))
                    {
                        // Install is 1 once the framework is installed, and Version holds its full
                        // number, for example 3.5.30729.4926.
                        if (key?.GetValue("Install")?.ToString() == "1")
                        {
                            // If Version is absent, the name ends after "Framework " with no
                            // number.
                            var product = $".NET Framework {key.GetValue("Version")}";
                            products.Add(product);
                            CheckerProgress = ReportProgress($"Founded Product: '{product}'");
                        }
                        else
                        {
                            missing.Add(framework.Key);
                            CheckerProgress = ReportProgress($"Missing Product: '.NET Framework {framework.Key}'");
                        }
                    }
                }

                // Only installed frameworks are listed here; the missing ones appear only in the
                // reports.
                DotNetProducts = products;

                if (missing.Count == 0)
                {
                    CheckerProgress = ReportCompleted("Engine is installed.");
                    result = true;
                }
                else
                {
                    // With only 3.5 absent, for example, this reads ".NET Framework 3.5 is not
                    // installed."
                    CheckerProgress = ReportInternalFailureOccured(
                        $".NET Framework {string.Join(", ", missing)} is not installed.");
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as denied registry access, fails the check with a false
                // result.
                CheckerProgress = ReportException(ex, "Engine installation checking failed.");
                result = false;
            }

            return result;
        }
    }
}
