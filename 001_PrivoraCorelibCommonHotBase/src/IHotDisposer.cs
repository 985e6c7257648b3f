/*
 * Joins synchronous and asynchronous disposal with flags for overall, managed and unmanaged
 * disposed state.
 */
using System;

namespace Privora.Corelib.Common.HotBase
{
    public interface IHotDisposer : IDisposable, IAsyncDisposable
    {
        bool Disposed { get; }

        bool ManagedDisposed { get; }

        bool UnManagedDisposed { get; }
    }
}
