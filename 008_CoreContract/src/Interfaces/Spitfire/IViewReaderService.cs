/*
 * Generic contract exposing an IQueryable of T, so callers can compose LINQ queries over it.
 */
using System.Linq;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IViewReaderService<T>
    {
        IQueryable<T> GetQueryable();
    }
}
