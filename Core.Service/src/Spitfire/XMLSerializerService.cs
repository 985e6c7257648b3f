using System.IO;
using System.Xml.Serialization;
using Core.Contract.Interfaces.Spitfire;

namespace Core.Service.Spitfire
{
    /// <summary>
    /// Saves objects of <typeparamref name="T"/> to XML files and loads them back.
    /// </summary>
    public class XMLSerializerService<T> : IXMLSerializerService<T>
        where T : class, new()
    {
        public void Save(T obj, string filename)
        {
            using (var stream = File.Create(filename)) new XmlSerializer(typeof(T)).Serialize(stream, obj);
        }

        public T Load(string filename)
        {
            using (var stream = File.OpenRead(filename)) return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }
}
