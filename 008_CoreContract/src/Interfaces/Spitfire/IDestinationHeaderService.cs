/*
 * Manages destination headers, created from drawn features, an area shape file or a header
 * contract. They can then be listed, read item by item, updated through
 * SpitfirerHeaderInformation, counted or deleted. The contract mirrors IOriginHeaderService, but
 * GetAll returns an IList here and an IEnumerable there, and GetNameById accepts a nullable id.
 */
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Contract.Spitfire.ObservableObjects;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IDestinationHeaderService
    {
        int AddODFromDrawingFeatures(AddODFromDrawingFeaturesArgs addODFromDrawingFeaturesParams);

        ODHeader<DestinationContract> AddPointsByAreaShapeFile(AddPointsByAreaShapeFileArgs addPointsByAreaShapeFileArgs);

        IList<ODHeader<DestinationContract>> GetAll();

        int Insert(ODHeader<DestinationContract> headerContract);

        IEnumerable<DestinationContract> GetByDestinationHeader(int destinationHeaderId);

        void Delete(int destinationHeaderId);

        void Update(SpitfirerHeaderInformation spitfirerHeaderInformation);

        string GetNameById(int? destinationHeaderId);

        int GetNumberOfItems(int destinationHeaderId);
    }
}
