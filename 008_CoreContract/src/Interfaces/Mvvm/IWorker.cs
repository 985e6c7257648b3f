/*
 * Wraps a settable BackgroundWorker, and the Run overloads take its DoWork and RunWorkerCompleted
 * handler types. The fullest overload adds a plain EventHandler for progress and a flag for
 * cancellation support.
 */
using System;
using System.ComponentModel;

namespace Core.Contract.Interfaces.Mvvm
{
    public interface IWorker
    {
        BackgroundWorker BackgroundWorker { get; set; }

        void Run(DoWorkEventHandler doWork);

        void Run(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler onComplete);

        void Run(DoWorkEventHandler workerDoWork, RunWorkerCompletedEventHandler workerRunWorkerCompleted, EventHandler onProgressChanged, bool workerSupportsCancellation);
    }
}
