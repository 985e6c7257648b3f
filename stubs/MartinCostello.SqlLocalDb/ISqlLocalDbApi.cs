// Stands in for the interfaces and StopInstanceOptions of the MartinCostello.SqlLocalDb package (not
// served here), with only the members SqlServerLocalDbService and the LocalDB checker use.
using System;
using System.Collections.Generic;

namespace MartinCostello.SqlLocalDb
{
    /// <summary>
    /// How an instance is stopped.
    /// </summary>
    [Flags]
    public enum StopInstanceOptions
    {
        None = 0,

        KillProcess = 1,

        NoWait = 2
    }

    public interface ISqlLocalDbApi
    {
        string DefaultInstanceName { get; }

        string LatestVersion { get; }

        IReadOnlyList<string> Versions { get; }

        ISqlLocalDbInstanceInfo CreateInstance(string instanceName, string version);

        void DeleteInstance(string instanceName);

        ISqlLocalDbInstanceInfo GetInstanceInfo(string instanceName);

        IReadOnlyList<string> GetInstanceNames();

        ISqlLocalDbVersionInfo GetVersionInfo(string version);

        bool InstanceExists(string instanceName);

        bool IsLocalDBInstalled();

        void ShareInstance(string ownerSid, string instanceName, string sharedInstanceName);

        string StartInstance(string instanceName);

        void StartTracing();

        void StopInstance(string instanceName, TimeSpan? timeout);

        void StopTracing();

        void UnshareInstance(string instanceName);
    }

    public interface ISqlLocalDbInstanceInfo
    {
        string Name { get; }

        bool Exists { get; }

        bool IsRunning { get; }

        bool IsShared { get; }

        string SharedName { get; }

        Version LocalDbVersion { get; }
    }

    public interface ISqlLocalDbVersionInfo
    {
        string Name { get; }

        bool Exists { get; }

        Version Version { get; }
    }
}
