/*
 * Feeds single directory listing lines to FTPFileInfo and checks the name, size and last change it
 * reads from the Unix and DOS formats.
 */
using System;
using PointMap.Network;
using Xunit;

namespace PointMap.Tests
{
    public class FTPFileInfoTests
    {
        [Fact]
        public void Parses_a_unix_list_line()
        {
            var info = new FTPFileInfo("-rw-r--r-- 1 ftp ftp        4639007 Sep 02 09:49 97k.jpg");

            Assert.Equal("97k.jpg", info.Name);
            Assert.Equal(4639007, info.Size);
            // A Unix line with a time instead of a year is dated in the current year and keeps the
            // time.
            Assert.Equal($"02-Sep-{DateTime.Now.Year}, 09:49", info.LastChange);
        }

        /// <summary>
        /// Lines with a year give the date only. DOS times in 12-hour form become 24-hour ones, so
        /// 01:10PM gives 13:10. A &lt;DIR&gt; entry has size 0, and names keep their inner spaces.
        /// </summary>
        [Theory]
        [InlineData("-rw-r--r--   1 owner    group    23562507 Apr 20  2016 my  file.db", "my  file.db", 23562507, "20-Apr-2016")]
        [InlineData("-rw-------    1 1001     100            12 Jan  5  2020 a.txt", "a.txt", 12, "05-Jan-2020")]
        [InlineData("04-20-16  01:10PM             23562507 XA0001.tif", "XA0001.tif", 23562507, "20-Apr-2016, 13:10")]
        [InlineData("09-01-2016  05:48PM       <DIR>          F1 old", "F1 old", 0, "01-Sep-2016, 17:48")]
        public void Parses_unix_and_dos_list_lines_with_any_padding(string line, string name, long size, string lastChange)
        {
            var info = new FTPFileInfo(line);

            Assert.Equal(name, info.Name);
            Assert.Equal(size, info.Size);
            Assert.Equal(lastChange, info.LastChange);
        }

        [Fact]
        public void Rejects_a_line_that_is_not_a_list_entry()
        {
            // Assert.Throws needs the exact type, so the line must raise a plain Exception, not a
            // subclass.
            Assert.Throws<Exception>(() => new FTPFileInfo("total 8"));
        }
    }
}
