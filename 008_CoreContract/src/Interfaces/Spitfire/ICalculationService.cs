/*
 * Keeps calculation option sources per project Guid, saving them, removing one by its source Guid
 * and loading all. It also takes an origin-based option with results, either to save a path report
 * or to build a ResultHeaderContract.
 */
using Core.Contract.Spitfire;
using System;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface ICalculationService
    {
        void SaveOptionSource(Guid projectId, BaseCalculationOptionSource sources);

        void RemoveOptionSource(Guid projectId, Guid sourceId);

        IEnumerable<BaseCalculationOptionSource> LoadOptionSource(Guid projectId);

        /// <summary>
        /// global:: is needed because inside this namespace the name Spitfire would bind to
        /// Core.Contract.Interfaces.Spitfire.
        /// </summary>
        void SaveODPathReport(OriginBaseCalculationOptionSource option, IEnumerable<PointMap.Geometry.PrivoraPoint> origins, IEnumerable<PointMap.Geometry.PrivoraPoint> destinations, IEnumerable<global::Spitfire.Contract.Result> results, int ptNetworkId);

        ResultHeaderContract InitiateResultHeader(OriginBaseCalculationOptionSource option, int destinationId, IEnumerable<global::Spitfire.Contract.Result> results);
    }
}
