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
                // directory that exists. This assumes the TEMP variable is set.
                var folder = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "PrivoraCore");
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                return folder;
            }
        }
    }
}
