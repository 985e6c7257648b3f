/*
 * A disposable base service that keeps its own history log and lifetime record. The constructor
 * checks the name, creates a history logger and a life tracker, and logs an initialization entry.
 * Dispose and DisposeAsync run the subclass cleanup hooks and set both disposal flags. They then
 * record death in the tracker, suppress finalization, append a suffix to Name and log the alive
 * time. Subclasses override the three virtual hooks and write history through the protected Log
 * helpers, which fill in caller details automatically.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Humanizer;
using Humanizer.Localisation;

namespace Privora.Corelib.Common.HotBase
{
    public class HotService : Origin, IHotService, IHotDisposer, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// A null, empty or whitespace-only name throws ArgumentNullException, so Name is never
        /// blank. Equals and GetHashCode rely on that.
        /// </summary>
        public HotService(string name, bool historyEnabled = true) : base(Guid.NewGuid())
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }
            Name = name;
            HistoryLogger = new HistoryLogger(historyEnabled);
            LifeTracker = new HotLifeTracker();
            // This goes through LogAnyway rather than Log, the call the other helpers use.
            LogHistoryAnyway($"Service '{Name}' Initialized.", HistoryLogLevel.Information);
        }
        
        /// <summary>
        /// Runs only if Dispose or DisposeAsync was never called, because both suppress
        /// finalization. It passes false, so only the unmanaged hook runs.
        /// </summary>
        ~HotService()
        {
            Dispose(false);
        }
        /// <summary>
        /// True only when both flags are set. After finalization alone, only UnManagedDisposed is
        /// true, so Disposed stays false.
        /// </summary>
        public bool Disposed => ManagedDisposed && UnManagedDisposed;
        public string Name { get; private set; }
        
        public bool HistoryEnabled => HistoryLogger.Enabled;
        [XmlIgnore]
        public bool ManagedDisposed { get; private set; }
        [XmlIgnore]
        public bool UnManagedDisposed { get; private set; }
        
        private HistoryLogger HistoryLogger { get; set; }
        private HotLifeTracker LifeTracker { get; set; }
        
        #region Overrides

        /// <summary>
        /// Equality is by type and Name only; the id from the base type is not compared.
        /// </summary>
        public override bool Equals(object obj) => obj is HotService x && x.GetType() == GetType() && x.Name == Name;

        /// <summary>
        /// Hashes Name alone, which matches Equals: two services of the same type and name give the
        /// same hash.
        /// </summary>
        public override int GetHashCode() => Name.GetHashCode();
        
        public override string ToString() =>
            $"{base.ToString()} | {LifeTracker} | HistoryEnabled: {HistoryLogger.Enabled}, LastHistory: {HistoryLogger.GetLastHistory()}";

        #endregion  
        
        #region Disposable

        public void Dispose()
        {
            // A second call returns here, so the hooks, the death record and the name suffix
            // happen once.
            if (Disposed) return;
            Dispose(true);
            RegisterDeath();
            GC.SuppressFinalize(this);
            // Equals and GetHashCode read Name, so after this the service compares and hashes
            // differently. For example, a service named "Cache" becomes "Cache ---Disposed".
            Name += " ---Disposed";
            LogHistoryAnyway($"Object disposed. alive time: {GetALiveTime().Humanize()}", HistoryLogLevel.Information);
            
        }

        /// <summary>
        /// Awaits the async managed hook instead of DisposeManaged, then sets ManagedDisposed
        /// itself. Dispose(false) then runs only the unmanaged hook, so DisposeManaged is not
        /// called on this path.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (Disposed) return;
            await DisposeManagedAsync();
            ManagedDisposed = true;
            Dispose(false);
            GC.SuppressFinalize(this);
            RegisterDeath();
            Name += " ---Disposed";
            LogHistoryAnyway($"Object disposed. alive time: {GetALiveTime().Humanize()}", HistoryLogLevel.Information);
        }

        #endregion
        
        #region HotService

        public TimeSpan GetALiveTime() => LifeTracker.GetALiveTime();
        public DateTime GetBirthTime() => LifeTracker.GetBirthTime();
        public DateTime GetDeathTime() => LifeTracker.GetDeathTime();
        public IEnumerable<HistoryLog> GetHistory() => HistoryLogger.GetHistory();
        public void ClearHistory() => HistoryLogger.ClearHistory();
        public bool IsAlive() => LifeTracker.IsObjectAlive();

        protected virtual void DisposeManaged()
        {
        }

        protected virtual async ValueTask DisposeManagedAsync()
        {
            // Awaits an already-completed task, so the default does nothing. Subclasses override
            // this to release managed resources asynchronously.
            await Task.CompletedTask.ConfigureAwait(false);
        }

        protected virtual void DisposeUnManaged()
        {
        }
        
        /// <summary>
        /// The caller attributes let the compiler supply the calling member, file and line at each
        /// call site. Subclasses therefore pass only the message, and the same holds for the other
        /// Log helpers.
        /// </summary>
        protected void LogCriticalHistory(
            string message, 
            [CallerMemberName] string callerName = null,
            [CallerFilePath] string callerFilePath = null, 
            [CallerLineNumber] int callerLineNumber = 0
        ) => HistoryLogger.Log(message, HistoryLogLevel.Critical, callerName, callerFilePath, callerLineNumber);
        
        protected void LogErrorHistory(
            string message, 
            [CallerMemberName] string callerName = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = 0
        ) => HistoryLogger.Log(message, HistoryLogLevel.Error, callerName, callerFilePath, callerLineNumber);
        
        protected void LogHistory(
            string message, 
            HistoryLogLevel logLevel, 
            [CallerMemberName] string callerName = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = 0
        ) => HistoryLogger.Log(message, logLevel, callerName, callerFilePath, callerLineNumber);
        
        protected void LogHistoryAnyway(
            string message, 
            HistoryLogLevel logLevel, 
            [CallerMemberName] string callerName = null,
            [CallerFilePath] string callerFilePath = null, 
            [CallerLineNumber] int callerLineNumber = 0
        ) => HistoryLogger.LogAnyway(message, logLevel, callerName, callerFilePath, callerLineNumber);
        
        protected void LogInformationHistory(
            string message, 
            [CallerMemberName] string callerName = null,
            [CallerFilePath] string callerFilePath = null, 
            [CallerLineNumber] int callerLineNumber = 0
        ) => HistoryLogger.Log(message, HistoryLogLevel.Information, callerName, callerFilePath, callerLineNumber);
        
        protected void LogWarningHistory(
            string message, 
            [CallerMemberName] string callerName = null,
            [CallerFilePath] string callerFilePath = null, 
            [CallerLineNumber] int callerLineNumber = 0
        ) => HistoryLogger.Log(message, HistoryLogLevel.Warning, callerName, callerFilePath, callerLineNumber);

        /// <summary>
        /// Changes logging at run time. HistoryEnabled reads the same logger flag, so it reflects
        /// this at once.
        /// </summary>
        protected void SetHistoryEnabled(bool enabled) => HistoryLogger.Enabled = enabled;


        /// <summary>
        /// With disposing true, the managed hook runs before the unmanaged one. With false, as from
        /// the finalizer or DisposeAsync, only the unmanaged hook runs.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
                ManagedDisposed = true;
            }

            DisposeUnManaged();
            UnManagedDisposed = true;
        }

        private void RegisterDeath() => LifeTracker.RegisterDeath();

        #endregion
    }
}
