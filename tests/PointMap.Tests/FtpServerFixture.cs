/*
 * Picks a free port, starts the Python server process, and returns only once a TCP connection to
 * that port succeeds, so every test sees a running server. Dispose stops the process and deletes
 * both folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PointMap.Tests
{
    /// <summary>
    /// Starts Debian's pyftpdlib on a free port of 127.0.0.1 with a fresh root folder (and a local
    /// folder beside it for the client's files), and stops it again when the tests are done.
    /// </summary>
    public sealed class FtpServerFixture : IDisposable
    {
        public const string User = "user";
        public const string Password = "pass";

        private readonly Process _server;

        public string Root { get; }
        public string Local { get; }
        public string Url { get; }

        public FtpServerFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "ftp-" + Path.GetRandomFileName());
            Local = Root + "-local";
            Directory.CreateDirectory(Root);
            Directory.CreateDirectory(Local);

            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the server to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"ftp://127.0.0.1:{port}";

            var python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            var start = new ProcessStartInfo(python, $"-m pyftpdlib -i 127.0.0.1 -p {port} -w -d \"{Root}\" -u {User} -P {Password}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            _server = Process.Start(start);
            // Output is redirected and read asynchronously with empty handlers, so the server
            // cannot block on a full pipe.
            _server.OutputDataReceived += (s, e) => { };
            _server.ErrorDataReceived += (s, e) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();

            var deadline = DateTime.UtcNow.AddSeconds(15);
            while (true)
            {
                // Retries every 100 ms until the 15-second deadline passes or the server exits;
                // after that, the SocketException leaves the constructor and the fixture fails.
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        return;
                    }
                }
                catch (SocketException) when (DateTime.UtcNow < deadline && !_server.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            if (!_server.HasExited)
            {
                // Kills the whole process tree and waits up to 5 seconds before the folders are
                // removed.
                _server.Kill(true);
                _server.WaitForExit(5000);
            }
            _server.Dispose();
            Directory.Delete(Root, true);
            Directory.Delete(Local, true);
        }
    }
}
