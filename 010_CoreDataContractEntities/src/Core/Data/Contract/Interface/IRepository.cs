/*
 * Generic contract for storing and fetching one contract type T, with mapping both ways between T
 * and an Entity Framework EntityObject.
 */
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Core.Data.Contract.Interface
{
    public interface IRepository<T>
    {
        List<T> All { get; }
        T Find(int id);
        T Find(string name);
        int Insert(T resultHeader);
        void Update(T item);
        void Delete(int id);
        EntityObject MapToEntityObject(T item);
        T MapToContractObject(EntityObject item);
    }
}
