using Privora.Corelib.Common.HotBase;
using Hardware.Info;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Common
{
    /// <summary>
    /// Service for getting hardware and other device information
    /// </summary>
    public interface IDevicesService : IHotService
    {
        /// <summary>
        /// Gets all batteries.
        /// </summary>
        /// <param name="withRefreshing">Refresh the battery before getting</param>
        /// <returns></returns>
        IReadOnlyList<Battery> GetBatteries(bool withRefreshing = false);

        /// <summary>
        /// Gets all BIOSs.
        /// </summary>
        /// <param name="withRefreshing">Refresh the BIOSs before getting</param>
        /// <returns></returns>
        IReadOnlyList<BIOS> GetBIOSs(bool withRefreshing = false);

        /// <summary>
        /// Gets all CPUs.
        /// </summary>
        /// <param name="withRefreshing">Refresh the CPUs before getting</param>
        /// <param name="includePercentProcessorTime">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Counters_ProcessorInformation
        /// windows management object. It could provide a faster result while refreshing.
        /// Win32_PerfFormattedData_PerfOS_Processor will be used instead.</param>
        /// <returns></returns>
        IReadOnlyList<CPU> GetCPUs(bool withRefreshing = false, bool includePercentProcessorTime = true);

        /// <summary>
        /// Gets all drives.
        /// </summary>
        /// <param name="withRefreshing">Refresh the drives before getting</param>
        /// <returns></returns>
        IReadOnlyList<Drive> GetDrives(bool withRefreshing = false);

        /// <summary>
        /// Gets all keyboards.
        /// </summary>
        /// <param name="withRefreshing">Refresh the keyboards before getting</param>
        /// <returns></returns>
        IReadOnlyList<Keyboard> GetKeyboards(bool withRefreshing = false);

        /// <summary>
        /// Gets local and connected IPv4 addresses (non-async).
        /// For sample, fiber wlan networks will be returned from network adapters.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IPAddress> GetLocalIPv4Addresses();

        /// <summary>
        /// Gets local and connected IPv4 addresses (non-async).
        /// For sample, fiber wlan networks will be returned from network adapters.
        /// </summary>
        /// <param name="networkInterfaceType"><see cref="NetworkInterfaceType"/></param>
        /// <returns></returns>
        IEnumerable<IPAddress> GetLocalIPv4Addresses(NetworkInterfaceType networkInterfaceType);

        /// <summary>
        /// Gets local and connected IPv4 addresses (non-async).
        /// For sample, fiber wlan networks will be returned from network adapters.
        /// </summary>
        /// <param name="operationalStatus"><see cref="OperationalStatus"/></param>
        /// <returns></returns>
        IEnumerable<IPAddress> GetLocalIPv4Addresses(OperationalStatus operationalStatus);

        /// <summary>
        /// Gets local and connected IPv4 addresses (non-async).
        /// For sample, fiber wlan networks will be returned from network adapters.
        /// </summary>
        /// <param name="networkInterfaceType"><see cref="NetworkInterfaceType"/></param>
        /// <param name="operationalStatus"><see cref="OperationalStatus"/></param>
        /// <returns></returns>
        IEnumerable<IPAddress> GetLocalIPv4Addresses(NetworkInterfaceType networkInterfaceType, OperationalStatus operationalStatus);

        /// <summary>
        /// Gets all memories.
        /// </summary>
        /// <param name="withRefreshing">Refresh the memories before getting</param>
        /// <returns></returns>
        IReadOnlyList<Memory> GetMemories(bool withRefreshing = false);

        /// <summary>
        /// Gets memory status.
        /// </summary>
        /// <param name="withRefreshing">Refresh the memory status before getting</param>
        /// <returns></returns>
        MemoryStatus GetMemoryStatus(bool withRefreshing = false);

        /// <summary>
        /// Gets all monitors.
        /// </summary>
        /// <param name="withRefreshing">Refresh the monitors before getting</param>
        /// <returns></returns>
        IReadOnlyList<Monitor> GetMonitors(bool withRefreshing = false);

        /// <summary>
        /// Gets all motherboards.
        /// </summary>
        /// <param name="withRefreshing">Refresh the motherboards before getting</param>
        /// <returns></returns>
        IReadOnlyList<Motherboard> GetMotherboards(bool withRefreshing = false);

        /// <summary>
        /// Gets all mouses.
        /// </summary>
        /// <param name="withRefreshing">Refresh the mouses before getting</param>
        /// <returns></returns>
        IReadOnlyList<Mouse> GetMouses(bool withRefreshing = false);

        /// <summary>
        /// Gets all network adapters.
        /// </summary>
        /// <param name="withRefreshing">Refresh the network adapters before getting</param>
        /// <param name="includeBytesPerSec">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Tcpip_NetworkInterface
        /// windows management object. It could provide a faster result while refreshing.</param>
        /// <param name="includeNetworkAdapterConfiguration">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Tcpip_NetworkInterface
        /// windows management object. It could provide a faster result while refreshing.</param>
        /// <returns></returns>
        IReadOnlyList<NetworkAdapter> GetNetworkAdapters(bool withRefreshing = false, bool includeBytesPerSec = true, bool includeNetworkAdapterConfiguration = true);

        /// <summary>
        /// Gets all printers.
        /// </summary>
        /// <param name="withRefreshing">Refresh the printers before getting</param>
        /// <returns></returns>
        IReadOnlyList<Printer> GetPrinters(bool withRefreshing = false);

        /// <summary>
        /// Gets all sound devices.
        /// </summary>
        /// <param name="withRefreshing">Refresh the sound devices before getting</param>
        /// <returns></returns>
        IReadOnlyList<SoundDevice> GetSoundDevices(bool withRefreshing = false);

        /// <summary>
        /// Gets all video controllers.
        /// </summary>
        /// <param name="withRefreshing">Refresh the video controllers before getting</param>
        /// <returns></returns>
        IReadOnlyList<VideoController> GetVideoControllers(bool withRefreshing = false);

        /// <summary>
        /// Pings a host (www.google.com) to determine whether connection
        /// is available currently.
        /// </summary>
        /// <returns></returns>
        Task<bool> IsInternetAvailableAsync();

        /// <summary>
        /// Pings a host using asynchronous operations. (www.google.com, 8.8.8.8, etc.)
        /// </summary>
        /// <param name="hostNameOrAddress">Host name or address to ping</param>
        /// <param name="onPingComplete">Call this method from <see cref="Action"/></param>
        void Ping(string hostNameOrAddress, Action<bool> onPingComplete);

        /// <summary>
        /// Pings a host using asynchronous operations. (www.google.com, 8.8.8.8, etc.)
        /// </summary>
        /// <param name="hostNameOrAddress">Host name or address to ping</param>
        Task<bool> PingAsync(string hostNameOrAddress);

        /// <summary>
        /// Refreshes all device information into their documents.
        /// </summary>
        void RefreshAllDevices();

        /// <summary>
        /// Refreshes battery document.
        /// </summary>
        void RefreshBatteryList();

        /// <summary>
        /// Refreshes BIOS document.
        /// </summary>
        void RefreshBIOSList();

        /// <summary>
        /// Refreshes CPU document.
        /// </summary>
        /// <param name="includePercentProcessorTime">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Counters_ProcessorInformation
        /// windows management object. It could provide a faster result while refreshing.
        /// Win32_PerfFormattedData_PerfOS_Processor will be used instead.</param>
        void RefreshCPUList(bool includePercentProcessorTime = true);

        /// <summary>
        /// Refreshes driver document.
        /// </summary>
        void RefreshDriveList();

        /// <summary>
        /// Refreshes keyboard document.
        /// </summary>
        void RefreshKeyboardList();

        /// <summary>
        /// Refreshes memory document.
        /// </summary>
        void RefreshMemoryList();

        /// <summary>
        /// Refreshes memory status document.
        /// </summary>
        void RefreshMemoryStatus();

        /// <summary>
        /// Refreshes monitor document.
        /// </summary>
        void RefreshMonitorList();

        /// <summary>
        /// Refreshes motherboard document.
        /// </summary>
        void RefreshMotherboardList();

        /// <summary>
        /// Refreshes mouse document.
        /// </summary>
        void RefreshMouseList();

        /// <summary>
        /// Refreshes network adapter document.
        /// </summary>
        /// <param name="includeBytesPerSec">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Tcpip_NetworkInterface
        /// windows management object. It could provide a faster result while refreshing.</param>
        /// <param name="includeNetworkAdapterConfiguration">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Tcpip_NetworkInterface
        /// windows management object. It could provide a faster result while refreshing.</param>
        void RefreshNetworkAdapterList(bool includeBytesPerSec = true, bool includeNetworkAdapterConfiguration = true);

        /// <summary>
        /// Refreshes printer document.
        /// </summary>
        void RefreshPrinterList();

        /// <summary>
        /// Refreshes sound device document.
        /// </summary>
        void RefreshSoundDeviceList();

        /// <summary>
        /// Refreshes video controller document.
        /// </summary>
        void RefreshVideoControllerList();
    }
}
