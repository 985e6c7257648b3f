// Stands in for SqlLocalDbApi and the ISqlLocalDbApi extensions of the MartinCostello.SqlLocalDb package
// (not served here). SQL Server LocalDB is a Windows database engine that this machine lacks, so the
// stand-in answers as a machine without LocalDB: not installed, no instances, no versions; whatever
// needs the engine throws.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MartinCostello.SqlLocalDb
{
    public class SqlLocalDbApi : ISqlLocalDbApi
    {
        public bool AutomaticallyDeleteInstanceFiles { get; set; }

        public StopInstanceOptions StopOptions { get; set; }

        public TimeSpan StopTimeout { get; set; } = TimeSpan.FromMinutes(1);

        public string DefaultInstanceName => "MSSQLLocalDB";

        public string LatestVersion =>
            Versions.Select(v => new Version(v)).OrderBy(v => v).LastOrDefault()?.ToString()
            ?? throw new InvalidOperationException($"No versions of SQL Server LocalDB are installed on {Environment.MachineName}.");

        public IReadOnlyList<string> Versions => Array.Empty<string>();

        public bool IsLocalDBInstalled() => false;

        public IReadOnlyList<string> GetInstanceNames() => Array.Empty<string>();

        public bool InstanceExists(string instanceName) => GetInstanceNames().Contains(instanceName);

        public ISqlLocalDbInstanceInfo CreateInstance(string instanceName, string version) => throw NotInstalled();

        public void DeleteInstance(string instanceName) => throw NotInstalled();

        public ISqlLocalDbInstanceInfo GetInstanceInfo(string instanceName) => throw NotInstalled();

        public ISqlLocalDbVersionInfo GetVersionInfo(string version) => throw NotInstalled();

        public void ShareInstance(string ownerSid, string instanceName, string sharedInstanceName) => throw NotInstalled();

        public string StartInstance(string instanceName) => throw NotInstalled();

        public void StartTracing() => throw NotInstalled();

        public void StopInstance(string instanceName, TimeSpan? timeout) => throw NotInstalled();

        public void StopTracing() => throw NotInstalled();

        public void UnshareInstance(string instanceName) => throw NotInstalled();

        private static InvalidOperationException NotInstalled() =>
            new InvalidOperationException("SQL Server LocalDB is not installed on the local machine.");
    }

    public static class ISqlLocalDbApiExtensions
    {
        /// <summary>
        /// Information about every instance the API names.
        /// </summary>
        public static IReadOnlyList<ISqlLocalDbInstanceInfo> GetInstances(this ISqlLocalDbApi api) =>
            api.GetInstanceNames().Select(api.GetInstanceInfo).ToList();

        /// <summary>
        /// Information about every installed version.
        /// </summary>
        public static IReadOnlyList<ISqlLocalDbVersionInfo> GetVersions(this ISqlLocalDbApi api) =>
            api.Versions.Select(api.GetVersionInfo).ToList();
    }
}
