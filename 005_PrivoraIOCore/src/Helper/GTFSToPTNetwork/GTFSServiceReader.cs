/*
 * Builds one Service for each GTFS route, using the route's short name as its number or the route
 * id when the name is empty. ServiceId is the route's 1-based index from GTFSReaderData, which
 * GTFSRouteHeaderReader turns back into the route id. The operator name comes from the agency
 * table when the agency id is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using GTFS.Entities;


namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public class GTFSServiceReader : GTFSReaderBase
    {
        public GTFSServiceReader(GTFSReaderData gtfsReaderData) :base(gtfsReaderData)
        {

        }

        public List<Service> ReadServices()
        {

            return
                GtfsFeed.Routes.Select(route =>
                                         {

                                             // A null or empty short name falls back to the route
                                             // id.
                                             var number = string.IsNullOrEmpty(route.ShortName)
                                                              ? route.Id
                                                              : route.ShortName;

                                             return new Service
                                                 {
                                                     ImportedDate = DateTime.Now,
                                                     LastUpdatedDate = DateTime.Now,
                                                     Notes = route.LongName,
                                                     Number = number,
                                                     OperatorId = route.AgencyId,
                                                     OperatorLegalName = ReadAgencyId(route),
                                                     ServiceId = GTFSReaderData.GTFSRouteIdIndex[route.Id],
                                                     VehicleType = GetVehicleType(route.Id)
                                                 };
                                         }).ToList();
        }

        /// <summary>
        /// Returns the agency's name, or an empty string when the route has no agency id or that id
        /// is not in AgencyNames.
        /// </summary>
        private string ReadAgencyId(Route route)
        {
            if (route.AgencyId != null && GTFSReaderData.AgencyNames.ContainsKey(route.AgencyId))
            {
                return GTFSReaderData.AgencyNames[route.AgencyId];
            }

            return string.Empty;
        }
    }
}
