/*
 * Exercises the operation services (file copy, HTTP download, feedback mail, setup program run,
 * zip and unzip) against local resources only: files in a per-test temp folder, a loopback web
 * server, an SMTP pickup folder and /bin/sh. Each service call is awaited and returns a result
 * whose Progress carries the final OperationState, a Completed flag and a RawMessage, which the
 * tests pass as the assertion message. Failures are checked as states on that result rather than
 * as thrown exceptions. The last test checks that inputs and results compare by value and that
 * DeepClone yields an equal copy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Common;
using Privora.Corelib.Services.Operations;
using Xunit;

public class OperationsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty temp folder;
    /// Dispose removes it with all its contents.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("ops").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// Joins the parts under the temp folder: PathOf("src", "sub", "b.txt") gives
    /// &lt;temp&gt;/src/sub/b.txt.
    /// </summary>
    private string PathOf(params string[] parts) => Path.Combine(new[] { _dir }.Concat(parts).ToArray());

    /// <summary>
    /// Download and mail services get a DevicesService whose InternetCheckHost is the loopback
    /// address, the same machine the local server and pickup folder are on.
    /// </summary>
    private static DevicesService LocalDevices() => new DevicesService { InternetCheckHost = "127.0.0.1" };

    [Fact]
    public async Task CopyFileWithProgress()
    {
        var source = PathOf("source.bin");
        // Bytes 0 to 99 rather than zeros, so the byte-for-byte comparison below catches reordered
        // or dropped data.
        File.WriteAllBytes(source, Enumerable.Range(0, 100).Select(x => (byte)x).ToArray());
        // Progress reports go through the HotCommand into a concurrent queue, so enqueues from
        // whatever thread the service reports on are all kept in order of arrival.
        var reports = new ConcurrentQueue<OperationProgress>();
        using var service = new CopyFileService { ProgressChangedCommand = new HotCommand<OperationProgress>(reports.Enqueue) };

        var result = await service.CopyAsync(new CopyFileInput { SourceFilePath = source, DestinationFilePath = PathOf("copy.bin") }, CancellationToken.None);

        Assert.True(result.Progress.Completed, result.Progress.RawMessage);
        Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(PathOf("copy.bin")));
        // The first report must be Started and the last must equal the result's Progress, so the
        // final state published is the one returned.
        Assert.Equal(OperationState.Started, reports.First().State);
        Assert.Equal(result.Progress, reports.Last());
    }

    [Fact]
    public async Task Copy_OfTinyFilesEndsCompleted()
    {
        using var service = new CopyFileService();
        // One service instance copies ten one-byte files in turn, and each copy must still end
        // Completed, which checks both reuse of a service and copies of a single byte.
        for (var i = 0; i < 10; i++)
        {
            File.WriteAllText(PathOf("tiny" + i), "x");
            var result = await service.CopyAsync(new CopyFileInput { SourceFilePath = PathOf("tiny" + i), DestinationFilePath = PathOf("tiny.copy" + i) }, CancellationToken.None);
            Assert.True(result.Progress.Completed, result.Progress.RawMessage);
        }
    }

    [Fact]
    public async Task DownloadFromLocalWebServer()
    {
        // Binding to port 0 lets the system pick a free port; stopping the TcpListener releases it
        // so the HttpListener can take the same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        using var http = new HttpListener();
        http.Prefixes.Add($"http://127.0.0.1:{port}/");
        http.Start();
        // The server answers exactly one request with 5000 zero bytes and an explicit
        // Content-Length, then closes the response.
        var serve = Task.Run(async () =>
        {
            var context = await http.GetContextAsync();
            var body = new byte[5000];
            context.Response.ContentLength64 = body.Length;
            await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        });
        using var service = new DownloadFileService { DevicesService = LocalDevices() };

        var result = await service.DownloadAsync(new DownloadFileInput { DownloadLink = $"http://127.0.0.1:{port}/setup.zip", DownloadedFilePath = PathOf("setup.zip") }, CancellationToken.None);

        // Awaiting the server task surfaces any exception from it and ensures the response was
        // fully written before the file length is checked.
        await serve;
        Assert.True(result.Progress.Completed, result.Progress.RawMessage);
        Assert.Equal(5000, new FileInfo(PathOf("setup.zip")).Length);
    }

    [Fact]
    public async Task SendFeedbackMailToPickupFolder()
    {
        var pickup = Directory.CreateDirectory(PathOf("mail")).FullName;
        File.WriteAllText(PathOf("log.txt"), "log");
        // With SpecifiedPickupDirectory the SmtpClient writes each message as an .eml file into
        // the pickup folder instead of connecting to a server, so the mail text can be read back.
        var input = new MailFeedbackInput
        {
            From = "app@example.org",
            To = "support@example.org",
            SmtpClient = new SmtpClient("localhost") { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = pickup },
            Feedback = new Feedback { Sender = "Ann", EmailAddress = "ann@example.org", CompanyName = "Acme", Comment = "It works." },
            Attachments = new List<Attachment> { new Attachment(PathOf("log.txt")) }
        };
        using var service = new MailFeedbackService { DevicesService = LocalDevices() };

        var result = await service.SendAsync(input, CancellationToken.None);

        Assert.True(result.Progress.Completed, result.Progress.RawMessage);
        // Assert.Single requires exactly one .eml file; its text must hold the subject built from
        // the feedback's sender and company, the comment line and the attachment's file name.
        var mail = File.ReadAllText(Assert.Single(Directory.GetFiles(pickup, "*.eml")));
        Assert.Contains("Subject: TRACC Support mail from [Ann at Acme]", mail);
        Assert.Contains("Comments: It works.", mail);
        Assert.Contains("log.txt", mail);
    }

    [Fact]
    public async Task RunSetupProgramWithSuccessAndFailureExitCodes()
    {
        using var service = new SetupInstallerService();
        // Runs /bin/sh -c with the given script, so the exit code of the setup process is whatever
        // the script's exit command sets.
        SetupInstallerInput Input(string script) =>
            new SetupInstallerInput { Category = "Engine", FilePath = "/bin/sh", ProcessStartInfo = new ProcessStartInfo("/bin/sh") { ArgumentList = { "-c", script } } };

        var passed = await service.InstallAsync(Input("exit 0"), CancellationToken.None);
        var failed = await service.InstallAsync(Input("exit 13"), CancellationToken.None);

        Assert.True(passed.Progress.Completed, passed.Progress.RawMessage);
        // A nonzero exit code is reported as FailedByInternalFailure, with the code and a
        // bracketed text for it in RawMessage.
        Assert.False(failed.Progress.Completed);
        Assert.Equal(OperationState.FailedByInternalFailure, failed.Progress.State);
        Assert.Contains("exit code 13 (The data is invalid.)", failed.Progress.RawMessage);
    }

    private ZipInput ZipInputOfSourceFolder()
    {
        // Builds src/a.txt and src/sub/b.txt; the *.txt pattern with AllDirectories takes both, so
        // the archive holds two password-protected entries.
        Directory.CreateDirectory(PathOf("src", "sub"));
        File.WriteAllText(PathOf("src", "a.txt"), "alpha");
        File.WriteAllText(PathOf("src", "sub", "b.txt"), "beta");
        return new ZipInput { SourceDirectory = PathOf("src"), SearchPattern = "*.txt", SearchOption = SearchOption.AllDirectories, ZipFilePath = PathOf("out.zip"), Password = "secret" };
    }

    [Fact]
    public async Task ZipFolderWithPasswordAndUnzipIt()
    {
        using var service = new ZipService();
        var zipped = await service.ZipAsync(ZipInputOfSourceFolder(), CancellationToken.None);
        var unzipped = await service.UnZipAsync(new UnzipInput { SourceFilePath = PathOf("out.zip"), DestinationDirectory = PathOf("dest"), Password = "secret" }, CancellationToken.None);

        Assert.True(zipped.Progress.Completed, zipped.Progress.RawMessage);
        Assert.Equal(2, zipped.ZippedFiles.Count);
        Assert.True(unzipped.Progress.Completed, unzipped.Progress.RawMessage);
        // Extracted paths keep the source folder name, so b.txt lands under dest/src/sub rather
        // than dest/sub.
        Assert.Equal("beta", File.ReadAllText(PathOf("dest", "src", "sub", "b.txt")));
        Assert.Equal(2, unzipped.UnzippedFiles.Count);
    }

    [Fact]
    public async Task Unzip_FailsOnWrongPasswordAndOnEntriesOutsideTheDestination()
    {
        using var service = new ZipService();
        await service.ZipAsync(ZipInputOfSourceFolder(), CancellationToken.None);
        var wrong = await service.UnZipAsync(new UnzipInput { SourceFilePath = PathOf("out.zip"), DestinationDirectory = PathOf("dest"), Password = "guess" }, CancellationToken.None);
        // A wrong password makes extraction end as FailedByExceptionOccured.
        Assert.Equal(OperationState.FailedByExceptionOccured, wrong.Progress.State);

        // Disposing the ZipOutputStream at the end of this block finishes the archive before
        // UnZipAsync opens it.
        using (var zip = new ZipOutputStream(File.Create(PathOf("evil.zip"))))
        {
            // The entry name climbs one level out of the destination folder; unzipping must refuse
            // it as FailedByInternalFailure and write no evil.txt beside dest.
            zip.PutNextEntry(new ZipEntry("../evil.txt"));
            zip.Write(new byte[] { 1 });
        }
        var evil = await service.UnZipAsync(new UnzipInput { SourceFilePath = PathOf("evil.zip"), DestinationDirectory = PathOf("dest") }, CancellationToken.None);
        Assert.Equal(OperationState.FailedByInternalFailure, evil.Progress.State);
        Assert.False(File.Exists(PathOf("evil.txt")));
    }

    [Fact]
    public async Task Operations_ReportInvalidInputAndCancellationInsteadOfThrowing()
    {
        using var copy = new CopyFileService();
        var missing = await copy.CopyAsync(new CopyFileInput { SourceFilePath = PathOf("none.bin"), DestinationFilePath = PathOf("x.bin") }, CancellationToken.None);
        // A source file that does not exist is reported as FailedByInvalidInput.
        Assert.Equal(OperationState.FailedByInvalidInput, missing.Progress.State);

        using var zip = new ZipService();
        var input = ZipInputOfSourceFolder();
        // A zip path not ending in .zip is rejected, with a message naming the expected *.zip
        // pattern.
        input.ZipFilePath = PathOf("out.rar");
        Assert.Contains("*.zip", (await zip.ZipAsync(input, CancellationToken.None)).Progress.RawMessage);

        input.ZipFilePath = PathOf("out.zip");
        // The same input, set back to out.zip, with a token that is already cancelled: the result
        // is FailedByCancellationRequested and no file is listed as zipped.
        var cancelled = await zip.ZipAsync(input, new CancellationToken(true));
        Assert.Equal(OperationState.FailedByCancellationRequested, cancelled.Progress.State);
        Assert.Empty(cancelled.ZippedFiles);
    }

    [Fact]
    public void InputsAndResults_DeepClonesEqualTheirSources()
    {
        var zipInput = ZipInputOfSourceFolder();
        // DeepClone must copy SearchOption, and equality must take it into account, as changing it
        // on the clone alone makes the two unequal.
        var zipClone = zipInput.DeepClone();
        Assert.Equal(SearchOption.AllDirectories, zipClone.SearchOption);
        Assert.Equal(zipInput, zipClone);
        zipClone.SearchOption = SearchOption.TopDirectoryOnly;
        Assert.NotEqual(zipInput, zipClone);

        var progress = new OperationProgress(OperationState.Completed, 2, 2, "done");
        // A result with a filled UnzippedFiles list must equal its deep clone.
        var unzipResult = new UnzipResult(new UnzipInput { SourceFilePath = "a.zip", DestinationDirectory = "d" }, progress) { UnzippedFiles = { "d/a.txt" } };
        Assert.Equal(unzipResult, unzipResult.DeepClone());

        var mailInput = new MailFeedbackInput { From = "a@example.org", To = "b@example.org", Feedback = new Feedback { Sender = "Ann" }, Attachments = new List<Attachment> { new Attachment(new MemoryStream(), "a.txt") } };
        Assert.Equal(mailInput, mailInput.DeepClone());
        // Attachments are part of equality: the same mail input with an empty attachment list
        // differs from one with a single attachment.
        Assert.NotEqual(mailInput, new MailFeedbackInput { From = "a@example.org", To = "b@example.org", Feedback = new Feedback { Sender = "Ann" }, Attachments = new List<Attachment>() });
    }
}
