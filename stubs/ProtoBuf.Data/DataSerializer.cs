// Stands in for protobuf-net-data's DataSerializer. Both ends (ProxyOLEDDataReader and the
// OLEDBProxy program) are this code base's, so the table travels as a DataSet XML document with its
// schema instead of protocol buffers; column names, types and nulls come back as they went.
using System.Data;
using System.IO;

namespace ProtoBuf.Data
{
    public static class DataSerializer
    {
        /// <summary>
        /// Writes the first result of the reader, with its schema, to the stream.
        /// </summary>
        public static void Serialize(Stream stream, IDataReader reader)
        {
            var table = new DataTable("Table");
            table.Load(reader);
            table.WriteXml(stream, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Reads a table written by Serialize from the current position of the stream.
        /// </summary>
        public static IDataReader Deserialize(Stream stream)
        {
            var table = new DataTable();
            table.ReadXml(stream);
            return table.CreateDataReader();
        }
    }
}
