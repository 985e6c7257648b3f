/*
 * Exercises FTPHelper against a real FTP server started by FtpServerFixture. Each effect is
 * checked either through the helper's own listing or directly in the server's root folder on disk.
 * xUnit creates the fixture once for this class and runs its tests one at a time, so all tests
 * share one server and use file names the others do not touch.
 */
using System.IO;
using System.Linq;
using PointMap.Network;
using Xunit;

namespace PointMap.Tests
{
    public class FTPHelperTests : IClassFixture<FtpServerFixture>
    {
        private readonly FtpServerFixture _server;

        public FTPHelperTests(FtpServerFixture server)
        {
            _server = server;
        }

        private string LocalFile(string name, string text)
        {
            var path = Path.Combine(_server.Local, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// A fresh helper per test, so a working directory changed in one test does not carry into
        /// another.
        /// </summary>
        private FTPHelper Helper() => new FTPHelper(_server.Url, FtpServerFixture.User, FtpServerFixture.Password);

        [Fact]
        public void Uploads_lists_downloads_renames_and_deletes_a_file()
        {
            var ftp = Helper();
            ftp.UploadFile(LocalFile("a.txt", "hello ftp"), "a.txt");

            Assert.Contains("a.txt", ftp.GetFilesInDirectory());
            var info = ftp.GetFilesInDirectoryWithDetails().Select(l => new FTPFileInfo(l)).Single(i => i.Name == "a.txt");
            // "hello ftp" is 9 bytes, so the size parsed from the detailed listing must match the
            // upload.
            Assert.Equal(9, info.Size);

            var copy = Path.Combine(_server.Local, "copy.txt");
            ftp.DownloadFile("a.txt", copy);
            Assert.Equal("hello ftp", File.ReadAllText(copy));

            ftp.Rename("a.txt", "b.txt");
            ftp.DeleteFile("b.txt");
            Assert.DoesNotContain("b.txt", ftp.GetFilesInDirectory());
        }

        [Fact]
        public void Appends_to_a_file_and_stores_under_a_name_the_server_picks()
        {
            var ftp = Helper();
            var part = LocalFile("part.txt", "ab");
            ftp.AppendFile(part, "log.txt");
            ftp.AppendFile(part, "log.txt");
            // Read straight from the server's folder, so the append is checked without relying on
            // the helper's own download.
            Assert.Equal("abab", File.ReadAllText(Path.Combine(_server.Root, "log.txt")));

            var before = Directory.GetFiles(_server.Root);
            ftp.UploadFileWithUniqueName(part);
            // The single file that appeared since the earlier listing is the uniquely named
            // upload; Single fails if none or several appeared.
            Assert.Equal("ab", File.ReadAllText(Directory.GetFiles(_server.Root).Except(before).Single()));
        }

        [Fact]
        public void Relative_calls_follow_the_changed_working_directory()
        {
            var ftp = Helper();
            ftp.MakeDirectory("sub");
            // The reply to the directory change must begin with 257, the FTP code for a reply that
            // names a directory.
            Assert.StartsWith("257", ftp.ChangeWorkingDirectory("sub"));

            ftp.UploadFile(LocalFile("c.txt", "c"), "c.txt");
            var stored = Path.Combine(_server.Root, "sub", "c.txt");
            Assert.True(File.Exists(stored));
            // The server's timestamp may differ from the file's write time by up to two seconds
            // either way.
            Assert.InRange((ftp.GetDateTimestamp("c.txt").ToUniversalTime() - File.GetLastWriteTimeUtc(stored)).TotalSeconds, -2, 2);

            ftp.DeleteFile("c.txt");
            // Back at the root, so the relative name sub resolves to the folder to remove rather
            // than to a path inside it.
            ftp.ResetUri(_server.Url);
            ftp.RemoveDirectory("sub");
            Assert.False(Directory.Exists(Path.Combine(_server.Root, "sub")));
        }

        [Fact]
        public void Copies_between_ftp_locations_and_reports_a_failed_copy_as_false()
        {
            File.WriteAllText(Path.Combine(_server.Root, "src.bin"), "payload");
            Ftp At(string name) => new Ftp { Url = $"{_server.Url}/{name}", Username = FtpServerFixture.User, Password = FtpServerFixture.Password };

            Assert.True(FTPHelper.CopyFile(At("src.bin"), At("dst.bin")));
            Assert.Equal("payload", File.ReadAllText(Path.Combine(_server.Root, "dst.bin")));
            // A missing source gives false and leaves no destination file.
            Assert.False(FTPHelper.CopyFile(At("missing.bin"), At("dst2.bin")));
            Assert.False(File.Exists(Path.Combine(_server.Root, "dst2.bin")));
            // A destination folder that does not exist rejects the upload.
            Assert.False(FTPHelper.CopyFile(At("src.bin"), At("nowhere/dst3.bin")));
        }
    }
}
