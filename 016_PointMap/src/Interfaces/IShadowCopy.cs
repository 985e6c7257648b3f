/*
 * Implementers produce a copy of themselves, typed as T.
 */
namespace PointMap.Interfaces
{
    public interface IShadowCopy<T>
    {
        T ShadowCopy();
    }
}
