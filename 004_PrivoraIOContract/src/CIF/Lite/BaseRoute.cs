/*
 * Abstract base giving route records their network, route and service integer identifiers.
 */
using System;

namespace Privora.IO.Contract.CIF.Lite
{
    [Serializable]
    public abstract class BaseRoute
    {
        public int PTNetworkId { get; set; }
        public int RouteId { get; set; }
        public int ServiceId { get; set; }
    }
}
