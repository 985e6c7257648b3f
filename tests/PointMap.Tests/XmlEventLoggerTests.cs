/*
 * Writes entries through XmlEventLogger to a temporary XML file and reads them back as LogEntry
 * elements. It checks that characters XML must escape survive the round trip and that Flush
 * empties the log.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PointMap.Logging;
using Xunit;

namespace PointMap.Tests
{
    public class XmlEventLoggerTests
    {
        [Fact]
        public void Appends_entries_to_the_xml_file_and_flushes_them()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            try
            {
                var logger = new XmlEventLogger(path);
                logger.Write("first");
                logger.Write("second <&> \"quoted\"");

                var messages = XDocument.Load(path).Root.Elements("LogEntry").Select(e => (string)e.Attribute("Message"));
                Assert.Equal(new[] { "first", "second <&> \"quoted\"" }, messages);

                logger.Flush();
                // A second logger on the same path then finds only its own entry, so Flush removed
                // the earlier two while the file stayed.
                new XmlEventLogger(path).Write("after flush");
                Assert.Equal("after flush", (string)XDocument.Load(path).Root.Elements("LogEntry").Single().Attribute("Message"));
                Assert.True(logger.LogFile.Exists);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
