/*
 * Export takes ExporterArgs and returns void; Completed carries ExporterCompletedArgs, and the
 * progress members come from IDataProcessor.
 */
using System;
using Core.Contract.IExporter;

namespace Core.Contract.Interfaces
{
    public interface IExporter : IDataProcessor
    {
        event EventHandler<ExporterCompletedArgs> Completed;

        void Export(ExporterArgs args);

        void Cancel();
    }
}
