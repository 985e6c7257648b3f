/*
 * Origin counterpart of IDestinationHeaderService, with the same create, list, read, update, count
 * and delete operations; here GetAll returns an IEnumerable. GetOriginHeaderById returns an
 * OriginHeader rather than an ODHeader<OriginContract>.
 */
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Contract.Spitfire.ObservableObjects;
using Core.Data.Contract.Entities;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IOriginHeaderService
    {
        int AddODFromDrawingFeatures(AddODFromDrawingFeaturesArgs addODFromDrawingFeaturesParams);

        ODHeader<OriginContract> AddPointsByAreaShapeFile(AddPointsByAreaShapeFileArgs addPointsByAreaShapeFileArgs);

        IEnumerable<ODHeader<OriginContract>> GetAll();

        IEnumerable<OriginContract> GetByOriginHeader(int originHeaderId);

        int Insert(ODHeader<OriginContract> headerContract);

        void Delete(int originHeaderId);

        void Update(SpitfirerHeaderInformation spitfirerHeaderInformation);

        string GetNameById(int? originHeaderId);

        OriginHeader GetOriginHeaderById(int originHeaderId);

        int GetNumberOfItems(int originHeaderId);
    }
}
