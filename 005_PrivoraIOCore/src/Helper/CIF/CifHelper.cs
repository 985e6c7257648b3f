/*
 * Collects the distinct stop locations found in CIF files. The list overload imports the files in
 * parallel through the single-file overload. That overload runs CIFImporter with an empty command
 * list and passes the resulting network to the overload that flattens the stop locations of every
 * journey.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Privora.IO.Contract;
using Privora.IO.Contract.CIF;
using Privora.IO.Core.Importers;
using PointMap.Service;

namespace Privora.IO.Core.Helper.CIF
{
    public class CifHelper
    {
        public static List<string> GetCifStops(List<string> cifFilenames)
        {
            var result = new ConcurrentBag<string>();
            Parallel.ForEach(cifFilenames, cif =>
            {
                var stops = GetCifStops(cif);
                foreach (var stop in stops)
                {
                    result.Add(stop);
                }
            });
            
            // Each file's list is already distinct, but different files can share stops, so the
            // merged bag is deduplicated again.
            return result.Distinct().ToList();
        }

        public static List<string> GetCifStops(string cifFilename)
        {
            var cifImporter = new CIFImporter(cifFilename, new List<Command>());
            return GetCifStops(cifImporter.Import("Coach", null, true, false, false, false, false, false, true, true));
        }

        public static List<string> GetCifStops(Contract.PTNetwork network)
        {
            return network.Journeys.SelectMany(s => s.Stops.Select(ss => ss.Location)).Distinct().ToList();

        }
    }
}
