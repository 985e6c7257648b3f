namespace PointMap.Network
{
    /// <summary>
    /// An FTP file location with its credentials
    /// </summary>
    public class Ftp
    {
        public string Url { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
