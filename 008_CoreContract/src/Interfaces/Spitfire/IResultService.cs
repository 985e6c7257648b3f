/*
 * Result rows on IBaseDatabaseService<Result>, with bulk insertion, demographic results by header,
 * and destination and origin lookups tied to a result header.
 */
using Core.Contract.Spitfire.DataTransferObjects;
using Core.Contract.Spitfire;
using Core.Data.Contract.Entities;
using PointMap.Geometry;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IResultService : IBaseDatabaseService<Result>
    {
        /// <summary>
        /// global::Spitfire.Contract.Result is a different type from the unqualified entity Result
        /// used elsewhere in this contract. The global:: prefix stops Spitfire from binding to the
        /// enclosing namespace.
        /// </summary>
        void InsertResultsAddMissing(IReadOnlyList<global::Spitfire.Contract.Result> results, IEnumerable<PrivoraPoint> origins, ResultHeaderContract resultHeader);

        void InsertRange(IEnumerable<Result> results, int resultHeaderId, bool notifyProcess = true);

        List<DemographicResultContractDto> GetDemographicResultsByResultHeaderId(int headerId, int destinationHeaderId, int ignoreValue);

        IEnumerable<DestinationContract> GetResultHeaderDestinations(int resultHeaderId, int destinationHeaderId);

        IEnumerable<OriginContract> SearchInOrigins(int resultHeaderId, OriginContract searchParams);
    }
}
