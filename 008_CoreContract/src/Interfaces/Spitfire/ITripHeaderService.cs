/*
 * Contract for adding or updating trip headers, deleting them within a network, and listing
 * suspended ones by header id.
 */
using Core.Contract.Spitfire;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface ITripHeaderService
    {
        void AddOrUpdateTripHeaders(IList<TripHeaderModel> tripHeaders);
        void Delete(IEnumerable<TripHeaderModel> tripHeaders, int ptNetworkId);
        IList<TripHeaderModel> GetSuspendedItems(int headerId);
    }
}
