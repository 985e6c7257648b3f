using System;
using System.Linq;

namespace PointMap.Network
{
    /// <summary>
    /// Contains FTP file informations
    /// </summary>
    public class FTPFileInfo
    {
        /// <summary>
        /// Gets the FTP file name
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the FTP file size
        /// </summary>
        public Int64 Size
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a specified LastChanged date
        /// </summary>
        public string LastChange
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets FTP File Information
        /// </summary>
        /// <param name="rawInfo">Raw information</param>
        public FTPFileInfo(string rawInfo)
        {
            // -rwxrwxrwx   Directory         235625072016Apr20  2016ХA0001.tif
            // -rwxrwxrwx   Directory         235625072016Apr20  2016 ХA0123.db
            // -rw-r--r-- 1 ftp ftp        4639007 Sep 02 09:49 97k.jpg
            // drwxr-xr-x 2 ftp ftp           0 Sep 01 17:48 4096 F1
            // drwxr-xr-x 2 ftp ftp           0 Sep 09 08:15 TEST

            var split = rawInfo.Split(new[]
            {
                ' '
            });
            // Splitting on single spaces keeps the empty entries from runs of spaces, so the field
            // indices below depend on the exact column padding of the listing.
            if (split.Count() < 18)
                throw new Exception("Wrong FTP File Info.");

            // An empty field 16 marks the year-style layout, where the name sits at index 18;
            // otherwise it is at index 17.
            Name = string.IsNullOrEmpty(split[16]) ? split[18] : split[17];

            // A size field that does not parse leaves Size at zero instead of throwing.
            Int64.TryParse(split[13], out var size);

            Size = size;

            // 20 Apr 2016, 1.10
            // 02 Sep 09:49
            LastChange = $"{split[15]}-{split[14]}-{(string.IsNullOrEmpty(split[16]) ? split[17] : $"{DateTime.Now.Year}, {split[16]}")}";
        }
    }
}
