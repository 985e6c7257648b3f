/*
 * Entity CRUD and maintenance contract inherited by ICensusService, IDRTServiceService,
 * IDestinationService, IResultHeaderService, IResultService and IRoadNetworkService; TEntity must
 * be a reference type.
 */
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IBaseDatabaseService<TEntity> where TEntity : class
    {
        IList<TEntity> GetAll();

        TEntity GetById(int id);

        TEntity Insert(TEntity entity);

        void Delete(TEntity entity);

        void Delete(int id);

        void BulkInsert(IList<TEntity> tList);

        void ExecuteSql(string sql);

        void ShrinkDB();

        void RebuildSpatialIndex(string parentTableName);

        void ValidateFeature(string tableName, int parentId, int count, int step);
    }
}
