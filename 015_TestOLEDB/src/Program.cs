/*
 * Runs a console worker that connects a NetMQ response socket to the endpoint given on the command
 * line and answers requests about a spreadsheet, Access, dBase or CSV file read through OLE DB
 * readers. Parsed options are copied into static fields so logging and exiting can see them from
 * anywhere. A receive loop answers Hello and keeps waiting; the first other request ends the loop
 * after its handler runs. Query results are serialized into memory and handed out in 1 MB chunks,
 * each pulled by a further client request. Failures are logged to the console and an optional file
 * and reported to the client as ServerError messages.
 */
using Privora.IO.Contract;
using Privora.IO.Core.Importers.Tabular;
using Privora.IO.IPC;
using CommandLine;
using NetMQ;
using NetMQ.Sockets;
using ProtoBuf.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace TestOLEDB
{
    class Program
    {
        /// <summary>
        /// Used for every send and receive and as the linger time, so a silent client ends the
        /// worker after about two seconds.
        /// </summary>
        static TimeSpan _socket_timeout = TimeSpan.FromMilliseconds(2000);
        /// <summary>
        /// Copied from the options before anything runs; when null or empty, logging goes to the
        /// console only.
        /// </summary>
        static string _logFile;
        static bool _isDebugging;

        /// <summary>
        /// Failure paths leave through Environment.Exit with -1, so they never reach the final
        /// return; only a run that parsed and finished without an exception returns 0.
        /// </summary>
        static int Main(string[] args)
        {
            Parser.Default.ParseArguments<Options>(args)
                .WithNotParsed<Options>(errs => HandleParseError(errs))
                .WithParsed<Options>(opts =>
                {
                    try
                    {
                        _logFile = opts.LogFile;
                        _isDebugging = opts.Debug;

                        RunOptionsAndReturnExitCode(opts);
                    }
                    catch (Exception ex)
                    {
                        Log($"Exception occured: {ex.Message}\n{ex.StackTrace}");
                        Exit(-1);
                    }
                });

            Log($"Exiting normally");
            return 0; 
        }

        private static void RunOptionsAndReturnExitCode(Options opts)
        {
            Log($"Execution params:{opts.ToString()}");

            // The ">" prefix makes NetMQ connect to the endpoint rather than bind it, so the
            // client must already be listening there.
            using (ResponseSocket socket = new ResponseSocket(@">"+ opts.Endpoint))
            {   
                // NetMQ drops unsent messages at close unless the socket lingers, and the last
                // reply is sent just before the process ends.
                socket.Options.Linger = _socket_timeout;
                while (true)
                {
                    Log($"Waiting for request");
                    
                    NetMQMessage msg = null;
                    // A timeout on a request is answered with a ServerError reply before
                    // returning; it is not treated as a clean end.
                    if (socket.TryReceiveMultipartMessage(_socket_timeout, ref msg) == false)
                    {
                        Exception ex = new Exception("The client didn't respond in a timely manner (" + _socket_timeout.ToString() + ")" );
                        SendException(socket, ex);
                        return;
                    }

                    IPCMessage resMsg = IPCMessage.Parse(msg);
                    
                    Log($"received request " + resMsg.Command.ToString());

                    try
                    {
                        // Only Hello loops back for another request. Every other case falls
                        // through to the break after the switch, so one data request or GoodBye
                        // ends the conversation. A command with no case here sends no reply.
                        switch (resMsg.Command)
                        {
                            case Commands.Hello:
                                SendHello(socket);
                                continue;
                            case Commands.Query:
                                SendQueryResults(opts, socket);
                                break;
                            case Commands.GetScalarValue:
                                SendScalarResults(opts, socket);
                                break;
                            case Commands.GetDataHoldersNames:
                                SendTableNames(opts, socket);
                                break;
                            case Commands.GetColumnsNames:
                                SendColumnNames(opts, socket);
                                break;
                            // A ServerError from the client is answered the same way as GoodBye.
                            case Commands.ServerError:
                            case Commands.GoodBye:
                                SendGoodBye(socket);
                                break;
                        }//End Switch

                        break;

                    }
                    catch (Exception ex)
                    {
                        // The exception is sent to the client as a ServerError reply and the loop
                        // stops, so this process does not exit with -1.
                        SendException(socket, ex);
                        break;
                    }
                }//End while.

                Log("Nothing to do.");
            }
            // Waits until the lingering last reply has gone out.
            NetMQConfig.Cleanup();
        }

        private static void SendException(NetMQSocket socket, Exception ex)
        {
            if (ex == null) return;

            Log($"Sending Exception: {ex.Message}");

            // The client receives the stack trace as well as the message, joined with newlines.
            string msg = $"Message: {ex.Message}\nStack Trace: {ex.StackTrace}";
            var exceptionMessage = new IPCMessage(){
                Command = Commands.ServerError,
                Text = msg
            };

            var netMQMessage = exceptionMessage.ConvertToNetMQMessage();
            socket.TrySendMultipartMessage(_socket_timeout, netMQMessage);
        }

        private static void SendHello(ResponseSocket socket)
        {
            Log($"Sending Hello");

            IPCMessage msg = new IPCMessage()
            {
                Command = Commands.Hello
            };

            var netMQMessage = msg.ConvertToNetMQMessage();
            socket.TrySendMultipartMessage(_socket_timeout, netMQMessage);
        }

        private static void SendGoodBye(NetMQSocket socket)
        {
            Log($"Sending Goodbye");

            IPCMessage msg = new IPCMessage()
            {
                Command = Commands.GoodBye
            };

            var netMQMessage = msg.ConvertToNetMQMessage();
            socket.TrySendMultipartMessage(_socket_timeout, netMQMessage);
        }

        /// <summary>
        /// Streams the query result in request-response steps: send one chunk, wait for the client,
        /// and repeat while it keeps sending Query. For a 2.5 MB result the client gets 1 MB, 1 MB
        /// and 0.5 MB, and then one more Query makes Read return 0 and leads to GoodBye.
        /// </summary>
        private static void SendQueryResults(Options opts, NetMQSocket socket)
        {
            // One 1 MB buffer is reused for each chunk; PayloadSize tells the client how many of
            // its bytes are valid this time.
            byte[] bytes = new byte[1024 * 1024];
            using (Stream stream = OpenDataReaderStream(opts))
            {
                do
                {
                    int bytesCount = stream.Read(bytes, 0, bytes.Length);
                    if (bytesCount <= 0)
                        break;

                    Log($"Sending query result");

                    IPCMessage msg = new IPCMessage()
                    {
                        Command = Commands.QueryResult,
                        Payload= bytes,
                        PayloadSize = bytesCount,
                    };

                    var netMQMessage = msg.ConvertToNetMQMessage();
                    socket.TrySendMultipartMessage(_socket_timeout, netMQMessage);

                    // TryReceiveMessage ends the whole process if the client goes quiet, so a
                    // stalled transfer never returns here.
                    Log($"Waiting for next query request");

                } while (TryReceiveMessage(socket).Command == Commands.Query);
            }

            // Sent when the data runs out or the client stops asking with Query.
            SendGoodBye(socket);

            // The client answers the GoodBye with its own; waiting for it keeps the connection
            // open until the client has sent it.
            NetMQMessage done = null;
            socket.TryReceiveMultipartMessage(_socket_timeout, ref done);
        }

        private static void SendScalarResults(Options opts, NetMQSocket socket)
        {
            // Unlike the other handlers, this builds a plain ACE reader whatever the file
            // extension, and it ignores the connection string option.
            OLEDDataReader sr = new OLEDDataReader(opts.File, AccessReaderEngine.ACE);
            int Result = sr.ExecuteScalar(opts.Query);

            IPCMessage msg = new IPCMessage()
            {
                Command = Commands.GetScalarValue,
                Text = Result.ToString()
            };

            var netMQMessage = msg.ConvertToNetMQMessage();
            socket.TrySendMultipartMessage(_socket_timeout, netMQMessage);
        }

        /// <summary>
        /// Table names are joined with commas, so a name that itself contains a comma cannot be
        /// told apart on the client side.
        /// </summary>
        private static void SendTableNames(Options opts, ResponseSocket socket)
        {
            OLEDDataReader sr = GetReaderByFileExtension(opts);
            List<string> tableNames = sr.GetDataHoldersNames();

            IPCMessage msg = new IPCMessage()
            {
                Command = Commands.GetDataHoldersNames,
                Text = string.Join(",", tableNames)
            };

            var netMQMessage = msg.ConvertToNetMQMessage();
            socket.TrySendMultipartMessage(_socket_timeout, netMQMessage);
        }

        private static void SendColumnNames(Options opts, ResponseSocket socket)
        {
            OLEDDataReader sr = GetReaderByFileExtension(opts);
            // For this command the query option carries the table name, not SQL.
            string tableName = opts.Query;

            List<string> columns = sr.GetColumnsNames(tableName);
            IPCMessage msg = new IPCMessage()
            {
                Command = Commands.GetColumnsNames,
                Text = string.Join(",", columns)
            };

            var netMQMessage = msg.ConvertToNetMQMessage();
            socket.TrySendMultipartMessage(_socket_timeout, netMQMessage);
        }

        /// <summary>
        /// On timeout this calls Environment.Exit(-1) and never returns; the null return only
        /// satisfies the compiler.
        /// </summary>
        private static IPCMessage TryReceiveMessage(NetMQSocket socket)
        {
            NetMQMessage msg = null;
            if (socket.TryReceiveMultipartMessage(_socket_timeout, ref msg))
                return IPCMessage.Parse(msg);

            Environment.Exit(-1);
            return null;
        }

        /// <summary>
        /// Runs the whole query into a DataTable and serializes it with protobuf-net into a
        /// MemoryStream, so the full result sits in memory before any chunk is sent.
        /// </summary>
        private static Stream OpenDataReaderStream(Options opts)
        {
            DataTable dt = GetReaderByFileExtension(opts).ExecuteQuery(opts.Query);
            Stream stream = new MemoryStream();
            using (DataTableReader dr = dt.CreateDataReader())
            {
                DataSerializer.Serialize(stream, dr);
            }

            // Rewinds to the start so the caller's first Read starts at byte zero.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// Picks the reader type and engine from the extension, compared case-insensitively: .xls
        /// uses Jet with Excel 8.0 properties, .xlsx uses ACE with Excel 12.0, and both set HDR=NO.
        /// Any extension not listed throws, and the handler sends that error to the client.
        /// </summary>
        private static OLEDDataReader GetReaderByFileExtension(Options opts)
        {
            OLEDDataReader reader = null;
            string extension = Path.GetExtension(opts.File);
            if (extension != null)
            {
                switch (extension.ToLower())
                {
                    case ".xls":
                        {
                            string cs = "Excel 8.0;HDR=NO;";
                            reader = new ExcelOLEDBDataReader(opts.File, AccessReaderEngine.Jet, cs);
                            break;
                        }
                    case ".xlsx":
                        {
                            string cs = "Excel 12.0;HDR=NO;";
                            reader = new ExcelOLEDBDataReader(opts.File, AccessReaderEngine.ACE, cs);
                            break;
                        }
                    case ".mdb":
                    case ".accdb":
                        {
                            reader = new AccessOLEDBDataREader(opts.File, AccessReaderEngine.ACE);
                            break;
                        }
                    // This case returns at once, so a connection string option does not reach a
                    // .dbf reader.
                    case ".dbf":
                        {
                            return new OLEDDataReader(opts.File, AccessReaderEngine.ACE);
                        }
                    case ".csv":
                        {
                            reader = new CsvOLEDBDataReader(opts.File, AccessReaderEngine.ACE);
                            break;
                        }
                    default:
                        {
                            throw new Exception($"The {extension} file type is no supported!");
                        }
                }
            }

            // A supplied connection string replaces the one the chosen reader built.
            if (!string.IsNullOrEmpty(opts.ConnectionString))
            {
                reader.OledbConnection.ConnectionString = opts.ConnectionString;
            }

            return reader;
        }

        /// <summary>
        /// Invoked by the parser when arguments are missing or invalid; it logs each error and
        /// exits with -1.
        /// </summary>
        private static void HandleParseError(IEnumerable<Error> errs)
        {
            Log("Invalid Arguments:");
            foreach (var err in errs)
            {
                Log(err.ToString());
            }

            Exit(-1);
        }

        /// <summary>
        /// In debug mode the process waits for a key press before exiting, so the console window
        /// stays readable.
        /// </summary>
        private static void Exit(int code)
        {
            if (_isDebugging == true)
            {
                Console.ReadKey();
            }
            Environment.Exit(code);
        }

        /// <summary>
        /// Every message goes to standard output and, when a log file is set, is also appended to
        /// that file.
        /// </summary>
        private static void Log(string log)
        {
            Console.WriteLine(log);
            LogToFile(log);
        }

        private static void LogToFile(string log)
        {
            if (string.IsNullOrEmpty(_logFile))
                return;

            // Appends each call, opening and closing the file every time, so earlier runs stay in
            // the file.
            File.AppendAllText(_logFile, log + Environment.NewLine);
        }

        /// <summary>
        /// Command-line options bound by CommandLineParser; endpoint and query are required,
        /// everything else is optional.
        /// </summary>
        public class Options
        {
            [Option('e', "endpoint", Required = true, HelpText = "Set endpoint.")]
            public string Endpoint { get; set; }

            [Option('q', "query", Required = true, HelpText = "Set query.")]
            public string Query { get; set; }

            [Option('f', "file", Required = false, HelpText = "Set file.")]
            public string File { get; set; }

            [Option('c', "cs", Required = false, HelpText = "Set ConnectionString.")]
            public string ConnectionString { get; set; }

            [Option('l', "logfile", Required = false, HelpText = "Set log file path.")]
            public string LogFile { get; set; }

            [Option('d', "debugging", Required = false, HelpText = "Set debug = 1.")]
            public bool Debug { get; set; }

            public override string ToString()
            {
                // A non-empty connection string is shown only as "***" so it does not reach the
                // log; an empty one prints as it is.
                string connectionString = string.IsNullOrEmpty(ConnectionString) ? ConnectionString : "***";
                return $"e={Endpoint} q={Query}, f={File}, c={connectionString}, l={LogFile}";
            }

        }
    }
}
