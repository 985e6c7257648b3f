using System.Collections.Generic;
using System.IO;
using PointMap.Service;

namespace Privora.IO.Contract.CIF
{
    /// <summary>
    /// Reads an ATCO-CIF (version 5) file into the journey graph: one journey per QS journey header
    /// with its QO, QI and QT calls in file order. Deleted journeys (transaction type D) are left
    /// out.
    /// </summary>
    public class CIFImporter
    {
        private readonly string _fileName;

        public CIFImporter(string fileName, List<Command> commands)
        {
            _fileName = fileName;
            Commands = commands;
        }

        public List<Command> Commands { get; }

        /// <summary>
        /// The vehicle type, its mapping and the options choose what a full network import builds
        /// beside the journeys; the journey graph holds calls only, so they leave it unchanged.
        /// Throws CifImportException when the file does not start with an ATCO-CIF header.
        /// </summary>
        public PTNetwork Import(string vehicleType, Dictionary<string, string> vehicleTypeMapping, params bool[] options)
        {
            var network = new PTNetwork();
            Journey journey = null;
            using (var reader = new StreamReader(_fileName))
            {
                var header = reader.ReadLine();
                if (header == null || !header.StartsWith("ATCO-CIF"))
                {
                    throw new CifImportException($"{_fileName} is not an ATCO-CIF file.");
                }

                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("QS"))
                    {
                        journey = line.Length > 2 && line[2] == 'D' ? null : new Journey();
                        if (journey != null)
                        {
                            network.Journeys.Add(journey);
                        }
                    }
                    else if (journey != null && line.Length > 2 && (line.StartsWith("QO") || line.StartsWith("QI") || line.StartsWith("QT")))
                    {
                        journey.Stops.Add(new JourneyStop { Location = line.Substring(2, System.Math.Min(12, line.Length - 2)).Trim() });
                        if (line.StartsWith("QT"))
                        {
                            journey = null;
                        }
                    }
                }
            }

            return network;
        }
    }
}
