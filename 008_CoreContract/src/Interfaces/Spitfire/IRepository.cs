/*
 * Disposable repository whose GetAll returns IQueryable, so filters added by a caller compose into
 * the query and run only on enumeration.
 */
using System;
using System.Linq;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IRepository<TEntity> : IDisposable where TEntity : class
    {
        IQueryable<TEntity> GetAll();

        void Delete(TEntity entity);

        void Add(TEntity entity);
    }
}
