/*
 * Answers questions about a project's public transport networks with LINQ queries on a
 * SpitfireContext. SearchService hands one of two service tables to Search, which narrows it by
 * each criterion the example sets; only then are the rows loaded and mapped with AutoMapper. Each
 * LINQ query here ends in ToList or ToDictionary before any conversion, so the filtering runs in
 * the database and the casting and mapping run in memory. GetVehicleTypes and SearchService
 * dispose their context in a using block, while GetStopIdAndCode and ExecuteSql use Context
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Core.Common.Enumerations;
using Core.Contract;
using Core.Contract.Interfaces.Spitfire;
using Core.Contract.Params;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.ObservableObjects;
using Core.Data.Contract.Entities;
using Core.Data.EntityFramework.Contexts;
using VehicleType = Privora.IO.Contract.CIF.Lite.VehicleType;

namespace Core.Service.Spitfire
{
    /// <summary>
    /// Public transport networks of the active project's database. The option sources call
    /// GetVehicleTypes and SearchService; the members no line calls are plain queries where one
    /// does their work, otherwise not supported.
    /// </summary>
    public class PTNetworkService : IPTNetworkService
    {
        /// <summary>
        /// Each read makes a new context from MigrationsContextFactory, so nothing is tracked
        /// across calls; the using blocks below get their context here and dispose it.
        /// </summary>
        private static SpitfireContext Context => new MigrationsContextFactory().Create();

        /// <summary>
        /// The vehicle types the network's services run, each once.
        /// </summary>
        public List<VehicleType> GetVehicleTypes(int ptNetworkId)
        {
            using (var context = Context)
            {
                // Distinct runs in the database on the stored value, and ToList ends the query, so
                // the cast to the CIF Lite VehicleType happens in memory on loaded values. For
                // example, three services of two types give two entries, and a network with no
                // services gives an empty list.
                return context.Services.Where(s => s.PTNetworkId == ptNetworkId).Select(s => s.VehicleType).Distinct()
                    .ToList().Select(v => (VehicleType)v).ToList();
            }
        }

        /// <summary>
        /// Services (DRT services for <see cref="ServiceType.DRT"/>) of the example's network;
        /// its ServiceId, Number (part of it) and OperatorId narrow the search when given.
        /// </summary>
        public List<ServiceBaseContract> SearchService(ServiceBaseContract service, ServiceType type)
        {
            using (var context = Context)
            {
                // The DRT branch maps into DRTServiceContract and every other ServiceType into
                // ServiceContract. Both branches cast to the base contract so that one list type
                // comes back, and both load inside the using block before the context is disposed.
                return type == ServiceType.DRT
                    ? Search(context.DRTServices, service).ToList().Select(Mapper.Map<DRTServiceContract>).Cast<ServiceBaseContract>().ToList()
                    : Search(context.Services, service).ToList().Select(Mapper.Map<ServiceContract>).Cast<ServiceBaseContract>().ToList();
            }
        }

        /// <summary>
        /// Adds filters to the query without running it; the caller's ToList sends them to the
        /// database as one query. The constraint to ServiceBase lets both service tables share
        /// these filters.
        /// </summary>
        private static IQueryable<T> Search<T>(IQueryable<T> services, ServiceBaseContract service) where T : ServiceBase
        {
            services = services.Where(s => s.PTNetworkId == service.PTNetworkId);
            // ServiceId 0 adds no id filter. For example, an example with ServiceId 0, Number "12"
            // and no operator finds every service of the network whose number contains "12", such
            // as "12" and "X12A".
            if (service.ServiceId != 0)
            {
                services = services.Where(s => s.ServiceId == service.ServiceId);
            }
            if (!string.IsNullOrEmpty(service.Number))
            {
                services = services.Where(s => s.Number.Contains(service.Number));
            }
            // Number matches any part of the service number, but OperatorId must match the whole
            // value; a null or empty value leaves either filter out.
            if (!string.IsNullOrEmpty(service.OperatorId))
            {
                services = services.Where(s => s.OperatorId == service.OperatorId);
            }
            return services;
        }

        public IEnumerable<string> GetStopServiceNumbers(int ptNetworkId, int stopId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<SpitfirePTNetwork> GetAll()
        {
            throw new NotSupportedException();
        }

        public SpitfirePTNetwork GetSingle(int id)
        {
            throw new NotSupportedException();
        }

        public SpitfirePTNetwork GetTripTimesAndStops(LoadPTNetworkRoutesParams tripTimesParams)
        {
            throw new NotSupportedException();
        }

        public List<StopContract> GetLAStops(int id, int originHeaderId, int distance, DayOfWeek workinDay, int departureTime, int arrivalTime, IEnumerable<VehicleType> vehicleTypes, StopFrequencyType frequencyType, int frequencyPerHour)
        {
            throw new NotSupportedException();
        }

        public Dictionary<string, Dictionary<int, KeyValuePair<double, string>>> GetServiceFrequencyPerStops(int id, DayOfWeek workinDay, int departureTime, int arrivalTime, IEnumerable<VehicleType> vehicleTypes)
        {
            throw new NotSupportedException();
        }

        public List<StopWithFrequencyContract> GetStopsFrequency(int id, DayOfWeek workinDay, int departureTime, int arrivalTime, IEnumerable<VehicleType> vehicleTypes, StopFrequencyType frequencyType)
        {
            throw new NotSupportedException();
        }

        public SpitfirePTNetwork GetNetworkWithVehicleTypes(int ptNetworkId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Keys the network's stops by code. ToDictionary runs the query and throws when two stops
        /// share a code or a code is null, so each code must be present and unique within the
        /// network for this to succeed.
        /// </summary>
        public Dictionary<string, int> GetStopIdAndCode(int ptNetworkId)
        {
            return Context.Stops.Where(s => s.PTNetworkId == ptNetworkId).ToDictionary(s => s.Code, s => s.StopId);
        }

        public Dictionary<string, string> GetOtherInfoes(string id)
        {
            throw new NotSupportedException();
        }

        public SpitfirePTNetwork GetSpitfirePTNetworkWithChildObjects(int ptNetworkId)
        {
            throw new NotSupportedException();
        }

        public int Insert(SpitfirePTNetwork network, int internalProjection, int externalProjection)
        {
            throw new NotSupportedException();
        }

        public int InsertBlank(SpitfirePTNetwork network)
        {
            throw new NotSupportedException();
        }

        public Pair<int, List<string>> Append(SpitfirePTNetwork spitfirePTNetwork, bool recalculateExtent, bool removeExactExisitngJourneies)
        {
            throw new NotSupportedException();
        }

        public void Delete(int ptNetworkId)
        {
            throw new NotSupportedException();
        }

        public SpitfirePTNetwork DeleteUnusedStops(SpitfirePTNetwork selectedHeader)
        {
            throw new NotSupportedException();
        }

        public void Update(SpitfirerHeaderInformation spitfirerHeaderInformation)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs the text as given, without parameters, on a fresh context's connection; the
        /// affected row count that ExecuteSqlCommand returns is dropped.
        /// </summary>
        public void ExecuteSql(string sql)
        {
            Context.Database.ExecuteSqlCommand(sql);
        }

        public void SaveAs(int ptNetworkId, IEnumerable<int> serviceIds, string filename, TXCVersion? txcVersion = null)
        {
            throw new NotSupportedException();
        }

        public void SaveAs(int ptNetworkId, IEnumerable<int> serviceIds, string filename, string serviceVehicleType, TXCVersion? txcVersion = null)
        {
            throw new NotSupportedException();
        }

        public void RebuildSpatialIndex()
        {
            throw new NotSupportedException();
        }
    }
}
