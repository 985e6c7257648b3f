/*
 * Keeps a log as LogEntry elements under an element named "root" in an XML file, and echoes each
 * message to Trace. No handle is held: Write and Flush each load the whole file, change it and
 * save it back. The file must therefore already exist, which the constructor ensures, and each
 * call costs time in proportion to the file's size.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;

namespace PointMap.Logging
{
    public class XmlEventLogger
    {
        private string _logFile { get; set; }

        public FileInfo LogFile
        {
            get
            {
                return new FileInfo(_logFile);
            }
        }

        public XmlEventLogger(string Path)
        {
            _logFile = Path;

            try
            {
                if (!File.Exists(_logFile))
                {
                    XElement xml = new XElement("root");
                    xml.Save(_logFile);

                    Trace.WriteLine("Log file created");
                }
            }
            catch
            {
                throw;
            }
        }

        public void Write(string Message)
        {
            XDocument xml    = XDocument.Load(_logFile);
            XElement  events = xml.Element("root");

            events.Add(new XElement("LogEntry",
                       new XAttribute("Entered", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                       new XAttribute("Message", Message)));

            xml.Save(_logFile);

            Trace.WriteLine(Message);
        }

        public void Flush()
        {
            XDocument xml    = XDocument.Load(_logFile);
            XElement  events = xml.Element("root");

            // RemoveAll drops the entries and any attributes but keeps the root element itself, so
            // Write still works afterwards.
            events.RemoveAll();

            xml.Save(_logFile);

            Trace.WriteLine("Log file flushed");
        }
    }
}
