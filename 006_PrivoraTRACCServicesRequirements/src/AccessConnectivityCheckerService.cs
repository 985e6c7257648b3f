/*
 * Reads the Office and Access products from the uninstall entries, then passes or fails only on
 * whether an ACE OLE DB provider ProgID is registered, so the product list never changes the
 * result. Each stage is published through CheckerProgress, and the found products are left in
 * OfficeProducts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Privora.TRACC.Services.RequirementsChecker
{
    /// <summary>
    /// Checks the Access database engine by its OLE DB provider registration, and lists the Office
    /// products installed beside it.
    /// </summary>
    public class AccessConnectivityCheckerService : CheckerService, IAccessConnectivityCheckerService
    {
        /// <summary>
        /// The ACE OLE DB providers of the Access database engine 2010 and of 2016 or later.
        /// </summary>
        private static readonly string[] AceProviders = { "Microsoft.ACE.OLEDB.12.0", "Microsoft.ACE.OLEDB.16.0" };

        public AccessConnectivityCheckerService()
            : base("Access Connectivity Engine Checker")
        {
        }

        public IEnumerable<Product> OfficeProducts { get; protected set; }

        public override bool Check()
        {
            ClearHistory();

            var result = false;

            try
            {
                var products = Product.GetInstalled(name =>
                    name.StartsWith("Microsoft Office", StringComparison.OrdinalIgnoreCase) ||
                    name.StartsWith("Microsoft Access", StringComparison.OrdinalIgnoreCase) ||
                    name.StartsWith("Microsoft 365", StringComparison.OrdinalIgnoreCase));

                // The step count is one per product reported below plus one for the closing
                // report, so two Office products give 3.
                CheckerProgress = ReportStarted(products.Count + 1, "Start checking...");

                products.ForEach(x =>
                {
                    CheckerProgress = ReportProgress(
                        "Founded Product: " +
                        $"Name: '{x.Name}', " +
                        $"Version: '{x.Version}'");
                });
                // OfficeProducts is set only after all products were read, so an exception in
                // GetInstalled leaves it as it was.
                OfficeProducts = products;

                // An OLE DB provider registers its ProgID under HKEY_CLASSES_ROOT.
                var provider = AceProviders.LastOrDefault(x =>
                {
                    // LastOrDefault tests every provider and keeps the last one registered, so
                    // 16.0 wins over 12.0 when both exist, and the result is null when neither
                    // does.
                    using (var key = Registry.ClassesRoot.OpenSubKey(x))
                    {
                        // Only the key's existence counts; it is opened to test this and disposed
                        // at once.
                        return key != null;
                    }
                });

                if (provider != null)
                {
                    CheckerProgress = ReportCompleted($"Engine is installed ({provider}).");
                    result = true;
                }
                else
                {
                    CheckerProgress = ReportInternalFailureOccured("Engine is not installed.");
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as denied registry access, ends as a failed report and a false
                // result.
                CheckerProgress = ReportException(ex, "Engine installation checking failed.");
                result = false;
            }

            return result;
        }
    }
}
