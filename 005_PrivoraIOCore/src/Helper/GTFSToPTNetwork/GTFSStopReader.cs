/*
 * Converts every stop in the GTFS feed into the lite Stop model, in feed order.
 */
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using Privora.IO.Core.Extensions;
using Privora.IO.Core.Importers;
using GTFS.Entities;
using GTFS.Entities.Enumerations;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public class GTFSStopReader : GTFSReaderBase
    {
        public GTFSStopReader(GTFSReaderData gtfsReaderData) : base(gtfsReaderData)
        {
            Stops = GtfsFeed.Stops;
        }

        internal IEnumerable<GTFS.Entities.Stop> Stops { get; set; }

        /// <summary>
        /// Stops is taken from the feed at construction but can be replaced before this runs.
        /// Longitude becomes XCoord and latitude YCoord, and the GTFS stop id is kept as Code.
        /// StopId comes from GTFSReaderData.StopIds, the same map that trip times use for their
        /// stop ids.
        /// </summary>
        public List<Privora.IO.Contract.CIF.Lite.Stop> ReadStops()
        {
            return Stops.WithIndex().Select(x =>
                new Privora.IO.Contract.CIF.Lite.Stop
                {
                    Name = x.value.Name,
                    XCoord = x.value.Longitude,
                    YCoord = x.value.Latitude,
                    Code = x.value.Id,
                    StopId = GTFSReaderData.StopIds[x.value.Id]
                }).ToList();
        }
    }
}
