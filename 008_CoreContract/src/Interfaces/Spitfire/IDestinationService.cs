/*
 * Destination rows on top of IBaseDatabaseService<Destination>, each addressed by a destination id
 * together with its header id. Lookups return either the Destination entity or a
 * DestinationContract. The remaining members cover range insertion, updates, suspension, search by
 * a sample contract, and per-header add-or-update and delete.
 */
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Data.Contract.Entities;
using System.Collections.Generic;
using PointMap.Helpers;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IDestinationService : IBaseDatabaseService<Destination>
    {
        Destination GetByDestinationId(int destinationId, int destinationHeaderId);

        DestinationContract GetDestination(int destinationId, int destinationHeaderId);

        bool DoesDestinationHaveMatchId(int destinationHeaderId);

        IList<DestinationContract> GetSuspendedDestinations(int headerId);

        void InsertRange(InsertRangeArgs insertOriginsRangeArgs);

        void Update(DestinationContract destinationContract);

        void AddOrUpdate(int headerId, DestinationContract destinationContract);

        void Delete(int headerId, DestinationContract destinationContract);

        List<DestinationContract> Search(int headerId, DestinationContract searchParams);

        void UpdateSuspend(DestinationContract destinationContract);
    }
}
