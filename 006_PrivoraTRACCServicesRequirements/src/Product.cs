/*
 * Scans the HKLM uninstall keys, the native path first and then WOW6432Node, and builds a Product
 * for each entry whose display name passes the caller's predicate. The checkers use it to find
 * Office, Access and GeoCoder installs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Privora.TRACC.Services.RequirementsChecker
{
    /// <summary>
    /// A product installed on the machine, as its uninstall entry in the registry names it.
    /// </summary>
    public class Product
    {
        private const string UninstallKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string Wow64UninstallKeyPath = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

        public string Name { get; set; }

        public string Version { get; set; }

        public string InstallLocation { get; set; }

        /// <summary>
        /// Reads the 64-bit and 32-bit uninstall entries of HKLM and keeps those whose display name
        /// matches.
        /// </summary>
        internal static List<Product> GetInstalled(Func<string, bool> isMatch)
        {
            var products = new List<Product>();
            foreach (var path in new[] { UninstallKeyPath, Wow64UninstallKeyPath })
            {
                using (var uninstallKey = Registry.LocalMachine.OpenSubKey(path))
                {
                    // A path that does not exist, such as WOW6432Node on 32-bit Windows, is
                    // skipped.
                    if (uninstallKey == null) continue;

                    foreach (var subKeyName in uninstallKey.GetSubKeyNames())
                    {
                        using (var productKey = uninstallKey.OpenSubKey(subKeyName))
                        {
                            // The subkey can be gone by the time it is opened, and a DisplayName
                            // that is not a string is read as none. Either way the entry is
                            // skipped, so isMatch only ever sees non-blank names.
                            var name = productKey?.GetValue("DisplayName") as string;
                            if (string.IsNullOrWhiteSpace(name) || !isMatch(name)) continue;

                            // Nothing is de-duplicated, so an entry under both paths yields two
                            // Products; version and location are null when absent or not strings.
                            products.Add(new Product
                            {
                                Name = name,
                                Version = productKey.GetValue("DisplayVersion") as string,
                                InstallLocation = productKey.GetValue("InstallLocation") as string
                            });
                        }
                    }
                }
            }

            return products;
        }
    }
}
