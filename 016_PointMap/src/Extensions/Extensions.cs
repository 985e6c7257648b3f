using System;
using System.IO;
using System.Xml.Serialization;

namespace PointMap
{
    /// <summary>
    /// Reads and writes settings objects as XML files through XmlSerializer.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The object of <paramref name="type"/> stored in the XML file at <paramref name="path"/>;
        /// <paramref name="obj"/> is only the receiver. A file that is not XML of that type throws
        /// InvalidOperationException.
        /// </summary>
        public static object ImportFromXML(this object obj, string path, Type type)
        {
            using (var stream = File.OpenRead(path))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }

        /// <summary>
        /// Writes <paramref name="obj"/> as XML of <paramref name="type"/> to <paramref name="path"/>,
        /// replacing the file.
        /// </summary>
        public static void SaveAsXML(this object obj, Type type, string path)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(type).Serialize(stream, obj);
            }
        }
    }
}
