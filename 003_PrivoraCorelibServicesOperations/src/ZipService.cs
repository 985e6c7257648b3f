/*
 * Extracts a zip archive into a folder and builds a zip archive from a folder's files, reporting
 * progress through the inherited Report helpers. Each method validates its input first. It then
 * replaces its result with one whose start report carries the real item count. The loop checks the
 * token before each item and stops on cancellation or a rejected entry. A final step picks the end
 * state: cancellation, a kept internal failure, or completion. Exceptions raised during the work
 * become an exception report, and the result is still returned rather than the exception rethrown.
 */
using FluentValidation.Results;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Operations
{
    public class ZipService : HotOperation, IZipService
    {

        public ZipService()
            : base(nameof(ZipService), true)
        {
            LogInformationHistory("ZipService initialized.");
        }

        public virtual async Task<UnzipResult> UnZipAsync(UnzipInput input, CancellationToken token)
        {
            // This first result survives only if validation fails; the valid path replaces it once
            // the entry count is known.
            var result = new UnzipResult(input, ReportStarted(1d, "Start unzipping..."));
            var inputValid = EnsureInputBeValid(input, new UnzipInputValidator());
            if (inputValid.IsValid)
            {
                try
                {
                    var numEntries = 0;
                    // The archive is opened twice: this pass only counts entries for the progress
                    // total, and the second pass extracts them.
                    using (var s = new ZipInputStream(File.OpenRead(input.SourceFilePath), 4096))
                    {
                        // Moving past an encrypted entry reads it, so this pass needs the password too.
                        s.Password = input.Password;
                        while ((_ = s.GetNextEntry()) != null)
                        {
                            numEntries++;
                        }
                    }

                    // Restarts progress with the entry count as total, which includes folder
                    // entries, so an archive with 3 files and 1 folder reports 4.
                    result = new UnzipResult(input, ReportStarted(numEntries, $"Preparing files for decompressing into '{input.DestinationDirectory}'"));
                    using (var stream = new ZipInputStream(File.OpenRead(input.SourceFilePath), 4096))
                    {
                        stream.Password = input.Password;
                        for (ZipEntry entry; (entry = stream.GetNextEntry()) != null;)
                        {
                            // Cancellation is checked only between entries; a cancel during a
                            // file's copy surfaces through WriteAsync instead, which may throw and
                            // reach the catch as an exception report.
                            if (token.IsCancellationRequested)
                            {
                                result.Progress = ReportCancellationRequested();
                                break;
                            }

                            var directoryName = string.Empty;
                            // A blank entry name stops the whole extraction, not just this entry,
                            // and files already written stay on disk.
                            if (string.IsNullOrWhiteSpace(entry.Name))
                            {
                                result.Progress = ReportInternalFailureOccured("Entry name is not provided.");
                                break;
                            }

                            // Rejects names that resolve outside the destination; for example,
                            // '../x.txt' under 'C:\out' resolves to 'C:\x.txt' and fails the
                            // check.
                            if (!IsInsideDirectory(input.DestinationDirectory, Path.Combine(input.DestinationDirectory, entry.Name)))
                            {
                                result.Progress = ReportInternalFailureOccured($"Entry '{entry.Name}' points outside the destination directory.");
                                break;
                            }

                            directoryName = Path.GetDirectoryName(entry.Name);
                            var fileName = Path.GetFileName(entry.Name);
                            // Parent folders are created before the file because File.Create does
                            // not create missing directories; for a folder entry 'a/b/' this
                            // creates 'a/b', and the continue below skips the file step.
                            if (!string.IsNullOrWhiteSpace(directoryName))
                            {
                                Directory.CreateDirectory(Path.Combine(input.DestinationDirectory, directoryName));
                            }

                            if (entry.IsDirectory)
                            {
                                continue;
                            }

                            result.Progress = ReportProgress($"Fetching '{fileName}'");
                            result.Progress = ReportProgress($"Unzipping '{fileName}'");
                            using (var fileStream = File.Create(Path.Combine(input.DestinationDirectory, entry.Name)))
                            {
                                // Copies the data in 2048-byte chunks; the last Read returns 0, so
                                // one zero-length write runs before the loop ends.
                                var data = new byte[2048];
                                int size;
                                do
                                {
                                    size = stream.Read(data, 0, data.Length);
                                    await fileStream.WriteAsync(data, 0, size, token);
                                } while (size > 0);

                                result.UnzippedFiles.Add(Path.Combine(input.DestinationDirectory, entry.Name));
                                result.Progress = ReportProgress($"'{fileName}' unzipped.");
                            }
                        }
                    }

                    // Picks the end state: a token that is cancelled by now wins, an
                    // internal-failure report left by a break is kept, and otherwise the operation
                    // is completed.
                    result.Progress = token.IsCancellationRequested
                        ? ReportCancellationRequested()
                        : result.Progress.State == OperationState.FailedByInternalFailure ? result.Progress : ReportCompleted("Unzipping completed.");
                    return result;
                }
                catch (Exception ex)
                {
                    // Any exception, including cancellation thrown by the token-aware writes,
                    // becomes an exception report on the returned result.
                    result.Progress = ReportException(ex);
                }
            }
            else
            {
                // Invalid input keeps the initial result, so its progress total stays at 1.
                result.Progress = ReportInvalidInput(inputValid);
            }

            return result;
        }

        /// <summary>
        /// Compares full paths case-insensitively after giving the base exactly one trailing
        /// separator, so 'C:\out' does not match 'C:\outer\x'. The second test accepts the base
        /// folder itself: 'C:\out' becomes 'C:\out\' and equals the base. An empty argument stands
        /// for the current directory.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)
                || string.Equals(fullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar, basePath, StringComparison.OrdinalIgnoreCase);
        }

        public virtual async Task<ZipResult> ZipAsync(ZipInput input, CancellationToken token)
        {
            var result = new ZipResult(input, ReportStarted(1d, "Start zipping..."));
            var inputValid = EnsureInputBeValid(input, new ZipInputValidator());
            if (inputValid.IsValid)
            {
                try
                {
                    // Collects all matching files up front; if nothing matches, the method still
                    // writes an archive with no entries and reports completion.
                    var files = Directory.GetFiles(input.SourceDirectory, input.SearchPattern, input.SearchOption);
                    LogInformationHistory($"There are '{files.Length}' files to be zipped.");
                    result = new ZipResult(input, ReportStarted(files.Length, $"Preparing files for compressing into '{input.ZipFilePath}'"));
                    // File.Create overwrites any existing file at the archive path.
                    using (var stream = new ZipOutputStream(File.Create(input.ZipFilePath), 4096))
                    {
                        LogInformationHistory("stream (ZipOutputStream) opened.");
                        stream.Password = input.Password;
                        stream.SetLevel(7);
                        // One buffer is reused for every file in turn.
                        var buffer = new byte[4096];
                        LogInformationHistory($"Start zipping '{files.Length}' files.");
                        foreach (var file in files)
                        {
                            // As in unzipping, cancellation is checked between files; a cancel
                            // during the token-aware reads or writes may throw into the catch
                            // instead.
                            if (token.IsCancellationRequested)
                            {
                                result.Progress = ReportCancellationRequested();
                                break;
                            }

                            LogInformationHistory("Fetching '" + file + "'");
                            // Keeps the source folder's own name as the entry root: for source
                            // "C:\data\logs" and file "C:\data\logs\a\b.txt" the entry is
                            // "logs/a/b.txt".
                            var entryName = ZipEntry.CleanName(Path.Combine(Path.GetFileName(Path.TrimEndingDirectorySeparator(input.SourceDirectory)), Path.GetRelativePath(input.SourceDirectory, file)));
                            // Stamps each entry with the local time of zipping, not the source
                            // file's own timestamp.
                            var entry = new ZipEntry(entryName) { DateTime = DateTime.Now };
                            // PutNextEntry must precede the writes below, because the bytes
                            // written next belong to this entry.
                            stream.PutNextEntry(entry);
                            result.Progress = ReportProgress($"Zipping '{entryName}'");
                            using (var fileStream = File.OpenRead(file))
                            {
                                int sourceBytes;
                                do
                                {
                                    // Copies the file until ReadAsync returns 0; that final
                                    // zero-length write adds no data.
                                    sourceBytes = await fileStream.ReadAsync(buffer, 0, buffer.Length, token);
                                    await stream.WriteAsync(buffer, 0, sourceBytes, token);
                                } while (sourceBytes > 0);
                            }

                            LogInformationHistory("File '" + file + "' zipped.");

                            result.ZippedFiles.Add(file);
                        }

                        // Finish also runs after a cancel break, so a cancelled run leaves a
                        // complete archive of the files zipped so far.
                        stream.Finish();
                        LogInformationHistory("stream job finished and flushed.");
                    }

                    // Same end-state choice as in unzipping: cancellation first, then any kept
                    // internal failure, else completion.
                    result.Progress = token.IsCancellationRequested
                    ? ReportCancellationRequested()
                    : result.Progress.State == OperationState.FailedByInternalFailure ? result.Progress : ReportCompleted("Zipping completed.");
                    return result;
                }
                catch (Exception ex)
                {
                    result.Progress = ReportException(ex);
                }
            }
            else
            {
                // Invalid input keeps the initial result and skips touching the file system.
                result.Progress = ReportInvalidInput(inputValid);
            }

            return result;
        }
    }
}
