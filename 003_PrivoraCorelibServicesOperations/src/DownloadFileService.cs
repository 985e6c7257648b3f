/*
 * Downloads a file from a link to a local path with WebClient and reports progress on the returned
 * result. After validation it checks internet availability, then starts the download. Event
 * handlers replace the result's progress as percentages arrive and again on completion. The
 * caller's token cancels the client through a registration, and a cancellation seen after the
 * await overrides the last report.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- SERVICE CLASS ----------------
    public class DownloadFileService : HotOperation, IDownloadFileService
    {
        public DownloadFileService() : base(nameof(DownloadFileService), true)
        {
        }

        /// <inheritdoc />
        public virtual async Task<DownloadFileResult> DownloadAsync(DownloadFileInput input, CancellationToken token)
        {
            // The result is created before validation, so every branch returns this same object
            // with only its Progress replaced.
            var result = new DownloadFileResult(input, ReportStarted(1, "Checking internet connection..."));

            var validationResult = EnsureInputBeValid(input, new DownloadFileInputValidator());
            if (validationResult.IsValid)
            {
                result.Input.ImportFrom(input);

                try
                {
                    // Without internet, no download starts and an internal-failure report is
                    // returned.
                    if (await DevicesService.IsInternetAvailableAsync())
                    {
                        using (var webClient = new WebClient())
                        using (token.Register(webClient.CancelAsync))
                        {
                            // Each handler overwrites result.Progress, so whichever event fires
                            // last decides the report.
                            webClient.DownloadFileCompleted += (s, e) =>
                                result.Progress = ReportCompleted(
                                    $"Download completed successfully into {input.DownloadedFilePath}.");

                            // e.ProgressPercentage runs from 0 to 100 and is passed alongside the
                            // fixed value 100.
                            webClient.DownloadProgressChanged += (s, e) =>
                                result.Progress = ReportProgress(100, e.ProgressPercentage, $"Downloading file...");

                            // The Uri constructor throws for a malformed link, and the catch below
                            // turns that into an exception report.
                            await webClient.DownloadFileTaskAsync(new Uri(input.DownloadLink),
                                input.DownloadedFilePath);
                        }

                        // A cancelled token replaces whatever report the handlers left; otherwise
                        // that report stands.
                        result.Progress = token.IsCancellationRequested
                            ? ReportCancellationRequested()
                            : result.Progress;
                    }
                    else result.Progress = ReportInternalFailureOccured("Could Complete operation, Internet connection is not available.");

                    return result;
                }
                catch (Exception exception)
                {
                    // Failures from the internet check, the Uri or the download itself become the
                    // result's progress report.
                    result.Progress = ReportException(exception);
                }
            }
            else result.Progress = ReportInvalidInput(validationResult);

            return result;
        }
    }
    // -------------------------- END ---------------------
}
