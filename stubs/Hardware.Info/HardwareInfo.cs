// Stands in for Hardware.Info.HardwareInfo of the Hardware.Info package (not served here). The
// real package asks WMI on Windows and reads /proc and /sys on Linux; this one reads /proc, /sys
// and the .NET network, memory and ping APIs. A device class nothing here can enumerate (monitors,
// printers, video controllers, memory modules) stays an empty list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Hardware.Info
{
    public class HardwareInfo
    {
        /// <summary>
        /// The WMI settings have no use without WMI; they are kept for the callers.
        /// </summary>
        public HardwareInfo(bool useAsteriskInWMI = true, TimeSpan? timeoutInWMI = null)
        {
            UseAsteriskInWMI = useAsteriskInWMI;
            TimeoutInWMI = timeoutInWMI ?? TimeSpan.FromSeconds(10);
        }

        public bool UseAsteriskInWMI { get; }
        public TimeSpan TimeoutInWMI { get; }

        public MemoryStatus MemoryStatus { get; private set; } = new MemoryStatus();
        public List<Battery> BatteryList { get; private set; } = new List<Battery>();
        public List<BIOS> BiosList { get; private set; } = new List<BIOS>();
        public List<CPU> CpuList { get; private set; } = new List<CPU>();
        public List<Drive> DriveList { get; private set; } = new List<Drive>();
        public List<Keyboard> KeyboardList { get; private set; } = new List<Keyboard>();
        public List<Memory> MemoryList { get; private set; } = new List<Memory>();
        public List<Monitor> MonitorList { get; private set; } = new List<Monitor>();
        public List<Motherboard> MotherboardList { get; private set; } = new List<Motherboard>();
        public List<Mouse> MouseList { get; private set; } = new List<Mouse>();
        public List<NetworkAdapter> NetworkAdapterList { get; private set; } = new List<NetworkAdapter>();
        public List<Printer> PrinterList { get; private set; } = new List<Printer>();
        public List<SoundDevice> SoundDeviceList { get; private set; } = new List<SoundDevice>();
        public List<VideoController> VideoControllerList { get; private set; } = new List<VideoController>();

        public void RefreshAll()
        {
            RefreshMemoryStatus();
            RefreshBatteryList();
            RefreshBIOSList();
            RefreshCPUList();
            RefreshDriveList();
            RefreshKeyboardList();
            RefreshMemoryList();
            RefreshMonitorList();
            RefreshMotherboardList();
            RefreshMouseList();
            RefreshNetworkAdapterList();
            RefreshPrinterList();
            RefreshSoundDeviceList();
            RefreshVideoControllerList();
        }

        public void RefreshMemoryStatus()
        {
            var info = ReadKeyValues("/proc/meminfo").FirstOrDefault() ?? new Dictionary<string, string>();
            ulong Kb(string key) => info.TryGetValue(key, out var v) && ulong.TryParse(v.Split(' ')[0], out var n) ? n * 1024 : 0;

            MemoryStatus = info.Count > 0
                ? new MemoryStatus { TotalPhysical = Kb("MemTotal"), AvailablePhysical = Kb("MemAvailable"), TotalPageFile = Kb("SwapTotal"), AvailablePageFile = Kb("SwapFree") }
                : new MemoryStatus { TotalPhysical = (ulong)GC.GetGCMemoryInfo().TotalAvailableMemoryBytes };
        }

        public void RefreshBatteryList()
        {
            BatteryList = SysDirectories("/sys/class/power_supply", "BAT").Select(d => new Battery
            {
                EstimatedChargeRemaining = (ushort)ReadNumber(Path.Combine(d, "capacity")),
                BatteryStatusDescription = ReadText(Path.Combine(d, "status")),
                FullChargeCapacity = (uint)(ReadNumber(Path.Combine(d, "energy_full")) + ReadNumber(Path.Combine(d, "charge_full"))),
                DesignCapacity = (uint)(ReadNumber(Path.Combine(d, "energy_full_design")) + ReadNumber(Path.Combine(d, "charge_full_design")))
            }).ToList();
        }

        public void RefreshBIOSList()
        {
            var bios = new BIOS
            {
                Manufacturer = ReadText("/sys/class/dmi/id/bios_vendor"),
                Version = ReadText("/sys/class/dmi/id/bios_version"),
                ReleaseDate = ReadText("/sys/class/dmi/id/bios_date")
            };
            bios.Name = bios.Version;
            BiosList = bios.Manufacturer.Length + bios.Version.Length > 0 ? new List<BIOS> { bios } : new List<BIOS>();
        }

        public void RefreshCPUList(bool includePercentProcessorTime = true)
        {
            var percent = includePercentProcessorTime ? ReadProcessorTimePercent() : 0;

            CpuList = ReadKeyValues("/proc/cpuinfo")
                .Where(x => x.ContainsKey("processor"))
                .GroupBy(x => x.TryGetValue("physical id", out var id) ? id : "0")
                .Select(g =>
                {
                    var first = g.First();
                    string Get(string key) => first.TryGetValue(key, out var v) ? v : string.Empty;
                    return new CPU
                    {
                        Name = Get("model name"),
                        Manufacturer = Get("vendor_id"),
                        SocketDesignation = g.Key,
                        CurrentClockSpeed = double.TryParse(Get("cpu MHz"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var mhz) ? (uint)mhz : 0,
                        NumberOfCores = uint.TryParse(Get("cpu cores"), out var cores) ? cores : (uint)g.Count(),
                        NumberOfLogicalProcessors = (uint)g.Count(),
                        PercentProcessorTime = percent
                    };
                }).ToList();
        }

        /// <summary>
        /// Whole disks under /sys/block; virtual devices without a device link (loop, zram) are
        /// left out.
        /// </summary>
        public void RefreshDriveList()
        {
            DriveList = SysDirectories("/sys/block", "")
                .Where(d => Directory.Exists(Path.Combine(d, "device")))
                .Select(d =>
                {
                    var name = Path.GetFileName(d);
                    return new Drive
                    {
                        Name = "/dev/" + name,
                        Model = ReadText(Path.Combine(d, "device", "model")),
                        SerialNumber = ReadText(Path.Combine(d, "device", "serial")),
                        Size = ReadNumber(Path.Combine(d, "size")) * 512,
                        Partitions = (uint)Directory.GetDirectories(d, name + "*").Length
                    };
                }).ToList();
        }

        public void RefreshKeyboardList() => KeyboardList = ReadInputDevices("kbd").Select(x => new Keyboard { Name = x }).ToList();

        /// <summary>
        /// Memory modules are listed only in the SMBIOS tables, which nothing here reads.
        /// </summary>
        public void RefreshMemoryList() => MemoryList = new List<Memory>();

        /// <summary>
        /// No display is attached to this machine's session, so nothing enumerates monitors.
        /// </summary>
        public void RefreshMonitorList() => MonitorList = new List<Monitor>();

        public void RefreshMotherboardList()
        {
            var board = new Motherboard
            {
                Manufacturer = ReadText("/sys/class/dmi/id/board_vendor"),
                Product = ReadText("/sys/class/dmi/id/board_name"),
                SerialNumber = ReadText("/sys/class/dmi/id/board_serial")
            };
            MotherboardList = board.Manufacturer.Length + board.Product.Length > 0 ? new List<Motherboard> { board } : new List<Motherboard>();
        }

        public void RefreshMouseList() => MouseList = ReadInputDevices("mouse").Select(x => new Mouse { Name = x }).ToList();

        /// <summary>
        /// Bytes per second are sampled over 100 ms when asked for.
        /// </summary>
        public void RefreshNetworkAdapterList(bool includeBytesPerSec = true, bool includeNetworkAdapterConfiguration = true)
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();
            var before = includeBytesPerSec ? interfaces.Select(TryGetStatistics).ToArray() : null;
            if (includeBytesPerSec) Thread.Sleep(100);

            NetworkAdapterList = interfaces.Select((ni, i) =>
            {
                var adapter = new NetworkAdapter
                {
                    Name = ni.Name,
                    Description = ni.Description,
                    AdapterType = ni.NetworkInterfaceType.ToString(),
                    MACAddress = string.Join(":", ni.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))),
                    Speed = ni.Speed > 0 ? (ulong)ni.Speed : 0
                };
                var after = includeBytesPerSec ? TryGetStatistics(ni) : null;
                if (before?[i] != null && after != null)
                {
                    adapter.BytesReceivedPersec = (ulong)Math.Max(0, (after.BytesReceived - before[i].BytesReceived) * 10);
                    adapter.BytesSentPersec = (ulong)Math.Max(0, (after.BytesSent - before[i].BytesSent) * 10);
                }
                if (includeNetworkAdapterConfiguration)
                {
                    var properties = ni.GetIPProperties();
                    adapter.IPAddressList = properties.UnicastAddresses.Select(x => x.Address).ToList();
                    adapter.DefaultIPGatewayList = properties.GatewayAddresses.Select(x => x.Address).ToList();
                    adapter.DNSServerSearchOrderList = properties.DnsAddresses.ToList();
                }
                return adapter;
            }).ToList();
        }

        /// <summary>
        /// No print spooler is asked here, so the list stays empty.
        /// </summary>
        public void RefreshPrinterList() => PrinterList = new List<Printer>();

        /// <summary>
        /// ALSA cards from /proc/asound/cards, e.g. " 0 [PCH ]: HDA-Intel - HDA Intel PCH".
        /// </summary>
        public void RefreshSoundDeviceList()
        {
            SoundDeviceList = ReadText("/proc/asound/cards").Split('\n')
                .Where(x => x.Contains("]:"))
                .Select(x => x.Substring(x.IndexOf("]:", StringComparison.Ordinal) + 2).Split(new[] { " - " }, 2, StringSplitOptions.None))
                .Select(x => new SoundDevice { Name = x.Last().Trim(), ProductName = x.First().Trim() })
                .ToList();
        }

        /// <summary>
        /// Video adapter names need a PCI id database that this machine lacks; the list stays
        /// empty.
        /// </summary>
        public void RefreshVideoControllerList() => VideoControllerList = new List<VideoController>();

        public static IEnumerable<IPAddress> GetLocalIPv4Addresses() => GetIPv4Addresses(x => true);

        public static IEnumerable<IPAddress> GetLocalIPv4Addresses(NetworkInterfaceType networkInterfaceType) =>
            GetIPv4Addresses(x => x.NetworkInterfaceType == networkInterfaceType);

        public static IEnumerable<IPAddress> GetLocalIPv4Addresses(OperationalStatus operationalStatus) =>
            GetIPv4Addresses(x => x.OperationalStatus == operationalStatus);

        public static IEnumerable<IPAddress> GetLocalIPv4Addresses(NetworkInterfaceType networkInterfaceType, OperationalStatus operationalStatus) =>
            GetIPv4Addresses(x => x.NetworkInterfaceType == networkInterfaceType && x.OperationalStatus == operationalStatus);

        /// <summary>
        /// Sends one ICMP echo and calls back once with true when it was answered; a failure of any
        /// kind calls back with false.
        /// </summary>
        public static void Ping(string hostNameOrAddress, Action<bool> onPingComplete)
        {
            var ping = new Ping();
            Task<PingReply> reply;
            try
            {
                reply = ping.SendPingAsync(hostNameOrAddress, 1000);
            }
            catch
            {
                reply = Task.FromException<PingReply>(new PingException(hostNameOrAddress));
            }
            reply.ContinueWith(t =>
            {
                ping.Dispose();
                onPingComplete?.Invoke(t.Status == TaskStatus.RanToCompletion && t.Result.Status == IPStatus.Success);
            });
        }

        private static IEnumerable<IPAddress> GetIPv4Addresses(Func<NetworkInterface, bool> filter) =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(filter)
                .SelectMany(x => x.GetIPProperties().UnicastAddresses)
                .Select(x => x.Address)
                .Where(x => x.AddressFamily == AddressFamily.InterNetwork)
                .ToList();

        private static IPInterfaceStatistics TryGetStatistics(NetworkInterface networkInterface)
        {
            try { return networkInterface.GetIPStatistics(); }
            catch { return null; }
        }

        /// <summary>
        /// Busy share of all processors between two reads of /proc/stat 100 ms apart.
        /// </summary>
        private static ulong ReadProcessorTimePercent()
        {
            ulong[] Sample() => ReadText("/proc/stat").Split('\n')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Skip(1).Select(x => ulong.TryParse(x, out var n) ? n : 0).ToArray();

            var first = Sample();
            if (first.Length < 5) return 0;
            Thread.Sleep(100);
            var second = Sample();

            var total = second.Sum(x => (double)x) - first.Sum(x => (double)x);
            var idle = (double)(second[3] + second[4]) - (first[3] + first[4]);
            return total > 0 ? (ulong)Math.Round(100 * (total - idle) / total) : 0;
        }

        /// <summary>
        /// Names of the /proc/bus/input/devices entries whose handlers include the given one.
        /// </summary>
        private static IEnumerable<string> ReadInputDevices(string handler) =>
            ReadText("/proc/bus/input/devices").Split("\n\n")
                .Where(x => x.Split('\n').Any(l => l.StartsWith("H: Handlers=") && l.Split(' ', '=').Contains(handler)))
                .Select(x => x.Split('\n').FirstOrDefault(l => l.StartsWith("N: Name="))?.Substring(8).Trim('"'))
                .Where(x => !string.IsNullOrEmpty(x))
                .ToList();

        /// <summary>
        /// Blocks of "key : value" lines separated by blank lines, as in /proc/cpuinfo.
        /// </summary>
        private static List<Dictionary<string, string>> ReadKeyValues(string path) =>
            ReadText(path).Split("\n\n", StringSplitOptions.RemoveEmptyEntries)
                .Select(block => block.Split('\n')
                    .Where(l => l.Contains(':'))
                    .Select(l => l.Split(':', 2))
                    .GroupBy(p => p[0].Trim())
                    .ToDictionary(p => p.Key, p => p.First()[1].Trim()))
                .Where(x => x.Count > 0)
                .ToList();

        private static IEnumerable<string> SysDirectories(string path, string prefix) =>
            Directory.Exists(path) ? Directory.GetFileSystemEntries(path, prefix + "*") : Array.Empty<string>();

        private static ulong ReadNumber(string path) => ulong.TryParse(ReadText(path), out var n) ? n : 0;

        private static string ReadText(string path)
        {
            try { return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty; }
            catch { return string.Empty; }
        }
    }
}
