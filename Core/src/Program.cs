using System;
using Core.Contract;
using Core.Init;
using Core.Service.LicenseCenter;
using StructureMap;

namespace Core
{
    /// <summary>
    /// The shortest start of the program: the object maps and the container are set up, the
    /// settings are loaded from the application data folder and the licence is checked.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Prints the licence status's description; the exit code is 0 only when licensed.
        /// </summary>
        public static int Main(string[] args)
        {
            AutoMapperInit.Init();
            StructureMapInit.BootstrapStructureMap();

            // The settings hold a WPF Color (RouteLineSettings), so they load only where the
            // Windows desktop runtime is.
            if (Type.GetType("System.Windows.Media.Color, PresentationCore") != null)
            {
                Console.WriteLine("Database: " + DefaultSettings.Settings.DataBaseSettings.DataBaseType);
            }
            else
            {
                Console.WriteLine("Settings not loaded: they need the Windows desktop runtime.");
            }

            var licenseService = ObjectFactory.GetInstance<TraccLicenseService>();
            licenseService.CheckLicenseAsync().GetAwaiter().GetResult();
            Console.WriteLine(licenseService.LicenseMessage);

            return licenseService.IsLicensed ? 0 : 1;
        }
    }
}
