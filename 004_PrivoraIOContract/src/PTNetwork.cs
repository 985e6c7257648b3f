using System.Collections.Generic;

namespace Privora.IO.Contract
{
    /// <summary>
    /// A timetable read from ATCO-CIF files as journeys with their calls.
    /// </summary>
    public class PTNetwork
    {
        public PTNetwork()
        {
            Journeys = new List<Journey>();
        }

        public List<Journey> Journeys { get; set; }
    }

    /// <summary>
    /// One journey and its calls in running order.
    /// </summary>
    public class Journey
    {
        public Journey()
        {
            Stops = new List<JourneyStop>();
        }

        public List<JourneyStop> Stops { get; set; }
    }

    /// <summary>
    /// A call of a journey; Location is the stop code of the CIF record.
    /// </summary>
    public class JourneyStop
    {
        public string Location { get; set; }
    }
}
