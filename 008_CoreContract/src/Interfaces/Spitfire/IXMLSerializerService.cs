/*
 * Generic contract that saves an object to a file and loads it back; T must be a class with a
 * public parameterless constructor.
 */
namespace Core.Contract.Interfaces.Spitfire
{
    public interface IXMLSerializerService<T>
        where T : class, new()
    {
        void Save(T obj, string filename);
        T Load(string filename);
    }
}
