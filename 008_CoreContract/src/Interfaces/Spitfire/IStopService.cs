/*
 * Contract for stops: add-or-update, delete, single lookup by id within a network, suspended
 * items, moving a stop within a route, and search in both blocking and awaitable forms. It also
 * produces imported Stop objects, either from an international stop source together with
 * network-adding arguments or from an existing network id.
 */
using Privora.IO.Contract.CIF.Lite;
using Core.Common.Enumerations;
using Core.Contract.ImportingSources;
using Core.Contract.Params;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IStopService
    {
        StopContract AddOrUpdate(StopContract stopContract);
        void Delete(StopContract stopContract);
        StopContract GetSingle(int id, int ptNetworkId);
        IList<StopContract> GetSuspendedItems(int headerId);
        /// <summary>
        /// The route header id is passed separately from the selected route stop, and MoveStopType
        /// chooses the kind of move.
        /// </summary>
        void MoveStop(RouteStopContract selectedStop, MoveStopType moveStopType, int routeHeaderId);
        IEnumerable<StopContract> Search(StopSearchParams stopContractSearchParamas);
        IEnumerable<Stop> GetStops(InternationalStopImportingSource internationalStopImportingSource, PTNetworkAddingArgs ptNetworkAddingArgs);
        IEnumerable<Stop> GetStops(int ptNetworkId);
        /// <summary>
        /// Awaitable counterpart of Search, taking the same parameter object.
        /// </summary>
        Task<IEnumerable<StopContract>> SearchAsync(StopSearchParams stopContractSearchParamas);
    }
}
