/*
 * Checks EnvironmentService and DevicesService on the machine running the tests: OS and runtime
 * facts, CPU, memory, network adapters, printers, ping and the internet check. It also checks how
 * DevicesService handles blank arguments and use after disposal.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Privora.Corelib.Services.Common;
using Xunit;

public class ServicesCommonTests
{
    [Fact]
    public void EnvironmentFacts()
    {
        using var environment = new EnvironmentService();
        // The XOR of three flags is true when one or all three are set.
        Assert.True(environment.IsLinux() ^ environment.IsWindows() ^ environment.IsOSX());
        Assert.Contains(".NET", environment.GetFrameworkDescription());
        Assert.True(Directory.Exists(environment.GetCurrentDirectory()));
        Assert.NotEmpty(environment.GetLogicalDrives());
        Assert.True(environment.GetProcessorCount() > 0);
        // A 64-bit process is expected exactly when the architecture is not X86.
        Assert.Equal(environment.Is64BitProcess(), environment.GetProcessArchitecture() != System.Runtime.InteropServices.Architecture.X86);
        if (!environment.IsWindows()) Assert.Null(environment.GetX64SystemDirectory());
        Assert.Contains(environment.GetHistory(), x => x.Message == "EnvironmentService initialized.");
    }

    [Fact]
    public async Task DevicesAddressesAndPing()
    {
        // Pointing the internet check at the loopback address lets it pass without outside network
        // access.
        using var devices = new DevicesService { InternetCheckHost = "127.0.0.1" };
        var cpu = Assert.Single(devices.GetCPUs(withRefreshing: true, includePercentProcessorTime: false));
        Assert.Equal((uint)Environment.ProcessorCount, cpu.NumberOfLogicalProcessors);
        Assert.True(devices.GetMemoryStatus(withRefreshing: true).TotalPhysical > 0);
        Assert.Contains(devices.GetNetworkAdapters(withRefreshing: true, includeBytesPerSec: false), x => x.IPAddressList.Contains(IPAddress.Loopback));
        devices.RefreshAllDevices();
        // The test machine is expected to have no printers installed.
        Assert.Empty(devices.GetPrinters());
        Assert.Contains(IPAddress.Loopback, devices.GetLocalIPv4Addresses(NetworkInterfaceType.Loopback));
        Assert.True(await devices.PingAsync("127.0.0.1"));
        Assert.True(await devices.IsInternetAvailableAsync());
    }

    [Fact]
    public async Task DevicesService_RefusesBlankHostsAndUseAfterDispose()
    {
        var devices = new DevicesService();
        await Assert.ThrowsAsync<ArgumentNullException>(() => devices.PingAsync(" "));
        devices.Dispose();
        // After Dispose, reading drives throws, while the local IPv4 addresses can still be read.
        Assert.Throws<InvalidOperationException>(() => devices.GetDrives());
        Assert.NotEmpty(devices.GetLocalIPv4Addresses());
    }
}
