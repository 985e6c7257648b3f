/*
 * Origin rows addressed by an origin id plus a header id, shaped like IDestinationService but with
 * no base interface, so it has no generic CRUD members. It covers range insertion from args,
 * lookup, update, suspended items, search by a sample contract, add-or-update, delete and
 * suspension updates.
 */
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using System.Collections.Generic;
using PointMap.Helpers;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IOriginService
    {
        void InsertRange(InsertOriginsRangeArgs insertOriginsRangeArgs);

        OriginContract GetOrigin(int originId, int originHeaderId);

        bool DoesOriginHaveMatchId(int originHeaderId);

        void Update(OriginContract originContract);

        IEnumerable<OriginContract> GetSuspendedItems(int headerId);

        IEnumerable<OriginContract> Search(int headerId, OriginContract searchParams);

        void AddOrUpdate(int headerId, OriginContract originContract);

        void Delete(int headerId, OriginContract originContract);

        void UpdateSuspend(OriginContract originContract);
    }
}
