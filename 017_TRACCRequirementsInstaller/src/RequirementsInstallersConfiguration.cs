/*
 * Exposes download links for the installer prerequisites and the TRACC installer, read from the
 * executable's appSettings. Each public property goes through Settings, which reopens the
 * configuration on every access, and then looks up a fixed key.
 */
using System.Configuration;

namespace TRACC.RequirementsInstaller
{
    public static class RequirementsInstallersConfiguration
    {
        /// <summary>
        /// These are appSettings key names, and each constant equals its own identifier, so the
        /// config entries must use exactly these keys.
        /// </summary>
        private const string AccessConnectivityEngineX64DownloadLink = "AccessConnectivityEngineX64DownloadLink";
        private const string AccessConnectivityEngineX86DownloadLink = "AccessConnectivityEngineX86DownloadLink";
        private const string DotNet35DownloadLink = "DotNet35DownloadLink";
        private const string DotNet40DownloadLink = "DotNet40DownloadLink";
        private const string GeoCoderDownloadLink = "GeoCoderDownloadLink";
        private const string SqlServerExpressX64DownloadLink = "SqlServerExpressX64DownloadLink";
        private const string SqlServerExpressX86DownloadLink = "SqlServerExpressX86DownloadLink";
        private const string SqlServerLocalDbX64DownloadLink = "SqlServerLocalDbX64DownloadLink";
        private const string SqlServerLocalDbX86DownloadLink = "SqlServerLocalDbX86DownloadLink";
        private const string TRACCInstallerX64DownloadLink = "TRACCInstallerX64DownloadLink";
        private const string TRACCInstallerX86DownloadLink = "TRACCInstallerX86DownloadLink";

        /// <summary>
        /// ConfigurationUserLevel.None opens the running executable's own configuration rather than
        /// per-user settings, and this happens on each call.
        /// </summary>
        private static KeyValueConfigurationCollection Settings => ConfigurationManager
            .OpenExeConfiguration(ConfigurationUserLevel.None)
            .AppSettings.Settings;
        /// <summary>
        /// Indexing KeyValueConfigurationCollection with an absent key returns null, so reading
        /// Value then throws NullReferenceException.
        /// </summary>
        public static string AccessConnectivityEngineX64 => Settings[AccessConnectivityEngineX64DownloadLink].Value;

        public static string AccessConnectivityEngineX86 => Settings[AccessConnectivityEngineX86DownloadLink].Value;

        public static string DotNet35 => Settings[DotNet35DownloadLink].Value;

        public static string DotNet40 => Settings[DotNet40DownloadLink].Value;

        public static string GeoCoder => Settings[GeoCoderDownloadLink].Value;

        /// <summary>
        /// Architecture variants are stored under separate keys, one per bitness.
        /// </summary>
        public static string SqlServerExpressX64 => Settings[SqlServerExpressX64DownloadLink].Value;

        public static string SqlServerExpressX86 => Settings[SqlServerExpressX86DownloadLink].Value;
        
        public static string SqlServerLocalDbX64 => Settings[SqlServerLocalDbX64DownloadLink].Value;

        public static string SqlServerLocalDbX86 => Settings[SqlServerLocalDbX86DownloadLink].Value;
        
        /// <summary>
        /// The TRACC installer links follow the same per-architecture key pattern as the
        /// prerequisites.
        /// </summary>
        public static string TRACCInstallerX64 => Settings[TRACCInstallerX64DownloadLink].Value;
        
        public static string TRACCInstallerX86 => Settings[TRACCInstallerX86DownloadLink].Value;
    }
}
