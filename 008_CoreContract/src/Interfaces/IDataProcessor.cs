/*
 * Progress contract extended by IExporter, IGeocoder and IMergeShapeFiles: settable progress,
 * start ticks and a change event.
 */
using System;

namespace Core.Contract.Interfaces
{
    public interface IDataProcessor
    {
        int Progress { get; set; }

        long StartTimeTicks { get; set; }

        event EventHandler ProgressChanged;
    }
}
