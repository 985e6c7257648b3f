/*
 * Wraps FtpWebRequest to send one FTP command per call. Each instance method builds a fresh
 * request from Uri, the stored credentials and the current EnableSsl, Binary and Passive values,
 * joins any relative name onto Uri with Combine, and then reads the reply. Uri is the only state
 * that changes: ChangeWorkingDirectory and ResetUri replace it, so every later call resolves
 * against the new base. The static CopyFile and Upload work on Ftp descriptors without the
 * instance settings and report any failure as false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;

namespace PointMap.Network
{
    /// <summary>
    /// FTP Helper
    /// </summary>
    public class FTPHelper
    {
        #region Private properties

        private readonly string _password;
        private readonly string _userName;
        /// <summary>
        /// The transfer chunk size. With Hash set, one '#' is printed per chunk, so a 10240-byte
        /// local file usually prints ten.
        /// </summary>
        private const int BufferSize = 1024;

        #endregion

        #region properties

        /// <summary>
        /// Read each time a request is built, so a change applies from the next call on; the same
        /// holds for Passive and Binary.
        /// </summary>
        public bool EnableSsl;
        public string Uri { get; private set; }
        public bool Hash;

        /// <summary>
        /// Set true to use passive mode data transfer. Default is true.
        /// </summary>
        public bool Passive = true;
        /// <summary>
        /// Set true to transfer data in binary mode; Set false to use ASCII (text) mode. Default is true.
        /// </summary>
        public bool Binary = true;
        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the settings; no connection is made until a command runs.
        /// </summary>
        public FTPHelper(string uri, string userName, string password)
        {
            Uri = uri;
            _userName = userName;
            _password = password;
        }

        #endregion

        #region Ftp methods

        public string AppendFile(string source, string destination)
        {
            // APPE adds the local file's bytes to the end of the remote file.
            var request = CreateRequest(Combine(Uri, destination), "APPE");
            using (var requestStream = request.GetRequestStream())
            using (var fs = System.IO.File.Open(source, FileMode.Open))
            {
                int bytesRead;
                var buffer = new byte[BufferSize];

                while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (Hash)
                    {
                        Console.Write("#");
                    }

                    requestStream.Write(buffer, 0, bytesRead);
                }
            }
            // GetResponse runs after the using block has closed the request stream, which is what
            // ends the upload.
            return GetStatusDescription(request);
        }

        public string ChangeWorkingDirectory(string path)
        {
            Uri = Combine(Uri, path);
            return PrintWorkingDirectory();
        }

        public string DeleteFile(string fileName)
        {
            return GetStatusDescription(CreateRequest(Combine(Uri, fileName), "DELE"));
        }

        private FtpWebRequest CreateRequest(string method)
        {
            return CreateRequest(Uri, method);
        }

        private FtpWebRequest CreateRequest(string uri, string method)
        {
            // An FtpWebRequest serves one command only, so a new one is built for each call with
            // the current flag values.
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Credentials = new NetworkCredential(_userName, _password);
            request.Method = method;
            request.UseBinary = Binary;
            request.EnableSsl = EnableSsl;
            request.UsePassive = Passive;

            return request;
        }

        public string DownloadFile(string source, string dest)
        {
            var request = CreateRequest(Combine(Uri, source), "RETR");
            var buffer = new byte[BufferSize];
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (var responseStream = response.GetResponseStream())
            using (var fileStream = new FileStream(dest, FileMode.Create))
            {
                // FileMode.Create overwrites an existing local file. The loop stops when Read
                // returns 0 at the end of the download.
                int readCount = responseStream.Read(buffer, 0, BufferSize);
                while (readCount > 0)
                {
                    if (Hash)
                    {
                        Console.Write("#");
                    }

                    fileStream.Write(buffer, 0, readCount);
                    readCount = responseStream.Read(buffer, 0, BufferSize);
                }
                // Read while the response is still open, inside the using blocks.
                return response.StatusDescription;
            }
        }

        public DateTime GetDateTimestamp(string fileName)
        {
            // The reply to MDTM is exposed as LastModified.
            using (var response = (FtpWebResponse)CreateRequest(Combine(Uri, fileName), "MDTM").GetResponse())
                return response.LastModified;
        }

        public long GetFileSize(string fileName)
        {
            using (var response = (FtpWebResponse)CreateRequest(Combine(Uri, fileName), "SIZE").GetResponse())
                // returns size in Bytes
                return response.ContentLength;
        }

        public string[] GetFilesInDirectory()
        {
            var list = new List<string>();
            // NLST returns bare names, one per line.
            using (var response = (FtpWebResponse)CreateRequest("NLST").GetResponse())
            using (var responseStream = response.GetResponseStream())
            using (var reader = new StreamReader(responseStream, true))
            {
                while (!reader.EndOfStream)
                    list.Add(reader.ReadLine());
            }

            return list.ToArray();
        }

        public string[] GetFilesInDirectoryWithDetails()
        {
            var list = new List<string>();
            // LIST returns one server-formatted line per entry, in the Unix or DOS styles that
            // FTPFileInfo's constructor parses.
            using (var response = (FtpWebResponse)CreateRequest("LIST").GetResponse())
            using (var responseStream = response.GetResponseStream())
            using (var reader = new StreamReader(responseStream, true))
            {
                while (!reader.EndOfStream)
                    list.Add(reader.ReadLine());
            }

            return list.ToArray();
        }

        public string MakeDirectory(string directoryName)
        {
            return GetStatusDescription(CreateRequest(Combine(Uri, directoryName), "MKD"));
        }

        public string PrintWorkingDirectory()
        {
            return GetStatusDescription(CreateRequest("PWD"));
        }

        public string RemoveDirectory(string directoryName)
        {
            return GetStatusDescription(CreateRequest(Combine(Uri, directoryName), "RMD"));
        }

        public string Rename(string currentName, string newName)
        {
            var request = CreateRequest(Combine(Uri, currentName), "RENAME");
            // FtpWebRequest sends RNFR for the request URI and RNTO with the RenameTo value.
            request.RenameTo = newName;

            return GetStatusDescription(request);
        }

        public string UploadFile(string source, string destination)
        {
            // STOR creates or replaces the remote file; the streaming works the same way as in
            // AppendFile.
            var request = CreateRequest(Combine(Uri, destination), "STOR");

            using (var requestStream = request.GetRequestStream())
            using (var fs = System.IO.File.Open(source, FileMode.Open))
            {
                int bytesRead;
                var buffer = new byte[BufferSize];

                while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (Hash)
                    {
                        Console.Write("#");
                    }

                    requestStream.Write(buffer, 0, bytesRead);
                }
            }

            return GetStatusDescription(request);
        }

        public string UploadFileWithUniqueName(string source)
        {
            // STOU lets the server choose the name, so the request targets Uri itself.
            var request = CreateRequest("STOU");

            using (var requestStream = request.GetRequestStream())
            using (var fs = System.IO.File.Open(source, FileMode.Open))
            {
                int bytesRead;
                var buffer = new byte[BufferSize];

                while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (Hash)
                    {
                        Console.Write("#");
                    }

                    requestStream.Write(buffer, 0, bytesRead);
                }
            }

            using (var response = (FtpWebResponse)request.GetResponse())
                return System.IO.Path.GetFileName(response.ResponseUri.ToString());
        }

        #endregion

        #region Info

        public void ResetUri(string uri)
        {
            Uri = uri;
        }

        #endregion

        #region static members

        public static string GetFilenameWithoutPreSlashCharachters(string filename)
        {
            int start = filename.IndexOf("/", StringComparison.Ordinal);
            // Removes the text up to and including the first slash: "dir/sub/file.txt" gives start
            // 3, drops "dir/" and leaves "sub/file.txt".
            return filename.Replace(filename.Substring(0, Math.Max(start != -1 ? start + 1 : -1, 0)), "");
        }

        /// <summary>
        /// Copies a file from an FTP file location to a destination FTP file location
        /// </summary>
        /// <param name="sourceFileInfo">Source FTP file(with url and credentials)</param>
        /// <param name="destinationFileInfo">Destination FTP file(with url and credentials)</param>
        /// <returns>If copy process was successful</returns>
        public static bool CopyFile(Ftp sourceFileInfo, Ftp destinationFileInfo)
        {
            try
            {
                //Request file from source FTP file
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(sourceFileInfo.Url);
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.Credentials = new NetworkCredential(sourceFileInfo.Username, sourceFileInfo.Password);

                //Get stream with file body from source destination
                var sourceResponse = (FtpWebResponse)request.GetResponse();
                // ToByteArray buffers the whole source file in memory before the upload to
                // destinationFileInfo begins.
                Stream sourceStream = sourceResponse.GetResponseStream();

                //Upload file to destination destination
                bool uploaded = Upload(destinationFileInfo, ToByteArray(sourceStream));

                //Close source file stream.
                sourceStream.Close();

                return uploaded;
            }
            catch
            {
                // Any exception, from either the download or the upload side, ends in false.
                return false;
            }
        }

        /// <summary>
        /// Converts stream to byte array
        /// </summary>
        /// <param name="stream">Stream to convert</param>
        public static byte[] ToByteArray(Stream stream)
        {
            MemoryStream ms = new MemoryStream();

            byte[] chunk = new byte[4096];
            int bytesRead;
            // Reads until Read returns 0; ToArray then copies exactly the bytes written.
            while ((bytesRead = stream.Read(chunk, 0, chunk.Length)) > 0)
            {
                ms.Write(chunk, 0, bytesRead);
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Uploads an image file to an FTP file location
        /// </summary>
        /// <param name="ftp">FTP image file info</param>
        /// <param name="image">Image to insert</param>
        /// <returns>If upload succeeded</returns>
        public static bool Upload(Ftp ftp, byte[] image)
        {
            try
            {
                // Uses the FtpWebRequest defaults rather than this class's Binary, Passive and
                // EnableSsl fields, which a static member cannot reach.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp.Url);
                request.Credentials = new NetworkCredential(ftp.Username, ftp.Password);
                request.Method = WebRequestMethods.Ftp.UploadFile;

                Stream requestStream = request.GetRequestStream();
                requestStream.Write(image, 0, image.Length);
                requestStream.Close();
                requestStream.Dispose();

                // Reached only when writing and closing the stream both completed without an
                // exception.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Combines to uri parts
        /// </summary>
        /// <param name="path1">First part</param>
        /// <param name="path2">Second part</param>
        /// <returns>Combined uri</returns>
        private static string Combine(string path1, string path2)
        {
            return System.IO.Path.Combine(path1, path2).Replace("\\", "/");
        }

        private static void SetMethodRequiresCWD()
        {
             // Looks up private members of FtpWebRequest by name. GetField returns null when a
             // member is absent, and the following call then throws.
             var methodInfoType = typeof(FtpWebRequest).GetField("m_MethodInfo",
             BindingFlags.NonPublic | BindingFlags.Instance).FieldType;
             
            var knownMethodInfo = methodInfoType.GetField("KnownMethodInfo",
             BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
             
            var flagsField = methodInfoType.GetField("Flags",
             BindingFlags.NonPublic | BindingFlags.Instance);
             int FLAG_NO_CWD = 256;
             // KnownMethodInfo is a static array, so ORing FLAG_NO_CWD into each entry's Flags
             // changes every FtpWebRequest in the process, not a single request.
             foreach (var knownMethod in (Array)knownMethodInfo)
             {
                 var flags = (int)flagsField.GetValue(knownMethod);
                 flags |= FLAG_NO_CWD;
                 flagsField.SetValue(knownMethod, flags);
             }
        }

        /// <summary>
        /// Gets the status description of an Ftp web request
        /// </summary>
        /// <param name="request">Ftp request</param>
        /// <returns>Request status</returns>
        private static string GetStatusDescription(FtpWebRequest request)
        {
            // GetResponse is what sends the command and waits for the reply; disposing the
            // response closes it.
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            return response.StatusDescription;
        }

        #endregion
    }
}
