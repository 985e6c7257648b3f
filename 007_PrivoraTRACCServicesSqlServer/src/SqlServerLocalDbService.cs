/*
 * Manages SQL Server LocalDB instances and versions by forwarding every call to one SqlLocalDbApi
 * object that the constructor creates with a stop timeout, stop options and an automatic
 * file-deletion flag. The only logic the class adds is a 30-second fallback when StopInstance
 * receives no timeout. Disposal clears the API reference, so every member must be called before
 * the service is disposed.
 */
using System;
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;
using MartinCostello.SqlLocalDb;

namespace Privora.TRACC.Services.SqlServer
{
    public interface ISqlServerLocalDbService : IHotService
    {
        string DefaultInstanceName { get; }
        string LatestVersion { get; }
        IReadOnlyList<string> Versions { get; }

        ISqlLocalDbInstanceInfo CreateInstance(string instanceName, string version);
        void DeleteInstance(string instanceName);
        ISqlLocalDbInstanceInfo GetInstanceInfo(string instanceName);
        IReadOnlyList<string> GetInstanceNames();
        IReadOnlyList<ISqlLocalDbInstanceInfo> GetInstances();
        ISqlLocalDbVersionInfo GetVersionInfo(string version);
        IReadOnlyList<ISqlLocalDbVersionInfo> GetVersions();
        bool InstanceExists(string instanceName);
        bool IsLocalDbInstalled();
        void ShareInstance(string ownerSid, string instanceName, string sharedInstanceName);
        string StartInstance(string instanceName);
        void StartTracing();
        void StopInstance(string instanceName, TimeSpan? timeout);
        void StopTracing();
        void UnshareInstance(string instanceName);
    }

    public class SqlServerLocalDbService : HotService, ISqlServerLocalDbService
    {
        /// <summary>
        /// Uses a 30-second stop timeout and StopInstanceOptions.NoWait, and turns off automatic
        /// deletion of instance files.
        /// </summary>
        public SqlServerLocalDbService() : this(30, StopInstanceOptions.NoWait, false)
        {
        }

        /// <summary>
        /// The timeout is given in whole seconds and converted with TimeSpan.FromSeconds, so 30
        /// becomes 00:00:30. All three settings are stored on the API object and apply to every
        /// operation routed through it.
        /// </summary>
        public SqlServerLocalDbService(int stopTimeoutInSeconds, StopInstanceOptions stopOptions, bool automaticallyDeleteInstanceFiles) : base("SqlServerLocalDbService", true)
        {
            LocalDbApi = new SqlLocalDbApi()
            {
                StopTimeout = TimeSpan.FromSeconds(stopTimeoutInSeconds),
                StopOptions = stopOptions,
                AutomaticallyDeleteInstanceFiles = automaticallyDeleteInstanceFiles
            };

        }

        /// <summary>
        /// This is the single object that every public member delegates to. It is set only in the
        /// constructor and cleared on disposal.
        /// </summary>
        private ISqlLocalDbApi LocalDbApi { get; set; }
        
        public string DefaultInstanceName => LocalDbApi.DefaultInstanceName;

        public string LatestVersion => LocalDbApi.LatestVersion;

        public IReadOnlyList<string> Versions => LocalDbApi.Versions;

        protected override void DisposeManaged()
        {
            // Every member dereferences LocalDbApi without a null check, so any call made after
            // disposal throws instead of reaching LocalDB.
            LocalDbApi = null;

            base.DisposeManaged();
        }

        public ISqlLocalDbInstanceInfo CreateInstance(string instanceName, string version)
        {
           return LocalDbApi.CreateInstance(instanceName, version);
        }

        public void DeleteInstance(string instanceName)
        {
            LocalDbApi.DeleteInstance(instanceName);
        }

        public ISqlLocalDbInstanceInfo GetInstanceInfo(string instanceName)
        {
            return LocalDbApi.GetInstanceInfo(instanceName);
        }

        public IReadOnlyList<string> GetInstanceNames()
        {
            return LocalDbApi.GetInstanceNames();
        }

        public IReadOnlyList<ISqlLocalDbInstanceInfo> GetInstances()
        {
            return LocalDbApi.GetInstances();
        }

        public ISqlLocalDbVersionInfo GetVersionInfo(string version)
        {
            return LocalDbApi.GetVersionInfo(version);
        }

        public IReadOnlyList<ISqlLocalDbVersionInfo> GetVersions()
        {
            return LocalDbApi.GetVersions();
        }

        /// <summary>
        /// Declared virtual so that subclasses can replace the existence check without touching the
        /// other forwarded calls.
        /// </summary>
        public virtual bool InstanceExists(string instanceName)
        {
            return LocalDbApi.InstanceExists(instanceName);
        }

        /// <summary>
        /// Declared virtual like InstanceExists, which lets the installation check be overridden on
        /// its own.
        /// </summary>
        public virtual bool IsLocalDbInstalled()
        {
            return LocalDbApi.IsLocalDBInstalled();
        }

        public void ShareInstance(string ownerSid, string instanceName, string sharedInstanceName)
        {
            LocalDbApi.ShareInstance(ownerSid, instanceName, sharedInstanceName);
        }

        public string StartInstance(string instanceName)
        {
            return LocalDbApi.StartInstance(instanceName);
        }

        public void StartTracing()
        {
            LocalDbApi.StartTracing();
        }

        public void StopInstance(string instanceName, TimeSpan? timeout)
        {
            // A null timeout falls back to a fixed 30 seconds, not to the StopTimeout given to the
            // constructor. For example, a service built with 60 seconds still waits up to 30
            // seconds when StopInstance(name, null) is called.
            LocalDbApi.StopInstance(instanceName, timeout ?? TimeSpan.FromSeconds(30));
        }

        public void StopTracing()
        {
            LocalDbApi.StopTracing();
        }

        public void UnshareInstance(string instanceName)
        {
            LocalDbApi.UnshareInstance(instanceName);
        }
    }
}
