/*
 * Copies one file to another path asynchronously and reports progress on the returned result. The
 * request is validated first. If it passes, the source is opened for shared reading, any existing
 * destination is deleted, and the bytes are streamed across. Meanwhile a background task polls the
 * destination size every 50 ms and reports a percentage. When the copy ends, the poller is
 * cancelled and awaited. The outcome then depends on cancellation, whether the destination exists
 * and whether the two lengths are equal. Exceptions raised during the copy become progress reports
 * instead of escaping.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- SERVICE CLASS ----------------
    public class CopyFileService : HotOperation, ICopyFileService
    {
        public CopyFileService() : base(nameof(CopyFileService), true)
        {
        }


        /// <inheritdoc />
        public virtual async Task<CopyFileResult> CopyAsync(CopyFileInput input, CancellationToken token)
        {
            // The result is created before validation, so every branch returns this same object
            // with only its Progress replaced.
            var result = new CopyFileResult(input, ReportStarted(1,
                $"Coping file '{input.SourceFilePath}' into '{input.DestinationFilePath}'"));

            var validationResult = EnsureInputBeValid(input, new CopyFileInputValidator());
            if (validationResult.IsValid)
            {
                result.Input.ImportFrom(input);

                try
                {
                    // FileShare.ReadWrite lets other handles keep the source open for writing; the
                    // 1024-byte buffer and the true flag enable asynchronous I/O.
                    using (var readerStream = new FileStream(input.SourceFilePath, FileMode.Open, FileAccess.Read,
                        FileShare.ReadWrite, 1024, true))
                    {
                        // The old destination is deleted first, because OpenOrCreate alone would
                        // overwrite in place and leave the trailing bytes of a longer old file.
                        if (File.Exists(input.DestinationFilePath))
                            File.Delete(input.DestinationFilePath);

                        using (var writerStream = new FileStream(input.DestinationFilePath, FileMode.OpenOrCreate,
                            FileAccess.ReadWrite, FileShare.Inheritable, 1024, true))
                        {
                            // The source length is read once for the percentage. If it is zero,
                            // the division below throws, and the poller's catch logs that instead
                            // of reporting progress.
                            var sourceFileInfo = new FileInfo(input.SourceFilePath);
                            // A linked source stops the poller either when the caller cancels or
                            // when the copy finishes and cancels it directly.
                            var progressCancellation = CancellationTokenSource.CreateLinkedTokenSource(token);
                            var progressToken = progressCancellation.Token;
                            var checkDestinationFileStatusTask = Task.Run(async () =>
                            {
                                var destinationFilePath = input.DestinationFilePath;

                                while (!progressToken.IsCancellationRequested)
                                {
                                    try
                                    {
                                        // Task.Delay throws OperationCanceledException once the
                                        // token fires, and that ends the loop without a further
                                        // report.
                                        await Task.Delay(50, progressToken);
                                    }
                                    catch (OperationCanceledException)
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        // A new FileInfo on each pass keeps Length current. For
                                        // example, 500 bytes written of a 2000-byte source gives
                                        // (500*100)/2000 = 25, reported as [25/100].
                                        var destinationFileInfo = new FileInfo(destinationFilePath);
                                        result.Progress = ReportProgress(
                                            $"Coping File {$"[{Convert.ToInt32((destinationFileInfo.Length * 100) / sourceFileInfo.Length)}/100]"}");
                                    }
                                    catch (Exception exception)
                                    {
                                        LogCriticalHistory(
                                            $"Checking copy progress failed due to: {exception.GetType().Name} -> {exception.Message}");
                                    }
                                }
                            });

                            try
                            {
                                // Reading restarts at position 0. CopyToAsync moves 1024-byte
                                // chunks and observes the caller's token.
                                readerStream.Position = 0;
                                await readerStream.CopyToAsync(writerStream, 1024, token);

                                await readerStream.FlushAsync(token);
                                await writerStream.FlushAsync(token);
                            }
                            finally
                            {
                                // Cancelling in finally stops the poller whether the copy
                                // succeeded, threw or was cancelled.
                                progressCancellation.Cancel();
                                progressCancellation.Dispose();
                            }
                            // The poller ends once cancelled; waiting for it keeps a late report from
                            // following the final one.
                            await checkDestinationFileStatusTask;

                            // Success is judged by existence and equal lengths only; the contents
                            // are not compared.
                            var fileCopiedSuccessfully = File.Exists(input.DestinationFilePath) &&
                                                         new FileInfo(input.SourceFilePath).Length ==
                                                         new FileInfo(input.DestinationFilePath).Length;

                            // Cancellation is checked before the length test, so a token cancelled
                            // after the flushes still yields a cancellation report. Cancellation
                            // during the copy raises OperationCanceledException, which is handled
                            // below.
                            result.Progress = token.IsCancellationRequested
                                ? ReportCancellationRequested()
                                : fileCopiedSuccessfully
                                    ? ReportCompleted($"File copied from {input.SourceFilePath} to {input.DestinationFilePath}")
                                    : ReportInternalFailureOccured($"Failed to copy file from {input.SourceFilePath} to {input.DestinationFilePath}");
                            return result;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Failures from opening, deleting, copying or flushing all end here and
                    // replace the started report.
                    result.Progress = ReportException(exception);
                }
            }
            else result.Progress = ReportInvalidInput(validationResult);

            return result;
        }
    }
    // -------------------------- END ---------------------
}
