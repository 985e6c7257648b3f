// Stands in for GTFS.Entities.Collections of the GTFS package (itinero/GTFS, not served here):
// list-backed entity tables; the matcher given to the constructor finds entities by id.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GTFS.Entities.Collections
{
    /// <summary>
    /// A table of entities where several may share an id.
    /// </summary>
    public interface IEntityCollection<T> : IEnumerable<T>
    {
        void Add(T entity);

        IEnumerable<T> Get(string entityId);
    }

    /// <summary>
    /// A table of entities identified by their id.
    /// </summary>
    public interface IUniqueEntityCollection<T> : IEnumerable<T>
    {
        void Add(T entity);

        T Get(string entityId);
    }

    /// <summary>
    /// Entity table over a list; entityWithId tells whether an entity has the given id.
    /// </summary>
    public class EntityListCollection<T> : IEntityCollection<T>
    {
        private readonly IList<T> _entities;
        private readonly Func<T, string, bool> _entityWithId;

        public EntityListCollection(IList<T> entities, Func<T, string, bool> entityWithId)
        {
            _entities = entities;
            _entityWithId = entityWithId;
        }

        public void Add(T entity)
        {
            _entities.Add(entity);
        }

        public IEnumerable<T> Get(string entityId)
        {
            return _entities.Where(e => _entityWithId(e, entityId));
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Entity table over a list where an id names one entity; Get returns the first match or the
    /// default.
    /// </summary>
    public class UniqueEntityListCollection<T> : IUniqueEntityCollection<T>
    {
        private readonly IList<T> _entities;
        private readonly Func<T, string, bool> _entityWithId;

        public UniqueEntityListCollection(IList<T> entities, Func<T, string, bool> entityWithId)
        {
            _entities = entities;
            _entityWithId = entityWithId;
        }

        public void Add(T entity)
        {
            _entities.Add(entity);
        }

        public T Get(string entityId)
        {
            return _entities.FirstOrDefault(e => _entityWithId(e, entityId));
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
