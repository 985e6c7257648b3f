using System.Runtime.InteropServices;

namespace PointMap.Network
{
    public class Internet
    {

        /// <summary>
        /// Represents the method that determines whether a connection to the Internet exists.
        /// </summary>
        /// <returns>True if connected, otherwise false.</returns>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int description, int reservedValue);

        public static bool IsConnectedToInternet()
        {
            try
            {
                int description;
                // The out flags are read and then discarded; only the boolean result is used.
                return InternetGetConnectedState(out description, 0);
            }
            catch
            {
                return false;
            }
        }
    }
}
