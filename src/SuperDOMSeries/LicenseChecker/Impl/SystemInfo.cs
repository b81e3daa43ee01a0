/*
 * Holds a snapshot of machine details passed in by the caller: CPU vendor and model, GPU, physical
 * cores, memory in megabytes and a MAC address.
 */
using System.Management;
using System.Net.Http;
using System.Security;

namespace SuperDOMSeries.LicenseChecker.Impl;

public partial class SystemInfo
{
	private string _machineName;
    private string _cpuVendor;
    private string _cpuName;
    private string _gpuName;
    private int _physicalCores;
    private int _systemMemoryMB;
    private string _macAddress;

    public SystemInfo(string machineName, string cpuVendor, string cpuName, string gpuName,
                     int physicalCores, int systemMemoryMB, string macAddress)
    {
        // A null machine name falls back to Environment.MachineName, while every other argument is
        // stored as given, null included.
        _machineName = machineName ?? GetMachineName();
        _cpuVendor = cpuVendor;
        _cpuName = cpuName;
        _gpuName = gpuName;
        _physicalCores = physicalCores;
        _systemMemoryMB = systemMemoryMB;
        _macAddress = macAddress;
    }

    private static string GetMachineName()
    {
        return System.Environment.MachineName;
    }
}
