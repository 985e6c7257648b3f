using Privora.Corelib.Common.HotBase;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Privora.Corelib.Services.Common
{
    /// <summary>
    /// Hot service for getting environment information
    /// </summary>
    public class EnvironmentService : HotService, IEnvironmentService
    {
        /// <summary>
        /// Sample https://stackoverflow.com/questions/1464821/detect-when-an-application-is-being-used-from-a-network-share
        /// </summary>
        /// <param name="hwndOwner"></param>
        /// <param name="lpszPath"></param>
        /// <param name="nFolder"></param>
        /// <param name="fCreate"></param>
        /// <returns></returns>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

        /// <summary>
        /// Default constructor to create instance of <see cref="EnvironmentService"/>
        /// </summary>
        public EnvironmentService() : base(nameof(EnvironmentService), historyEnabled: true)
        {
            LogHistoryAnyway($"{nameof(EnvironmentService)} initialized.", HistoryLogLevel.Information);
        }

        /// <summary>
        /// Gets clr version
        /// </summary>
        /// <returns></returns>
        public Version GetCLRVersion()
        {
            return Environment.Version;
        }

        /// <summary>
        /// Gets current directory without 'file:\' prefix
        /// </summary>
        /// <returns></returns>
        public string GetCurrentDirectory()
        {
            // GetEntryAssembly can be null, for example when the code is hosted from unmanaged
            // code; a null location then makes Path.GetDirectoryName return null.
            var assemblyLocation = Assembly.GetEntryAssembly()?.Location;
            return Path.GetDirectoryName(assemblyLocation);
        }

        /// <summary>
        /// Gets stack trace of current execution chain
        /// </summary>
        /// <returns></returns>
        public string GetCurrentStackTrace()
        {
            return Environment.StackTrace;
        }

        /// <summary>
        /// Gets folder path with <see cref="Environment.SpecialFolder"/>
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        /// <summary>
        /// Gets framework description of current runtime
        /// </summary>
        /// <returns></returns>
        public string GetFrameworkDescription()
        {
            return RuntimeInformation.FrameworkDescription;
        }

        /// <summary>
        /// Gets logical Windows drives as 'C:\'
        /// </summary>
        /// <returns></returns>
        public string[] GetLogicalDrives()
        {
            // The entries are drive roots in the current platform's format, so on non-Windows
            // systems they are mount paths rather than letters such as C:\.
            return Environment.GetLogicalDrives();
        }

        /// <summary>
        /// Gets named machine name
        /// </summary>
        /// <returns></returns>
        public string GetMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Gets architecture of operating system
        /// </summary>
        /// <returns></returns>
        public Architecture GetOSArchitecture()
        {
            return RuntimeInformation.OSArchitecture;
        }

        /// <summary>
        /// Gets os description of server
        /// </summary>
        /// <returns></returns>
        public string GetOSDescription()
        {
            return RuntimeInformation.OSDescription;
        }

        /// <summary>
        /// Gets operatin system version
        /// </summary>
        /// <returns></returns>
        public OperatingSystem GetOSVersion()
        {
            return Environment.OSVersion;
        }

        /// <summary>
        /// Gets current architecture as operating system bit instruction set
        /// </summary>
        /// <returns></returns>
        public Architecture GetProcessArchitecture()
        {
            return RuntimeInformation.ProcessArchitecture;
        }

        /// <summary>
        /// Gets processor count
        /// </summary>
        /// <returns></returns>
        public int GetProcessorCount()
        {
            return Environment.ProcessorCount;
        }

        /// <summary>
        /// Gets user name
        /// </summary>
        /// <returns></returns>
        public string GetUserName()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// Gets x64 system directory
        /// </summary>
        /// <returns></returns>
        public string GetX64SystemDirectory()
        {
            // Only Windows has shell32, so the native call must not be reached on other platforms.
            if (IsWindows())
            {
                // On 32-bit Windows this returns null, the same as on non-Windows platforms, so
                // callers must handle null in both cases.
                if (!Is64BitOperatingSystem())
                {
                    return null;
                }
                // The buffer capacity of 260 characters is the classic Windows MAX_PATH limit that
                // this shell function writes into.
                StringBuilder lpszPath = new StringBuilder(260);
                // The native System folder id gives System32; the native call's return value is
                // ignored, so a failed call yields an empty string.
                SHGetSpecialFolderPath(IntPtr.Zero, lpszPath, (int)Environment.SpecialFolder.System, false);
                return lpszPath.ToString();
            }
            return null;
        }

        /// <summary>
        /// Gets x86 system directory
        /// </summary>
        /// <returns></returns>
        public string GetX86SystemDirectory()
        {
            // SystemX86 is SysWOW64 on 64-bit Windows and System32 on 32-bit Windows; it is empty
            // off Windows.
            return Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
        }

        /// <summary>
        /// Determines whether current operating system is 64 on
        /// </summary>
        /// <returns></returns>
        public bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Determines whether current runtime is 64 on
        /// </summary>
        /// <returns></returns>
        public bool Is64BitProcess()
        {
            return Environment.Is64BitProcess;
        }

        /// <summary>
        /// Determines whether current OS uses linux platform
        /// </summary>
        /// <returns></returns>
        public bool IsLinux()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.Linux);
        }

        /// <summary>
        /// Determines whether current OS uses selected platform
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        public bool IsOSPlatform(OSPlatform platform)
        {
            return RuntimeInformation.IsOSPlatform(platform);
        }

        /// <summary>
        /// Determines whether current OS uses OSX platform
        /// </summary>
        /// <returns></returns>
        public bool IsOSX()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
        }

        /// <summary>
        /// Determines whether current OS uses Windows platform
        /// </summary>
        /// <returns></returns>
        public bool IsWindows()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
        }
    }
}
