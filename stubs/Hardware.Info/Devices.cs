// Stands in for the device classes of the Hardware.Info package (not served here): the same
// class names with the properties this machine's /proc, /sys and .NET can fill.
using System.Collections.Generic;

namespace Hardware.Info
{
    public class Battery
    {
        public uint DesignCapacity { get; set; }
        public uint FullChargeCapacity { get; set; }
        public ushort EstimatedChargeRemaining { get; set; }
        public string BatteryStatusDescription { get; set; } = string.Empty;
        /// <summary>
        /// This ToString gives a one-line summary. The Hardware.Info classes instead list each
        /// property as a name and value, one per line. The same holds for the other ToString
        /// overrides in this file.
        /// </summary>
        public override string ToString() => $"Battery {EstimatedChargeRemaining}% {BatteryStatusDescription}";
    }

    public class BIOS
    {
        public string Manufacturer { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string ReleaseDate { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
        public override string ToString() => $"{Manufacturer} {Version} {ReleaseDate}";
    }

    public class CPU
    {
        public uint CurrentClockSpeed { get; set; }
        public string Manufacturer { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public uint NumberOfCores { get; set; }
        public uint NumberOfLogicalProcessors { get; set; }
        public ulong PercentProcessorTime { get; set; }
        public string SocketDesignation { get; set; } = string.Empty;
        public override string ToString() => $"{Name} ({NumberOfCores} cores, {NumberOfLogicalProcessors} threads)";
    }

    public class Drive
    {
        public string Model { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public uint Partitions { get; set; }
        public string SerialNumber { get; set; } = string.Empty;
        public ulong Size { get; set; }
        public override string ToString() => $"{Name} {Model} {Size} bytes";
    }

    public class Keyboard
    {
        public string Name { get; set; } = string.Empty;
        public override string ToString() => Name;
    }

    public class Memory
    {
        public string BankLabel { get; set; } = string.Empty;
        public ulong Capacity { get; set; }
        public string Manufacturer { get; set; } = string.Empty;
        public uint Speed { get; set; }
        public override string ToString() => $"{BankLabel} {Capacity} bytes";
    }

    public class MemoryStatus
    {
        public ulong AvailablePageFile { get; set; }
        public ulong AvailablePhysical { get; set; }
        public ulong TotalPageFile { get; set; }
        public ulong TotalPhysical { get; set; }
        public override string ToString() => $"{AvailablePhysical} of {TotalPhysical} bytes available";
    }

    public class Monitor
    {
        public string Name { get; set; } = string.Empty;
        public override string ToString() => Name;
    }

    public class Motherboard
    {
        public string Manufacturer { get; set; } = string.Empty;
        public string Product { get; set; } = string.Empty;
        public string SerialNumber { get; set; } = string.Empty;
        public override string ToString() => $"{Manufacturer} {Product}";
    }

    public class Mouse
    {
        public string Name { get; set; } = string.Empty;
        public override string ToString() => Name;
    }

    public class NetworkAdapter
    {
        public string AdapterType { get; set; } = string.Empty;
        public ulong BytesReceivedPersec { get; set; }
        public ulong BytesSentPersec { get; set; }
        public string Description { get; set; } = string.Empty;
        public List<System.Net.IPAddress> DefaultIPGatewayList { get; set; } = new List<System.Net.IPAddress>();
        public List<System.Net.IPAddress> DNSServerSearchOrderList { get; set; } = new List<System.Net.IPAddress>();
        public List<System.Net.IPAddress> IPAddressList { get; set; } = new List<System.Net.IPAddress>();
        public string MACAddress { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public ulong Speed { get; set; }
        public override string ToString() => $"{Name} {MACAddress} {string.Join(", ", IPAddressList)}";
    }

    public class Printer
    {
        public string Name { get; set; } = string.Empty;
        public override string ToString() => Name;
    }

    public class SoundDevice
    {
        public string Name { get; set; } = string.Empty;
        public string ProductName { get; set; } = string.Empty;
        public override string ToString() => Name;
    }

    public class VideoController
    {
        public string Name { get; set; } = string.Empty;
        public override string ToString() => Name;
    }
}
