using System;
using System.IO;

namespace Core.Common
{
    public static class GeneralConfiguration
    {
        /// <summary>
        /// The user's folder of the application under the roaming application data, the folder
        /// the requirements installer collects as user data.
        /// </summary>
        public static string ApplicationDataFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Spitfire");

        /// <summary>
        /// Full path of a file in ApplicationDataFolder. The folder is created when missing, so
        /// the first save on a machine can write there.
        /// </summary>
        public static string GetFullApplicationDataFilePath(string fileName)
        {
            Directory.CreateDirectory(ApplicationDataFolder);
            return Path.Combine(ApplicationDataFolder, fileName);
        }
    }
}
