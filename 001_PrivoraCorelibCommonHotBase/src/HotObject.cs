/*
 * HotObject adds to HotModel a per-instance history log and a life tracker that records birth and
 * death times. Each constructor builds both helpers and then writes a birth entry through
 * LogHistoryAnyway. Disposal runs subclass hooks through a private Dispose(bool), registers death
 * and logs the humanized alive time. The finalizer reaches only the unmanaged hook. State export,
 * import and deep cloning carry the life times and history along with the base model data.
 */
using System.Threading.Tasks;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Humanizer;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Common.HotBase;

public class HotObject : HotModel, IHotDisposer
{
    public HotObject() : base(Guid.NewGuid())
    {
        HistoryLogger = new HistoryLogger();
        LifeTracker = new HotLifeTracker();

        LogHistoryAnyway($"Object born in: {GetBirthTime()}", HistoryLogLevel.Information);
    }

    public HotObject(bool historyEnabled) : base(Guid.NewGuid())
    {
        HistoryLogger = new HistoryLogger(historyEnabled);
        LifeTracker = new HotLifeTracker();

        LogHistoryAnyway($"Object born in: {GetBirthTime()}", HistoryLogLevel.Information);
    }

    public HotObject(DateTime birthTime) : base(Guid.NewGuid())
    {
        HistoryLogger = new HistoryLogger();
        LifeTracker = new HotLifeTracker(birthTime);

        LogHistoryAnyway($"Object born in: {GetBirthTime()}", HistoryLogLevel.Information);
    }

    public HotObject(Guid id, bool historyEnabled = true) : base(id)
    {
        HistoryLogger = new HistoryLogger(historyEnabled);
        LifeTracker = new HotLifeTracker();

        LogHistoryAnyway($"Object born in: {GetBirthTime()}", HistoryLogLevel.Information);
    }

    public HotObject(Guid id, IEnumerable<HistoryLog> logs) : base(id)
    {
        // The null check runs before any helper is built, so a null list fails before the birth
        // entry is written.
        if (logs == null) throw new ArgumentNullException(nameof(logs));

        HistoryLogger = new HistoryLogger(logs);
        LifeTracker = new HotLifeTracker();

        LogHistoryAnyway($"Object born in: {GetBirthTime()}", HistoryLogLevel.Information);
    }

    public HotObject(Guid id, HotLifeTracker lifeTracker) : base(id)
    {
        HistoryLogger = new HistoryLogger();
        // A null tracker is rejected here because GetBirthTime in the birth log on the next line
        // would otherwise dereference it.
        LifeTracker = lifeTracker ?? throw new ArgumentNullException(nameof(lifeTracker));

        LogHistoryAnyway($"Object born in: {GetBirthTime()}", HistoryLogLevel.Information);
    }

    /// <summary>
    /// The finalizer passes false, so only DisposeUnManaged runs, because managed members may
    /// already have been finalized.
    /// </summary>
    ~HotObject()
    {
        Dispose(false);
    }

    [XmlIgnore]
    public bool ManagedDisposed { get; private set; }

    [XmlIgnore]
    public bool UnManagedDisposed { get; private set; }

    private HistoryLogger HistoryLogger { get; set; }
    private HotLifeTracker LifeTracker { get; set; }

    /// <summary>
    /// Both flags must be set. A finalizer-only run sets just UnManagedDisposed, so Disposed stays
    /// false.
    /// </summary>
    public bool Disposed => ManagedDisposed && UnManagedDisposed;
    public bool HistoryEnabled => HistoryLogger.Enabled;

    public override bool Equals(object obj)
    {
        // Equality looks only at type, Id and life times. History is not compared.
        return obj is HotObject x && x.GetType() == GetType() && x.Id == Id && x.LifeTracker.Equals(LifeTracker);
    }

    public override int GetHashCode()
    {
        // The hash comes from the base model alone, not from the life times that Equals also
        // compares.
        return base.GetHashCode();
    }

    public override IEnumerable<HotParam> GetState()
    {
        var entityState = base.GetState();
        var lifeTrackerState = LifeTracker.GetState();

        // Only the base parameters and the life tracker's parameters are combined, so history is
        // not part of the exported state.
        return CombineStates(entityState, lifeTrackerState);
    }

    public override void ImportFrom(HotModel input)
    {
        base.ImportFrom(input);
        // The base import has already run when this cast check fails, so a non-HotObject input
        // leaves base fields copied before InvalidCastException is thrown.
        var hotObject = input as HotObject ?? throw new InvalidCastException("Could not cast " + input.GetType().Name + " to HotObject");

        ResetLifeTracker(hotObject.GetBirthTime(), hotObject.GetDeathTime());
        ResetHistoryLogger(hotObject.HistoryEnabled, hotObject.GetHistory());
    }

    public override string ToString()
    {
        return base.ToString() +
            $" | {LifeTracker} | HistoryEnabled: {HistoryLogger.Enabled}, LastHistory: {HistoryLogger.GetLastHistory()}";
    }

    protected override HotModel PerformClone()
    {
        // MemberwiseClone copies references, so the shallow clone shares the same HistoryLogger
        // and LifeTracker, and entries logged on one appear on the other.
        return MemberwiseClone() as HotObject;
    }

    protected override HotModel PerformDeepClone()
    {
        // This constructor writes its own birth entry, but the logger is replaced on the next
        // line, so the clone ends up with a copy of the source history and no extra entry.
        var result = new HotObject(Id, historyEnabled: true);
        result.HistoryLogger = new HistoryLogger(HistoryLogger.Enabled, HistoryLogger.GetHistory());
        result.HistoryLogger.Enabled = HistoryLogger.Enabled;
        // Replacing the tracker made by the constructor keeps the source's birth and death times
        // instead of the clone's creation time.
        result.LifeTracker = LifeTracker.DeepClone<HotLifeTracker>();

        return result;
    }

    public bool CheckHistoryWith(IEnumerable<HistoryLog> history)
    {
        // Returns false when no logger is set instead of throwing.
        return HistoryLogger?.CheckHistoryWith(history) ?? false;
    }

    public void Dispose()
    {
        if (Disposed) return;

        // Dispose(true) runs the managed hook and then the unmanaged hook. SuppressFinalize then
        // keeps the finalizer from running the unmanaged hook a second time.
        Dispose(true);
        RegisterDeath();
        GC.SuppressFinalize(this);

        // The message is built after RegisterDeath, so the alive time is read once the death time
        // is recorded. maxUnit caps the unit at weeks, so a 60-day lifetime is shown in weeks
        // rather than months.
        LogHistoryAnyway($"Object disposed. alive time: {LifeTracker.GetALiveTime().Humanize(maxUnit: Humanizer.Localisation.TimeUnit.Week)}", HistoryLogLevel.Information);
    }

    public async ValueTask DisposeAsync()
    {
        // The async path awaits DisposeManagedAsync instead of calling DisposeManaged and sets the
        // managed flag itself. Dispose(false) then runs only the unmanaged hook.
        await DisposeManagedAsync();
        ManagedDisposed = true;
        Dispose(false);
        GC.SuppressFinalize(this);

        RegisterDeath();
        LogHistoryAnyway($"Object disposed. alive time: {LifeTracker.GetALiveTime().Humanize(maxUnit: Humanizer.Localisation.TimeUnit.Week)}", HistoryLogLevel.Information);
    }

    public TimeSpan GetALiveTime()
    {
        return LifeTracker.GetALiveTime();
    }

    public DateTime GetBirthTime()
    {
        return LifeTracker.GetBirthTime();
    }

    public DateTime GetDeathTime()
    {
        return LifeTracker.GetDeathTime();
    }

    public IEnumerable<HistoryLog> GetHistory()
    {
        return HistoryLogger.GetHistory();
    }

    public int GetMyGeneration()
    {
        // The result is the garbage collector's current generation for this instance, from 0 up to
        // GC.MaxGeneration.
        return GC.GetGeneration(this);
    }

    public bool IsObjectAlive()
    {
        return LifeTracker.IsObjectAlive();
    }

    public DateTime RegisterDeath()
    {
        return LifeTracker.RegisterDeath();
    }

    /// <summary>
    /// This is an override hook. Dispose() calls DisposeManaged, DisposeAsync calls
    /// DisposeManagedAsync, and DisposeUnManaged runs on all disposal paths, the finalizer
    /// included.
    /// </summary>
    protected virtual void DisposeManaged()
    {
        return;
    }

    protected virtual async ValueTask DisposeManagedAsync()
    {
        await Task.CompletedTask.ConfigureAwait(continueOnCapturedContext: false);
    }

    protected virtual void DisposeUnManaged()
    {
        return;
    }

    /// <summary>
    /// The compiler fills the caller attributes with the calling member, file and line, so entries
    /// point at the subclass call site.
    /// </summary>
    protected void LogCriticalHistory(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
    {
        HistoryLogger.Log(message, HistoryLogLevel.Critical, callerName, callerFilePath, callerLineNumber);
    }

    protected void LogErrorHistory(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
    {
        HistoryLogger.Log(message, HistoryLogLevel.Error, callerName, callerFilePath, callerLineNumber);
    }

    protected void LogHistory(string message, HistoryLogLevel logLevel, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
    {
        HistoryLogger.Log(message, logLevel, callerName, callerFilePath, callerLineNumber);
    }

    protected void LogHistoryAnyway(string message, HistoryLogLevel logLevel, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
    {
        HistoryLogger.LogAnyway(message, logLevel, callerName, callerFilePath, callerLineNumber);
    }

    protected void LogInformationHistory(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
    {
        HistoryLogger.Log(message, HistoryLogLevel.Information, callerName, callerFilePath, callerLineNumber);
    }

    protected void LogWarningHistory(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
    {
        HistoryLogger.Log(message, HistoryLogLevel.Warning, callerName, callerFilePath, callerLineNumber);
    }

    protected void ResetHistoryLogger(bool historyEnabled, IEnumerable<HistoryLog> logs)
    {
        // The whole logger is replaced, so earlier entries are kept only if they are in logs.
        HistoryLogger = new HistoryLogger(historyEnabled, logs);
    }

    protected void ResetLifeTracker(DateTime birthTime, DateTime deathTime)
    {
        // DateTime.MinValue is treated as having no death time, so only the birth time is passed
        // on.
        LifeTracker = deathTime == DateTime.MinValue ?
            new HotLifeTracker(birthTime) :
            new HotLifeTracker(birthTime, deathTime);
    }

    protected void SetHistoryEnabled(bool enabled)
    {
        HistoryLogger.Enabled = enabled;
    }

    /// <summary>
    /// disposing is true only from Dispose(). The finalizer and DisposeAsync pass false and so skip
    /// DisposeManaged.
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
}
