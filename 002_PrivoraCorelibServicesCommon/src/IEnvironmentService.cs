using Privora.Corelib.Common.HotBase;
using System;
using System.Runtime.InteropServices;

namespace Privora.Corelib.Services.Common
{
    /// <summary>
    /// Interface for getting environment information
    /// </summary>
    public interface IEnvironmentService : IHotService
    {
        /// <summary>
        /// Gets clr version
        /// </summary>
        /// <returns></returns>
        Version GetCLRVersion();

        /// <summary>
        /// Gets current directory without 'file:\' prefix
        /// </summary>
        /// <returns></returns>
        string GetCurrentDirectory();

        /// <summary>
        /// Gets stack trace of current execution chain
        /// </summary>
        /// <returns></returns>
        string GetCurrentStackTrace();

        /// <summary>
        /// Gets folder path with <see cref="Environment.SpecialFolder"/>
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        string GetFolderPath(Environment.SpecialFolder folder);

        /// <summary>
        /// Gets framework description of current runtime
        /// </summary>
        /// <returns></returns>
        string GetFrameworkDescription();

        /// <summary>
        /// Gets logical Windows drives as 'C:\'
        /// </summary>
        /// <returns></returns>
        string[] GetLogicalDrives();

        /// <summary>
        /// Gets named machine name
        /// </summary>
        /// <returns></returns>
        string GetMachineName();

        /// <summary>
        /// Gets architecture of operating system
        /// </summary>
        /// <returns></returns>
        Architecture GetOSArchitecture();

        /// <summary>
        /// Gets os description of server
        /// </summary>
        /// <returns></returns>
        string GetOSDescription();

        /// <summary>
        /// Gets operatin system version
        /// </summary>
        /// <returns></returns>
        OperatingSystem GetOSVersion();

        /// <summary>
        /// Gets current architecture as operating system bit instruction set
        /// </summary>
        /// <returns></returns>
        Architecture GetProcessArchitecture();

        /// <summary>
        /// Gets processor count
        /// </summary>
        /// <returns></returns>
        int GetProcessorCount();

        /// <summary>
        /// Gets user name
        /// </summary>
        /// <returns></returns>
        string GetUserName();

        /// <summary>
        /// Gets x64 system directory
        /// </summary>
        /// <returns></returns>
        string GetX64SystemDirectory();

        /// <summary>
        /// Gets x86 system directory
        /// </summary>
        /// <returns></returns>
        string GetX86SystemDirectory();

        /// <summary>
        /// Determines whether current operating system is 64 on
        /// </summary>
        /// <returns></returns>
        bool Is64BitOperatingSystem();

        /// <summary>
        /// Determines whether current runtime is 64 on
        /// </summary>
        /// <returns></returns>
        bool Is64BitProcess();

        /// <summary>
        /// Determines whether current OS uses linux platform
        /// </summary>
        /// <returns></returns>
        bool IsLinux();

        /// <summary>
        /// Determines whether current OS uses selected platform
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        bool IsOSPlatform(OSPlatform platform);

        /// <summary>
        /// Determines whether current OS uses OSX platform
        /// </summary>
        /// <returns></returns>
        bool IsOSX();

        /// <summary>
        /// Determines whether current OS uses Windows platform
        /// </summary>
        /// <returns></returns>
        bool IsWindows();
    }
}
