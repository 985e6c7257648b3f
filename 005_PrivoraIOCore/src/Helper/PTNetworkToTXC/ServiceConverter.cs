/*
 * Builds the Service part of a TransXChange document from the CIF lite network. It needs the
 * trip-header-to-section map from JourneyPatternConverter.FillJourneyPatternSections before
 * FillServices runs. FillServices walks services, then each service's route headers, then each
 * route header's trip headers. It returns the services, but writes operators and vehicle journeys
 * into the TransXChange object given to the constructor. Pattern ids count up across all services,
 * while a pattern is shared only inside one service. Each vehicle journey gets its own weekday
 * profile and vehicle type from its trip header.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Privora.IO.Contract;
using Privora.IO.Contract.CIF.Lite;
using PTNetwork = Privora.IO.Contract.CIF.Lite.PTNetwork;
using Service = Privora.IO.Contract.Service;
using TransXChange = Privora.IO.Contract.TransXChange;

namespace Privora.IO.Core.Helper.PTNetworkToTXC
{
    /// <summary>
    /// Makes one TransXChange service per network service, with a journey pattern per section and
    /// direction its trips use, and one vehicle journey per trip header; fills the document's
    /// operators and vehicle journeys.
    /// </summary>
    public class ServiceConverter
    {
        private readonly PTNetwork network;
        private readonly TransXChange txc;
        private readonly DateTime startDate;
        private readonly DateTime endDate;
        private readonly Dictionary<int, string> tripTimesToJPS;

        /// <summary>
        /// startDate and endDate become every service's only operating period. tripTimesToJPS needs
        /// an entry for every trip header reached through a route header, or FillServices throws
        /// KeyNotFoundException for that trip.
        /// </summary>
        public ServiceConverter(PTNetwork network, TransXChange txc, DateTime startDate, DateTime endDate, Dictionary<int, string> tripTimesToJPS)
        {
            this.network = network;
            this.txc = txc;
            this.startDate = startDate;
            this.endDate = endDate;
            this.tripTimesToJPS = tripTimesToJPS;
        }

        /// <summary>
        /// modeMapper maps a vehicle type name (Bus, Coach, ...) to a TransXChange mode (bus,
        /// coach, ...); without an entry the service has no mode.
        /// </summary>
        public List<Service> FillServices(Dictionary<string, string> modeMapper)
        {
            // These are replaced, not added to, so a second call starts operators and journeys
            // afresh instead of doubling them.
            txc.Operators = new TransXChangeOperators();
            txc.VehicleJourneys = new List<VehicleJourney>();
            var services = new List<Service>();
            // ToDictionary throws if two route directions share an id. A trip header whose route
            // header belongs to no listed service never becomes a journey.
            var directions = network.RouteDirections.ToDictionary(x => x.RouteDirectionId, x => x.Name);
            var trips = network.TripHeaders.ToLookup(x => x.RouteHeaderId);
            var tripTimes = network.TripTimes.ToLookup(x => x.TripHeaderId);
            // One counter for all services keeps pattern ids unique in the document: two services
            // with two patterns each give JP-1 to JP-4.
            var patternIndex = 0;

            foreach (var service in network.Services)
            {
                var serviceCode = service.ServiceId.ToString(CultureInfo.InvariantCulture);
                // Mode is looked up by the vehicle type's text. A null mapper or a missing key
                // leaves Mode null instead of failing.
                var txcService = new Service
                {
                    ServiceCode = serviceCode,
                    RegisteredOperatorRef = AddOperator(service),
                    Mode = modeMapper != null && modeMapper.TryGetValue(service.VehicleType.ToString(), out var mode) ? mode : null,
                    Description = service.Notes
                };
                // The id is "L" plus the service code, so ServiceId 42 gives L42. This line must
                // exist before any journey is built, because GetVehicleJourney reads the first
                // line's id.
                txcService.Lines.Add(new Line { Id = "L" + serviceCode, LineName = service.Number });
                txcService.OperatingPeriods.Add(new OperatingPeriod
                {
                    StartDate = startDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    EndDate = endDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                });
                var standardService = new StandardService();
                // Keyed by section id and direction, and cleared for each service. A null
                // direction gives a key such as "JPS-3|".
                var patterns = new Dictionary<string, JourneyPattern>();

                foreach (var routeHeader in network.RouteHeaders.Where(x => x.ServiceId == service.ServiceId))
                {
                    var direction = GetDirection(directions, routeHeader.RouteDirectionId);
                    foreach (var trip in trips[routeHeader.RouteHeaderId])
                    {
                        var jpsId = tripTimesToJPS[trip.TripHeaderId];
                        // For example, JPS-2 trips under an Outbound and an Inbound route header
                        // give two patterns, keyed JPS-2|outbound and JPS-2|inbound, both
                        // referring to JPS-2.
                        if (!patterns.TryGetValue(jpsId + "|" + direction, out var journeyPattern))
                        {
                            journeyPattern = new JourneyPattern { Id = "JP-" + (++patternIndex).ToString(CultureInfo.InvariantCulture), Direction = direction };
                            journeyPattern.JourneyPatternSectionRefs.Add(new JourneyPatternSectionRefs { Value = jpsId });
                            patterns.Add(jpsId + "|" + direction, journeyPattern);
                            standardService.JourneyPatterns.Add(journeyPattern);
                        }

                        // The first time in network order gives the departure. A trip with no
                        // times passes null and departs 00:00:00.
                        txc.VehicleJourneys.Add(GetVehicleJourney(trip, tripTimes[trip.TripHeaderId].FirstOrDefault(), txcService, journeyPattern));
                    }
                }

                // Added even when empty, so a service with no trips still has one StandardService
                // without patterns.
                txcService.StandardServices.Add(standardService);
                services.Add(txcService);
            }

            return services;
        }

        /// <summary>
        /// Operators are matched by id with a linear search, so the first service of each operator
        /// sets its short name and later legal names are ignored. A null id gives the service no
        /// RegisteredOperatorRef.
        /// </summary>
        private string AddOperator(BaseService service)
        {
            if (service.OperatorId == null)
            {
                return null;
            }

            if (txc.Operators.Operators.All(x => x.Id != service.OperatorId))
            {
                txc.Operators.Operators.Add(new Operator
                {
                    Id = service.OperatorId,
                    OperatorCode = service.OperatorId,
                    OperatorShortName = service.OperatorLegalName
                });
            }

            return service.OperatorId;
        }

        /// <summary>
        /// Outbound and Inbound directions become "outbound" and "inbound"; others give none.
        /// </summary>
        private static string GetDirection(Dictionary<int, string> directions, int routeDirectionId)
        {
            if (!directions.TryGetValue(routeDirectionId, out var name))
            {
                return null;
            }

            // The name is compared without case to the text of Direction.Outbound and
            // Direction.Inbound, so OUTBOUND gives "outbound". A missing direction id, or any
            // other name, gives null.
            if (string.Equals(name, Direction.Outbound.ToString(), StringComparison.OrdinalIgnoreCase) ||
                string.Equals(name, Direction.Inbound.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return name.ToLowerInvariant();
            }

            return null;
        }

        private static VehicleJourney GetVehicleJourney(TripHeader trip, TripTime firstTime, Service service, JourneyPattern journeyPattern)
        {
            // HHMM times past midnight (2510) are written as the time of day (01:10:00).
            var departure = firstTime != null ? firstTime.DepartureTime : 0;
            // A departure of 745 gives 07:45:00: hours are 745 / 100 % 24 = 7 and minutes are 745
            // % 100 = 45.
            var vehicleJourney = new VehicleJourney
            {
                PrivateCode = trip.Code,
                VehicleJourneyCode = "VJ-" + trip.TripHeaderId.ToString(CultureInfo.InvariantCulture),
                ServiceRef = service.ServiceCode,
                LineRef = service.Lines.First().Id,
                JourneyPatternRef = journeyPattern.Id,
                DepartureTime = new TimeSpan(departure / 100 % 24, departure % 100, 0).ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture)
            };
            var regularDayType = new RegularDayType();
            // Only "1" sets a day, as an empty string; "0" or any other value leaves the day null.
            regularDayType.DaysOfWeek.Add(new WeekDays
            {
                Monday = trip.Monday == "1" ? string.Empty : null,
                Tuesday = trip.Tuesday == "1" ? string.Empty : null,
                Wednesday = trip.Wednesday == "1" ? string.Empty : null,
                Thursday = trip.Thursday == "1" ? string.Empty : null,
                Friday = trip.Friday == "1" ? string.Empty : null,
                Saturday = trip.Saturday == "1" ? string.Empty : null,
                Sunday = trip.Sunday == "1" ? string.Empty : null
            });
            // Each journey gets its own profile with one RegularDayType, while the Service's
            // OperatingProfiles list stays empty.
            var operatingProfile = new OperatingProfile();
            operatingProfile.RegularDayTypes.Add(regularDayType);
            vehicleJourney.OperatingProfiles.Add(operatingProfile);
            var operational = new Operational();
            // The vehicle type's text is used as the code whether or not modeMapper had an entry
            // for it.
            operational.VehicleTypes.Add(new Contract.VehicleType { VehicleTypeCode = trip.VehicleType.ToString() });
            vehicleJourney.Operationals.Add(operational);
            return vehicleJourney;
        }
    }
}
