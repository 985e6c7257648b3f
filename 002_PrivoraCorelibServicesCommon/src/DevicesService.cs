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
    /// A service interface for getting information of hardwares that attached to the device.
    /// </summary>
    public class DevicesService : HotService, IDevicesService
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DevicesService() : base(nameof(DevicesService), historyEnabled: true)
        {
            // Use default settings.
            Devices = new Hardware.Info.HardwareInfo();
            LogHistoryAnyway($"{nameof(DevicesService)} initialized.", HistoryLogLevel.Information);
        }

        /// <summary>
        /// Constructor that accepts configuration for WMI calls
        /// </summary>
        /// <param name="useAsteriskInWMI">Use asterisk symbol (*) to shorten the WMI query (faster)</param>
        /// <param name="timeoutInWMI">Used to cap default WMI query timeout</param>
        public DevicesService(bool useAsteriskInWMI = true, TimeSpan? timeoutInWMI = null) : base(nameof(DevicesService), historyEnabled: true)
        {
            // Passing null for timeoutInWMI leaves the timeout choice to HardwareInfo.
            Devices = new Hardware.Info.HardwareInfo(useAsteriskInWMI, timeoutInWMI);
            LogHistoryAnyway($"Devices initialized.", HistoryLogLevel.Information);
        }

        /// <summary>
        /// Gets or sets the devices
        /// </summary>
        private HardwareInfo Devices { get; set; }

        /// <summary>
        /// Host that <see cref="IsInternetAvailableAsync"/> pings; a setting so that tests and
        /// tries can point it at this machine.
        /// </summary>
        public string InternetCheckHost { get; set; } = "www.google.com";

        /// <summary>
        /// Releases the devices
        /// </summary>
        protected override void DisposeManaged()
        {
            // The base disposal runs first, then the reference is dropped so that GetDevices
            // refuses further access.
            base.DisposeManaged();
            Devices = null;
            LogHistoryAnyway("Devices disposed.", HistoryLogLevel.Information);
        }

        /// <summary>
        /// Gets all batteries.
        /// </summary>
        /// <param name="withRefreshing">Refresh the battery before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.Battery> GetBatteries(bool withRefreshing = false)
        {
            // Without refreshing, the list returned is whatever the last refresh left in the
            // HardwareInfo instance, which may still be empty if nothing has refreshed it yet.
            if (withRefreshing)
            {
                RefreshBatteryList();
            }
            return GetDevices().BatteryList;
        }

        /// <summary>
        /// Gets all BIOSs.
        /// </summary>
        /// <param name="withRefreshing">Refresh the BIOSs before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.BIOS> GetBIOSs(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshBIOSList();
            }
            return GetDevices().BiosList;
        }

        /// <summary>
        /// Gets all CPUs.
        /// </summary>
        /// <param name="withRefreshing">Refresh the CPUs before getting</param>
        /// <param name="includePercentProcessorTime">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Counters_ProcessorInformation
        /// windows management object. It could provide a faster result while refreshing.
        /// Win32_PerfFormattedData_PerfOS_Processor will be used instead.</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.CPU> GetCPUs(bool withRefreshing = false, bool includePercentProcessorTime = true)
        {
            // The flag is passed on only when refreshing; with withRefreshing false it has no
            // effect.
            if (withRefreshing)
            {
                RefreshCPUList(includePercentProcessorTime);
            }
            return GetDevices().CpuList;
        }

        /// <summary>
        /// Gets all drives.
        /// </summary>
        /// <param name="withRefreshing">Refresh the drives before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.Drive> GetDrives(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshDriveList();
            }
            return GetDevices().DriveList;
        }

        /// <summary>
        /// Gets all keyboards.
        /// </summary>
        /// <param name="withRefreshing">Refresh the keyboards before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.Keyboard> GetKeyboards(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshKeyboardList();
            }
            return GetDevices().KeyboardList;
        }

        /// <summary>
        /// Gets local and connected IPv4 addresses (non-async).
        /// For sample, fiber wlan networks will be returned from network adapters.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IPAddress> GetLocalIPv4Addresses()
        {
            // This is a static call on HardwareInfo, so it does not depend on the instance and
            // still works after this service is disposed.
            return HardwareInfo.GetLocalIPv4Addresses();
        }

        /// <summary>
        /// Gets local and connected IPv4 addresses (non-async).
        /// For sample, fiber wlan networks will be returned from network adapters.
        /// </summary>
        /// <param name="networkInterfaceType"><see cref="NetworkInterfaceType"/></param>
        /// <returns></returns>
        public IEnumerable<IPAddress> GetLocalIPv4Addresses(NetworkInterfaceType networkInterfaceType)
        {
            return HardwareInfo.GetLocalIPv4Addresses(networkInterfaceType);
        }

        /// <summary>
        /// Gets local and connected IPv4 addresses (non-async).
        /// For sample, fiber wlan networks will be returned from network adapters.
        /// </summary>
        /// <param name="operationalStatus"><see cref="OperationalStatus"/></param>
        /// <returns></returns>
        public IEnumerable<IPAddress> GetLocalIPv4Addresses(OperationalStatus operationalStatus)
        {
            return HardwareInfo.GetLocalIPv4Addresses(operationalStatus);
        }

        /// <summary>
        /// Gets local and connected IPv4 addresses (non-async).
        /// For sample, fiber wlan networks will be returned from network adapters.
        /// </summary>
        /// <param name="networkInterfaceType"><see cref="NetworkInterfaceType"/></param>
        /// <param name="operationalStatus"><see cref="OperationalStatus"/></param>
        /// <returns></returns>
        public IEnumerable<IPAddress> GetLocalIPv4Addresses(NetworkInterfaceType networkInterfaceType, OperationalStatus operationalStatus)
        {
            return HardwareInfo.GetLocalIPv4Addresses(networkInterfaceType, operationalStatus);
        }

        /// <summary>
        /// Gets all memories.
        /// </summary>
        /// <param name="withRefreshing">Refresh the memories before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.Memory> GetMemories(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshMemoryList();
            }
            return GetDevices().MemoryList;
        }

        /// <summary>
        /// Gets memory status.
        /// </summary>
        /// <param name="withRefreshing">Refresh the memory status before getting</param>
        /// <returns></returns>
        public MemoryStatus GetMemoryStatus(bool withRefreshing = false)
        {
            // The status object comes from the last refresh, so values such as free memory are
            // only as current as that refresh.
            if (withRefreshing)
            {
                RefreshMemoryStatus();
            }
            return GetDevices().MemoryStatus;
        }

        /// <summary>
        /// Gets all monitors.
        /// </summary>
        /// <param name="withRefreshing">Refresh the monitors before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.Monitor> GetMonitors(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshMonitorList();
            }
            return GetDevices().MonitorList;
        }

        /// <summary>
        /// Gets all motherboards.
        /// </summary>
        /// <param name="withRefreshing">Refresh the motherboards before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.Motherboard> GetMotherboards(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshMotherboardList();
            }
            return GetDevices().MotherboardList;
        }

        /// <summary>
        /// Gets all mouses.
        /// </summary>
        /// <param name="withRefreshing">Refresh the mouses before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.Mouse> GetMouses(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshMouseList();
            }
            return GetDevices().MouseList;
        }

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
        public IReadOnlyList<Hardware.Info.NetworkAdapter> GetNetworkAdapters(bool withRefreshing = false, bool includeBytesPerSec = true, bool includeNetworkAdapterConfiguration = true)
        {
            // Both include flags matter only when withRefreshing is true; otherwise the cached
            // adapter list is returned as is.
            if (withRefreshing)
            {
                RefreshNetworkAdapterList(includeBytesPerSec, includeNetworkAdapterConfiguration);
            }
            return GetDevices().NetworkAdapterList;
        }

        /// <summary>
        /// Gets all printers.
        /// </summary>
        /// <param name="withRefreshing">Refresh the printers before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.Printer> GetPrinters(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshPrinterList();
            }
            return GetDevices().PrinterList;
        }

        /// <summary>
        /// Gets all sound devices.
        /// </summary>
        /// <param name="withRefreshing">Refresh the sound devices before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.SoundDevice> GetSoundDevices(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshSoundDeviceList();
            }
            return GetDevices().SoundDeviceList;
        }

        /// <summary>
        /// Gets all video controllers.
        /// </summary>
        /// <param name="withRefreshing">Refresh the video controllers before getting</param>
        /// <returns></returns>
        public IReadOnlyList<Hardware.Info.VideoController> GetVideoControllers(bool withRefreshing = false)
        {
            if (withRefreshing)
            {
                RefreshVideoControllerList();
            }
            return GetDevices().VideoControllerList;
        }

        /// <summary>
        /// Pings a host (www.google.com) to determine whether connection
        /// is available currently.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> IsInternetAvailableAsync()
        {
            // Any exception from the ping, including an invalid host or a network error, is
            // swallowed here and reported as false, so the caller cannot tell an error from an
            // unreachable host.
            try
            {
                return await PingAsync(InternetCheckHost);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Pings a host using asynchronous operations. (www.google.com, 8.8.8.8, etc.)
        /// </summary>
        /// <param name="hostNameOrAddress">Host name or address to ping</param>
        /// <param name="onPingComplete">Call this method from <see cref="Action"/></param>
        public void Ping(string hostNameOrAddress, Action<bool> onPingComplete)
        {
            // The callback gets true or false from HardwareInfo; PingAsync depends on this
            // callback being invoked exactly once to finish.
            HardwareInfo.Ping(hostNameOrAddress, onPingComplete);
        }

        /// <summary>
        /// Pings a host using asynchronous operations. (www.google.com, 8.8.8.8, etc.)
        /// </summary>
        /// <param name="hostNameOrAddress">Host name or address to ping</param>
        public async Task<bool> PingAsync(string hostNameOrAddress)
        {
            // Null, empty and whitespace-only host names are all rejected before any ping is
            // started, and all three raise ArgumentNullException.
            if (string.IsNullOrWhiteSpace(hostNameOrAddress))
            {
                throw new ArgumentNullException(nameof(hostNameOrAddress));
            }
            // The wait runs on a thread-pool task because the callback API gives no awaitable; the
            // task finishes only after the callback has set a value.
            return await Task.Run(async () =>
            {
                // The flag stays null until the callback runs, so null means the ping is still
                // pending rather than failed.
                bool? _pingCompleted = null;
                Ping(hostNameOrAddress, (pingCompleted) =>
                {
                    _pingCompleted = pingCompleted;
                });
                // This polls every 50 ms with no time limit, so if the callback is never invoked
                // the task never completes and the caller waits forever.
                while (_pingCompleted == null)
                {
                    await Task.Delay(50);
                }
                return _pingCompleted.Value;
            });
        }

        /// <summary>
        /// Refreshes all device information into their documents.
        /// </summary>
        public void RefreshAllDevices()
        {
            // Every device list is refreshed in one call, which is slower than refreshing only the
            // lists that are needed.
            GetDevices().RefreshAll();
        }

        /// <summary>
        /// Refreshes battery document.
        /// </summary>
        public void RefreshBatteryList()
        {
            GetDevices().RefreshBatteryList();
        }

        /// <summary>
        /// Refreshes BIOS document.
        /// </summary>
        public void RefreshBIOSList()
        {
            GetDevices().RefreshBIOSList();
        }

        /// <summary>
        /// Refreshes CPU document.
        /// </summary>
        /// <param name="includePercentProcessorTime">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Counters_ProcessorInformation
        /// windows management object. It could provide a faster result while refreshing.
        /// Win32_PerfFormattedData_PerfOS_Processor will be used instead.</param>
        public void RefreshCPUList(bool includePercentProcessorTime = true)
        {
            GetDevices().RefreshCPUList(includePercentProcessorTime);
        }

        /// <summary>
        /// Refreshes driver document.
        /// </summary>
        public void RefreshDriveList()
        {
            GetDevices().RefreshDriveList();
        }

        /// <summary>
        /// Refreshes keyboard document.
        /// </summary>
        public void RefreshKeyboardList()
        {
            GetDevices().RefreshKeyboardList();
        }

        /// <summary>
        /// Refreshes memory document.
        /// </summary>
        public void RefreshMemoryList()
        {
            GetDevices().RefreshMemoryList();
        }

        /// <summary>
        /// Refreshes memory status document.
        /// </summary>
        public void RefreshMemoryStatus()
        {
            GetDevices().RefreshMemoryStatus();
        }

        /// <summary>
        /// Refreshes monitor document.
        /// </summary>
        public void RefreshMonitorList()
        {
            GetDevices().RefreshMonitorList();
        }

        /// <summary>
        /// Refreshes motherboard document.
        /// </summary>
        public void RefreshMotherboardList()
        {
            GetDevices().RefreshMotherboardList();
        }

        /// <summary>
        /// Refreshes mouse document.
        /// </summary>
        public void RefreshMouseList()
        {
            GetDevices().RefreshMouseList();
        }

        /// <summary>
        /// Refreshes network adapter document.
        /// </summary>
        /// <param name="includeBytesPerSec">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Tcpip_NetworkInterface
        /// windows management object. It could provide a faster result while refreshing.</param>
        /// <param name="includeNetworkAdapterConfiguration">Set this parameter <see langword="false"/>
        /// if you want to avoid using Win32_PerfFormattedData_Tcpip_NetworkInterface
        /// windows management object. It could provide a faster result while refreshing.</param>
        public void RefreshNetworkAdapterList(bool includeBytesPerSec = true, bool includeNetworkAdapterConfiguration = true)
        {
            GetDevices().RefreshNetworkAdapterList(includeBytesPerSec, includeNetworkAdapterConfiguration);
        }

        /// <summary>
        /// Refreshes printer document.
        /// </summary>
        public void RefreshPrinterList()
        {
            GetDevices().RefreshPrinterList();
        }

        /// <summary>
        /// Refreshes sound device document.
        /// </summary>
        public void RefreshSoundDeviceList()
        {
            GetDevices().RefreshSoundDeviceList();
        }

        /// <summary>
        /// Refreshes video controller document.
        /// </summary>
        public void RefreshVideoControllerList()
        {
            GetDevices().RefreshVideoControllerList();
        }
        #region Privates

        /// <summary>
        /// Gets the devices
        /// </summary>
        /// <returns></returns>
        protected HardwareInfo GetDevices()
        {
            // Every device accessor goes through this guard, so any getter or refresh called after
            // disposal throws InvalidOperationException rather than returning stale lists.
            if (Disposed)
            {
                throw new InvalidOperationException("Could not access disposed object");
            }
            // Devices is set to null during disposal, so this check also catches use while
            // disposal is in progress, or by a subclass that skipped construction.
            if (Devices == null)
            {
                throw new InvalidOperationException($"{nameof(Devices)} is not initialized");
            }
            return Devices;
        }

        #endregion Privates
    }
}
