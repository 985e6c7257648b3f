/*
 * Holds one service's inbound and outbound stop lists and its fares. The constructor creates all
 * three empty, so callers can add to them right away.
 */
using System.Collections.Generic;

namespace Privora.IO.Contract.Model.TicketMachine
{
    public class Service
    {        
        public Service(string servicecode)
        {
            Servicecode = servicecode;
            Fares = new Dictionary<string, Dictionary<int, Dictionary<int, int>>>();
            InboundStops=new List <Stop>();
            OutboundStops = new List<Stop>();
        }
        public string Servicecode { get; set; }
        public List<Stop> InboundStops { get; set; }
        public List<Stop> OutboundStops { get; set; }
        /// <summary>
        /// Three levels of keys, a string and then two ints, map to an int value.
        /// </summary>
        public Dictionary<string, Dictionary<int, Dictionary<int, int>>> Fares { get; set; }
    }


}
