using System;
using System.IO;

namespace Core.Contract.Helpers
{
    public static class TempFolderHelper
    {
        public static string Folder
        {
            get
            {
                // The folder is made on each read if it does not exist, so callers always get a
                // directory that exists. Without a TEMP variable (Linux) the system temp path is used.
                var folder = Path.Combine(Environment.GetEnvironmentVariable("TEMP") ?? Path.GetTempPath(), "PrivoraCore");
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                return folder;
            }
        }
    }
}
