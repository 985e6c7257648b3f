/*
 * Runs OLEDB work in a separate OLEDBProxy process and talks to it over a NetMQ request socket
 * bound to a random localhost TCP port. Each call binds a new socket and starts the proxy with the
 * endpoint, file, connection string and query as arguments. It then sends one command and loops
 * over the replies until one ends the exchange. Query results arrive as chunks gathered in a
 * memory stream and deserialized from the ProtoBuf.Data format, while scalars and name lists
 * arrive as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Privora.IO.Contract;
using Privora.IO.IPC;
using NetMQ;
using NetMQ.Sockets;
using PointMap.Service;
using ProtoBuf.Data;

namespace Privora.IO.Core.Importers.Tabular
{
    public class ProxyOLEDDataReader : OLEDDataReader
    {
        /// <summary>
        /// Shared by every instance. When true, the proxy gets -d and a visible window, and each
        /// shutdown first sleeps seven seconds.
        /// </summary>
        public static bool IsDebugging = false; //debug mode indicator

        /// <summary>
        /// Gets or sets the log file path.
        /// </summary>
        /// <value>
        /// The log file.
        /// </value>
        public string LogFile { get; set; }

        /// <summary>
        /// Applies to each send and each receive separately, not to the whole exchange.
        /// </summary>
        private readonly TimeSpan _timeout = TimeSpan.FromMilliseconds(2000);

        public ProxyOLEDDataReader(string filePath, string extendedProperties = "", string password = "")
            : base (filePath, AccessReaderEngine.Proxied, extendedProperties, password)
        {
        }

        public override DataTable ExecuteQuery(string query)
        {
            var dataTable = new DataTable();

            IPCMessage message = new IPCMessage { Command = Commands.ExecuteQuery };
            var payload = (Stream)ExecuteCommand(message, query);
            // Writing the chunks left the position at the end, so the stream is rewound before it
            // is read.
            payload.Seek(0, SeekOrigin.Begin);
            using (var dataReader = DataSerializer.Deserialize(payload))
            {
                dataTable.Load(dataReader);
            }

            return dataTable;
        }

        public override int ExecuteScalar(string query)
        {
            IPCMessage command = new IPCMessage { Command = Commands.ExecuteScalar };

            return (int)ExecuteCommand(command, query);
        }

        public override List<string> GetDataHoldersNames()
        {
            IPCMessage command = new IPCMessage { Command = Commands.GetDataHolderName };
            // Names come back as one comma-separated string, so a name that itself contains a
            // comma is split into two entries.
            return (List<string>)ExecuteCommand(command, "");
        }

        public override List<string> GetColumnsNames(string dataHolderName)
        {
            IPCMessage command = new IPCMessage { Command = Commands.GetColumnsNames };
            // The data holder name is passed to the proxy as the query argument.
            return (List<string>)ExecuteCommand(command, dataHolderName);
        }

        private object ExecuteCommand(IPCMessage message, string query)
        {
            int total = 0;
            Stream stream = new MemoryStream();
            object retVal = null;
            using (var socket = new RequestSocket())
            {
                // The socket is bound before the proxy starts, so the endpoint given on its
                // command line is already listening.
                string ep = GetEndPoint(socket);
                var proc = GetProcess(query, ep);

                while (true)
                {
                    // A request socket must alternate send and receive, so the same command is
                    // sent again on every pass. After a None reply or a file chunk, this resend is
                    // what asks the proxy for its next reply.
                    if (!socket.TrySendMultipartMessage(_timeout, message.ConvertToNetMQMessage()))
                    {
                        CloseChildProcess(proc);
                        throw new Exception("Could not send request to OLEDB proxy");
                    }

                    NetMQ.NetMQMessage msg = null;
                    // A timeout here stops the proxy and fails the call.
                    if (!socket.TryReceiveMultipartMessage(_timeout, ref msg, 4))
                    {
                        CloseChildProcess(proc);
                        throw new Exception("Response timeout in reading query data from OLEDB proxy");
                    }

                    IPCMessage parsed = IPCMessage.Parse(msg);
                    switch (parsed.Command)
                    {
                        case Commands.None:
                            continue;
                        // Chunks are appended in the order they arrive, and the stream becomes the
                        // result that is returned once Done arrives.
                        case Commands.SendFile:
                            stream.Write(parsed.Payload, 0, parsed.Payload.Length);
                            total += parsed.Payload.Length;
                            retVal = stream;
                            continue;
                        case Commands.ExecuteScalar:
                            retVal = int.Parse(parsed.Text);
                            break;
                        case Commands.GetDataHolderName:
                            retVal = new List<string>(parsed.Text.Split(','));
                            break;
                        case Commands.GetColumnsNames:
                            retVal = new List<string>(parsed.Text.Split(','));
                            break;
                        case Commands.Error:
                            CloseChildProcess(proc);
                            throw new Exception(parsed.Text);
                        // The Done reply is echoed back to the proxy before the gathered stream is
                        // returned.
                        case Commands.Done:
                            var msgDone = new IPCMessage
                            {
                                Command = Commands.Done
                            };
                            socket.SendMultipartMessage(msgDone.ConvertToNetMQMessage());
                            break;
                        default:
                            CloseChildProcess(proc);
                            return retVal;
                    }

                    CloseChildProcess(proc);
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Gives the proxy half a second to exit on its own and kills it otherwise.
        /// </summary>
        protected static void CloseChildProcess(Process proc)
        {
            if (IsDebugging) //wait for 7 seconds
                Thread.Sleep(7000);

            if (!proc.WaitForExit(500))
            {
                proc.Kill();
            }
        }

        protected Process GetProcess(string query, string endpoint)
        {
            var list = new List<string>
            {
                "-e " + endpoint,
                "-f " + QuoteArgument(_filePath),
                "-c " + QuoteArgument(ConnectionString),
                "-q " + QuoteArgument(query)
            };

            var proc = new Process();
            // The proxy is looked up in an OLEDBProxy folder beside the application: for a base
            // directory of C:\app\ this is C:\app\OLEDBProxy\OLEDBProxy.exe on Windows.
            string exeLocaltion = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), "OLEDBProxy", OperatingSystem.IsWindows() ? "OLEDBProxy.exe" : "OLEDBProxy");
            proc.StartInfo.FileName = exeLocaltion;

            if (!string.IsNullOrEmpty(LogFile))
            {
                list.Add(" -l " + QuoteArgument(LogFile));
            }

            if (!IsDebugging)
            {
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;                
            } else
            {
                list.Add("-d");
            }

            proc.StartInfo.Arguments = string.Join(" ", list);
            proc.Start();

            return proc;
        }

        /// <summary>
        /// Wraps a value in quotes so that it is passed to the proxy as a single argument
        /// </summary>
        /// <param name="value">argument value</param>
        /// <returns>quoted argument</returns>
        private static string QuoteArgument(string value)
        {
            // Uses Windows command-line quoting. Backslashes before a quote are doubled and one
            // more escapes the quote, trailing backslashes are doubled before the closing quote,
            // and other backslashes stay single. For example, C:\dir\ becomes "C:\dir\\" and a"b
            // becomes "a\"b".
            var sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value ?? string.Empty)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (ch == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }
                sb.Append(ch);
                backslashes = 0;
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        protected static string GetEndPoint(RequestSocket socket)
        {
            socket.BindRandomPort("tcp://127.0.0.1");

            return socket.Options.LastEndpoint;
        }
    }
}
