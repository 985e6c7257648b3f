/*
 * Contract for a named disposable service reporting its birth, death and alive times, whether it
 * is alive, and a clearable HistoryLog history behind a HistoryEnabled flag.
 */
using System;
using System.Collections.Generic;

namespace Privora.Corelib.Common.HotBase
{
    public interface IHotService : IHotDisposer
    {
        string Name { get; }

        bool HistoryEnabled { get; }

        TimeSpan GetALiveTime();

        DateTime GetBirthTime();

        DateTime GetDeathTime();

        IEnumerable<HistoryLog> GetHistory();

        void ClearHistory();

        bool IsAlive();
    }
}
