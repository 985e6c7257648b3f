using System;
using System.ComponentModel;
using Core.Contract.Interfaces.Mvvm;

namespace Core.Service.Mvvm
{
    /// <summary>
    /// Runs work on a new BackgroundWorker each time, keeping the last one in BackgroundWorker so
    /// callers can report progress or cancel it.
    /// </summary>
    public class AsyncWorker : IWorker
    {
        public BackgroundWorker BackgroundWorker { get; set; }

        public void Run(DoWorkEventHandler doWork)
        {
            Run(doWork, null);
        }

        public void Run(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler onComplete)
        {
            Run(doWork, onComplete, null, false);
        }

        /// <summary>
        /// Progress is reported only when <paramref name="onProgressChanged"/> is given; it gets
        /// the worker's ProgressChangedEventArgs.
        /// </summary>
        public void Run(DoWorkEventHandler workerDoWork, RunWorkerCompletedEventHandler workerRunWorkerCompleted, EventHandler onProgressChanged, bool workerSupportsCancellation)
        {
            BackgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = onProgressChanged != null,
                WorkerSupportsCancellation = workerSupportsCancellation
            };
            BackgroundWorker.DoWork += workerDoWork;
            if (workerRunWorkerCompleted != null)
            {
                BackgroundWorker.RunWorkerCompleted += workerRunWorkerCompleted;
            }
            if (onProgressChanged != null)
            {
                BackgroundWorker.ProgressChanged += (sender, e) => onProgressChanged(sender, e);
            }
            BackgroundWorker.RunWorkerAsync();
        }
    }
}
