using System;
using System.Globalization;
using System.Text.RegularExpressions;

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

            // 04-20-16  01:10PM             23562507 XA0001.tif   (DOS/IIS style)
            // 09-01-16  05:48PM       <DIR>          F1

            // Fields are separated by runs of spaces, so the column padding does not matter; the
            // name is the rest of the line and may hold spaces.
            var unix = UnixLine.Match(rawInfo);
            var match = unix.Success ? unix : DosLine.Match(rawInfo);
            if (!match.Success)
                throw new Exception("Wrong FTP File Info.");

            Name = match.Groups["name"].Value;

            // A directory (<DIR>) has no size, so Size stays at zero.
            Int64.TryParse(match.Groups["size"].Value, out var size);

            Size = size;

            // 20 Apr 2016, 1.10
            // 02 Sep 09:49
            if (unix.Success)
            {
                var time = unix.Groups["time"].Value;
                LastChange = $"{unix.Groups["day"].Value.PadLeft(2, '0')}-{unix.Groups["month"].Value}-{(time.Contains(':') ? $"{DateTime.Now.Year}, {time}" : time)}";
            }
            else
            {
                var date = DateTime.ParseExact($"{match.Groups["date"].Value} {match.Groups["time"].Value}", new[] { "MM-dd-yy h:mmtt", "MM-dd-yyyy h:mmtt", "MM-dd-yy H:mm", "MM-dd-yyyy H:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
                LastChange = date.ToString("dd-MMM-yyyy, HH:mm", CultureInfo.InvariantCulture);
            }
        }

        // Permissions, then links/owner/group (any of them may be missing), size, month, day,
        // time or year, name.
        private static readonly Regex UnixLine = new Regex(@"^[-dlbcps][-rwxsStT]{9}\S*\s+(?:.*?\s+)?(?<size>\d+)\s+(?<month>[A-Za-z]{3})\s+(?<day>\d{1,2})\s+(?<time>\d{1,2}:\d{2}|\d{4})\s+(?<name>.+)$");

        // Date, time, <DIR> or size, name.
        private static readonly Regex DosLine = new Regex(@"^(?<date>\d{2}-\d{2}-\d{2,4})\s+(?<time>\d{1,2}:\d{2}(?:[AP]M)?)\s+(?:<DIR>|(?<size>\d+))\s+(?<name>.+)$", RegexOptions.IgnoreCase);
    }
}
