using System.Linq;
using Core.Contract.Interfaces.Spitfire;
using Core.Data.EntityFramework.Contexts;

namespace Core.Service.Spitfire
{
    /// <summary>
    /// Queries a view (or table) of the active project's database.
    /// </summary>
    public class ViewReaderService<T> : IViewReaderService<T>
        where T : class
    {
        /// <summary>
        /// The query runs on a context of its own, left open for the caller to compose it.
        /// </summary>
        public IQueryable<T> GetQueryable()
        {
            return new MigrationsContextFactory().Create().Set<T>();
        }
    }
}
