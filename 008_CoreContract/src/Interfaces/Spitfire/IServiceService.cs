/*
 * Contract for services, built on the base database service for Service entities. It covers
 * delete, add-or-update, suspension updates, two search forms, and finding the services at stops
 * given by id, by a DataTable of stops or by map features. It also maps trip headers to service
 * numbers and builds a usage report from a result header.
 */
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.DataTransferObjects;
using Core.Data.Contract.Entities;
using System.Collections.Generic;
using System.Data;
using ThinkGeo.Core;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IServiceService : IBaseDatabaseService<Service>
    {
        void Delete(ServiceContract serviceContract);
        IDictionary<int, string> GetServiceNumberByTripHeaders(int ptNetworkId, HashSet<int> tripHeaders);
        /// <summary>
        /// The result nests two levels of string-keyed dictionaries ending in string sets, so
        /// reading a missing key at any level throws unless TryGetValue is used.
        /// </summary>
        Dictionary<string, Dictionary<string, HashSet<string>>> GetServiceNumberOperatorIdAndDirection(int ptNetworkId);
        IEnumerable<ServiceContract> GetStopServices(int ptNetworkId, int stopId);
        IEnumerable<ServiceContract> GetStopServices(DataTable stopsTable);
        IEnumerable<ServiceContract> GetStopServices(IEnumerable<Feature> features);
        List<ServiceContract> Search(ServiceContract serviceSearchParams);
        /// <summary>
        /// The nullable flag lets callers leave suspended-service filtering unset; the one-argument
        /// overload takes no flag.
        /// </summary>
        List<ServiceContract> Search(ServiceContract serviceSearchParams, bool? showSuspendedServices);
        void UpdateSuspend(ServiceContract serviceContract);
        ServiceContract AddOrUpdate(ServiceContract serviceContract);
        IEnumerable<ServiceContract> GetSuspendedItems(int headerId);
        IEnumerable<ServiceUsageReportItem> GetServiceUsageReport(ResultHeaderContract sHeader);
    }
}
