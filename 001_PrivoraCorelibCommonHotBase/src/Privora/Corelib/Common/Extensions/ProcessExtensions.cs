/*
 * Lets callers await a Process's exit: the task completes when Exited fires or at once if the
 * process has already exited, and is cancelled through the token.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Common.Extensions
{
    public static class ProcessExtensions
    {
        #region Methods

        public static async Task WaitForExitAsync(this Process process, CancellationToken token)
        {
            if (process == null)
                throw new ArgumentNullException(nameof(process));

            // Continuations run asynchronously, so awaiting code does not run inline inside the
            // Exited handler.
            var processTaskCompletionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

            // Without this the Process never raises Exited.
            process.EnableRaisingEvents = true;

            process.Exited += (sender, args) => processTaskCompletionSource.TrySetResult(true);

            // The process may have exited before the handler was attached.
            if (process.HasExited)
                processTaskCompletionSource.TrySetResult(true);

            // A default token can never be cancelled, so nothing is registered; after a cancel the
            // await throws TaskCanceledException.
            if (!token.Equals(default))
                token.Register(() => processTaskCompletionSource.TrySetCanceled());


            await processTaskCompletionSource.Task.ConfigureAwait(false);
        }

        #endregion
    }
}
