using System.Collections.Generic;
using System.Linq;
using GTFS.Entities;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    public class GTFSAgencyWriter : GTFSWriterBase
    {
        public GTFSAgencyWriter(GTFSWriterData gtfsWriterData) : base(gtfsWriterData)
        {
        }

        /// <summary>
        /// One agency per operator id the services use, in service order, named after the first
        /// such service's operator legal name; routes refer to it by the same id.
        /// </summary>
        public IEnumerable<Agency> WriteAgencies()
        {
            return SpitfirePTNetwork.Services
                .Where(x => x.OperatorId != null)
                .GroupBy(x => x.OperatorId)
                .Select(x => new Agency
                {
                    Id = x.Key,
                    Name = x.Select(s => s.OperatorLegalName).FirstOrDefault(n => !string.IsNullOrEmpty(n)) ?? x.Key
                })
                .ToList();
        }
    }
}
