/*
 * Builds a PTNetwork from a GTFS feed in one pass. The constructor wraps the feed and a
 * route-type-to-vehicle-type mapping in one GTFSReaderData and validates it. It then hands that
 * same object to five readers, so they share its lookups and its list of import exceptions.
 * Convert reads services, stops and route headers, then trip headers and times for the given
 * dates, then route stops grouped by route header. It finishes with a fixed chain of clean-up
 * steps on the network held in a field.
 */
using GTFS;
using Privora.IO.Contract.CIF.Lite;
using PointMap;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public class Converter
    {
        readonly GTFSServiceReader _gtfsServiceReader;
        readonly GTFSStopReader _gtfsStopReader;
        readonly GTFSTripReader _gtfsTripReader;
        readonly GTFSRouteHeaderReader _routeHeaderReader;
        readonly GTFSRouteStopReader _routeStopReader;
        /// <summary>
        /// Network built by the latest Convert call; ProcessImportExceptions and the suspend
        /// helpers write into this field, not into a network passed to Validate.
        /// </summary>
        PTNetwork _ptNetwork;

        public Converter(GTFSFeed gtfsFeed, IEnumerable<Tuple<string, VehicleType>> vehicleTypeMapper)
        {
            GTFSReaderData = new GTFSReaderData(gtfsFeed, vehicleTypeMapper);
            // Validated once here, before the readers that share this data are built.
            GTFSReaderData.Validate();

            _gtfsServiceReader = new GTFSServiceReader(GTFSReaderData);
            _gtfsStopReader = new GTFSStopReader(GTFSReaderData);
            _routeStopReader = new GTFSRouteStopReader(GTFSReaderData);
            _gtfsTripReader = new GTFSTripReader(GTFSReaderData);
            _routeHeaderReader = new GTFSRouteHeaderReader(GTFSReaderData);
        }

        internal GTFSReaderData GTFSReaderData { get; }

        public PTNetwork Convert(DateTime startDate, DateTime endDate)
        {
            var services = _gtfsServiceReader.ReadServices();
            // Route headers are read from the services just loaded, so this call has to follow
            // ReadServices.
            var routeHeaders = _routeHeaderReader.ReadRouteHeaders(services);

            _ptNetwork = new PTNetwork
            {
                Services = services.Cast<BaseService>().ToList(),
                Stops = _gtfsStopReader.ReadStops(),
                RouteHeaders = routeHeaders,
            };

            var tripInfo = _gtfsTripReader.GetTripHeadersAndTripTimes(services, routeHeaders, startDate, endDate);
            var tripHeaders = tripInfo.Item1.ToList();
            _ptNetwork.TripHeaders = tripHeaders;
            _ptNetwork.TripTimes = tripInfo.Item2.ToList();

            // Trip headers are grouped by route header id so the route-stop reader can find each
            // route's trips; it returns extra route headers in Item1 along with the route stops in
            // Item2.
            var routeInfo = _routeStopReader.ReadRouteStops(routeHeaders, tripHeaders.ToLookup(x => x.RouteHeaderId, x => x));
            _ptNetwork.RouteStops.AddRange(routeInfo.Item2);
            _ptNetwork.RouteHeaders.AddRange(routeInfo.Item1);
            // Both readers can yield a header with the same id; DistinctBy keeps the first one, so
            // a header from ReadRouteHeaders wins over one added from ReadRouteStops.
            _ptNetwork.RouteHeaders = _ptNetwork.RouteHeaders.DistinctBy(x => x.RouteHeaderId).ToList();

            // The defaults must be in place before SetDirection, whose First calls throw when no
            // direction carries the wanted name.
            _ptNetwork.RouteDirections.AddRange(GetDefaultRouteDirections());

            SetDirection(_ptNetwork);
            UpdateTripTimeVehicleTypes(_ptNetwork);
            // Services are merged before empty ones are deleted, so route headers already point at
            // the surviving service when services without route headers are removed, and
            // validation sees the final lists.
            RemoveDuplicates(_ptNetwork);
            MergeServices(_ptNetwork);
            DeleteEmptyServicesAndRouteHeaders(_ptNetwork);
            Validate(_ptNetwork);
            return _ptNetwork;
        }

        public void Validate(PTNetwork pTNetwork)
        {
            // Works on the _ptNetwork field that Convert sets; the argument is only passed on to
            // PTNetworkValidator.
            ProcessImportExceptions();

            var ptNetworkValidator = new PTNetworkValidator(pTNetwork);
            ptNetworkValidator.Validate();
        }

        void ProcessImportExceptions()
        {
            foreach (var importException in GTFSReaderData.ImportExceptions)
            {
                // A stop error suspends the stop, a route error suspends the matching route
                // headers, and any other exception is only logged.
                if (importException is StopImportException stopException)
                {
                    SuspendStop(stopException.StopId);
                }
                else if (importException is RouteImportException routeImportException)
                {
                    SuspendRoute(routeImportException.RouteId);
                }

                _ptNetwork.AddLog(importException.LogType, importException.Message);
            }
        }

        void SuspendRoute(string routeId)
        {
            // Matches on the GTFS route code rather than RouteHeaderId, so every header carrying
            // that code is suspended.
            _ptNetwork.RouteHeaders.FindAll(x => x.Code == routeId).ForEach(x => x.Suspend = true);
        }

        void SuspendStop(string stopId)
        {
            var existingStop = _ptNetwork.Stops.FirstOrDefault(x => x.Code == stopId);
            if (existingStop == null)
            {
                // A faulty stop missing from the list is added as a suspended placeholder so the
                // problem stays visible; it takes the stop id its trip times were given. Max throws
                // if the stop list is empty.
                _ptNetwork.Stops.Add(new Stop
                {
                    Id = _ptNetwork.Stops.Max(x => x.Id) + 1,
                    StopId = GTFSReaderData.StopIds[stopId],
                    Code = stopId,
                    Suspend = true
                });
            }
            else
            {
                existingStop.Suspend = true;
            }
        }

        /// <summary>
        /// Route headers with no trip header go first, then services left without any route header;
        /// in the reverse order a service whose only headers are dropped here would survive.
        /// </summary>
        void DeleteEmptyServicesAndRouteHeaders(PTNetwork ptNetwork)
        {
            var routeHeaderIds = ptNetwork.TripHeaders.Select(x => x.RouteHeaderId);
            ptNetwork.RouteHeaders.RemoveAll(x => !routeHeaderIds.Contains(x.RouteHeaderId));

            var serviceIds = ptNetwork.RouteHeaders.Select(x => x.ServiceId);
            ptNetwork.Services.RemoveAll(x => !serviceIds.Contains(x.ServiceId));
        }

        static void MergeServices(PTNetwork ptNetwork)
        {
            var groupedServices = ptNetwork.Services
                .ToLookup(x => x.Number + "_" + x.OperatorId, x => x);
            var routeHeadersLookup = ptNetwork.RouteHeaders.ToLookup(x => x.ServiceId, x => x);
            var serviceIdsToRemove = new List<int>();

            foreach (var group in groupedServices)
            {
                var firstService = group.First();
                foreach (var service in group.Skip(1))
                {
                    serviceIdsToRemove.Add(service.ServiceId);
                    foreach (var routeHeader in routeHeadersLookup[service.ServiceId].ToList())
                    {
                        routeHeader.ServiceId = firstService.ServiceId;
                    }
                }
            }

            ptNetwork.Services.RemoveAll(x => serviceIdsToRemove.Contains(x.ServiceId));
        }

        public static void RemoveDuplicates(PTNetwork ptNetwork)
        {
            // remove identical RouteStop
            var duplicateIdentifier = ptNetwork.RouteStops
                .GroupBy(i => new { i.RouteHeaderId, i.StopSequence, i.StopId })
                .Where(grouping => grouping.Count() > 1)
                .Select(grouping => grouping.Key)
                .ToList();

            // Within each duplicate key the first route stop in list order is kept; if three stops
            // share header, sequence and stop, the ids of the second and third are collected.
            var idsToRemove = new List<int>();
            foreach (var stop in duplicateIdentifier)
            {
                var duplicateIds = ptNetwork.RouteStops
                .Where(x => x.RouteHeaderId == stop.RouteHeaderId)
                .Where(x => x.StopId == stop.StopId)
                .Where(x => x.StopSequence == stop.StopSequence)
                .Skip(1)
                .Select(x => x.RouteStopId)
                .ToList();

                idsToRemove.AddRange(duplicateIds);
            }

            // Removal goes by RouteStopId, so it relies on those ids being unique across the list.
            ptNetwork.RouteStops.RemoveAll(x => idsToRemove.Contains(x.RouteStopId));
        }

        static IEnumerable<RouteDirection> GetDefaultRouteDirections()
        {
            var result = new List<RouteDirection>();
            var id = 0;

            // Ids come out as 1, 2 and 3 for Outbound, Inbound and Other.
            result.Add(new RouteDirection { Name = Direction.Outbound.ToString(), RouteDirectionId = ++id });
            result.Add(new RouteDirection { Name = Direction.Inbound.ToString(), RouteDirectionId = ++id });
            result.Add(new RouteDirection { Name = Direction.Other.ToString(), RouteDirectionId = ++id });

            return result;
        }

        static void SetDirection(PTNetwork ptNetwork)
        {
            foreach (var routeHeader in ptNetwork.RouteHeaders)
            {
                // The incoming RouteDirectionId is read as a Direction value and replaced by the
                // id of the default direction with the same name, compared case-insensitively; any
                // value other than Inbound or Outbound becomes Other.
                switch ((Direction)routeHeader.RouteDirectionId)
                {
                    case Direction.Inbound:
                        routeHeader.RouteDirectionId = ptNetwork.RouteDirections
                            .First(x => x.Name.ToLower() == Direction.Inbound.ToString().ToLower()).RouteDirectionId;
                        break;
                    case Direction.Outbound:
                        routeHeader.RouteDirectionId = ptNetwork.RouteDirections
                            .First(x => x.Name.ToLower() == Direction.Outbound.ToString().ToLower()).RouteDirectionId;
                        break;
                    default:
                        routeHeader.RouteDirectionId = ptNetwork.RouteDirections
                            .First(x => x.Name.ToLower() == Direction.Other.ToString().ToLower()).RouteDirectionId;
                        break;
                }
            }
        }

        static void UpdateTripTimeVehicleTypes(PTNetwork ptNetwork)
        {
            var tripHeaders = ptNetwork.TripHeaders;
            var routeTimesLookup = ptNetwork.TripTimes.ToLookup(x => x.TripHeaderId, z => z);

            foreach (var tripHeader in tripHeaders)
            {
                // Each trip time takes its trip header's vehicle type; trip times whose
                // TripHeaderId matches no header keep their own.
                foreach (var routeTime in routeTimesLookup[tripHeader.TripHeaderId])
                {
                    routeTime.VehicleType = tripHeader.VehicleType;
                }
            }
        }
    }
}
