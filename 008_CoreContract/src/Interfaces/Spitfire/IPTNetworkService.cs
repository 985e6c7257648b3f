/*
 * Network-level operations: loading networks with or without child objects, stop and service
 * queries filtered by day, time window and vehicle types, and insert, append, delete and update of
 * networks. It also saves selected services to a file. It inherits nothing, so ExecuteSql and a
 * parameterless RebuildSpatialIndex are declared here.
 */
using Privora.IO.Contract.CIF.Lite;
using Core.Common.Enumerations;
using Core.Contract.Params;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.ObservableObjects;
using System;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IPTNetworkService
    {
        IEnumerable<string> GetStopServiceNumbers(int ptNetworkId, int stopId);

        IEnumerable<SpitfirePTNetwork> GetAll();

        SpitfirePTNetwork GetSingle(int id);

        List<VehicleType> GetVehicleTypes(int ptNetworkId);

        SpitfirePTNetwork GetTripTimesAndStops(LoadPTNetworkRoutesParams tripTimesParams);

        /// <summary>
        /// Shares the day, departure, arrival and vehicle-type filter with the two frequency
        /// queries below, adding an origin header, an int distance, a frequency type and a
        /// frequency per hour.
        /// </summary>
        List<StopContract> GetLAStops(int id, int originHeaderId, int distance, DayOfWeek workinDay, int departureTime, int arrivalTime, IEnumerable<VehicleType> vehicleTypes, StopFrequencyType frequencyType, int frequencyPerHour);

        /// <summary>
        /// Returns a two-level map: string keys lead to int keys, each of which leads to a double
        /// paired with a string.
        /// </summary>
        Dictionary<string, Dictionary<int, KeyValuePair<double, string>>> GetServiceFrequencyPerStops(int id, DayOfWeek workinDay, int departureTime, int arrivalTime, IEnumerable<VehicleType> vehicleTypes);

        List<StopWithFrequencyContract> GetStopsFrequency(int id, DayOfWeek workinDay, int departureTime, int arrivalTime, IEnumerable<VehicleType> vehicleTypes, StopFrequencyType frequencyType);

        SpitfirePTNetwork GetNetworkWithVehicleTypes(int ptNetworkId);

        Dictionary<string, int> GetStopIdAndCode(int ptNetworkId);

        Dictionary<string, string> GetOtherInfoes(string id);

        SpitfirePTNetwork GetSpitfirePTNetworkWithChildObjects(int ptNetworkId);

        List<ServiceBaseContract> SearchService(ServiceBaseContract service, ServiceType type);

        int Insert(SpitfirePTNetwork network, int internalProjection, int externalProjection);

        int InsertBlank(SpitfirePTNetwork network);

        /// <summary>
        /// Returns a Pair of an int and a list of strings; the two flags concern extent
        /// recalculation and the removal of existing journeys.
        /// </summary>
        Pair<int, List<string>> Append(SpitfirePTNetwork spitfirePTNetwork, bool recalculateExtent, bool removeExactExisitngJourneies);

        void Delete(int ptNetworkId);

        SpitfirePTNetwork DeleteUnusedStops(SpitfirePTNetwork selectedHeader);

        void Update(SpitfirerHeaderInformation spitfirerHeaderInformation);

        void ExecuteSql(string sql);

        /// <summary>
        /// A fourth argument of type string selects the next overload, while one of type TXCVersion
        /// selects this one.
        /// </summary>
        void SaveAs(int ptNetworkId, IEnumerable<int> serviceIds, string filename, TXCVersion? txcVersion = null);

        void SaveAs(int ptNetworkId, IEnumerable<int> serviceIds, string filename, string serviceVehicleType, TXCVersion? txcVersion = null);

        void RebuildSpatialIndex();
    }
}
