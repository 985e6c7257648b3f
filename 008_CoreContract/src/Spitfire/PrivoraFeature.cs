using System;
using System.Collections.Generic;
using Privora.IO.Contract.GMLRoad;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// A road feature as the routing engine and the GML road import hand it over; it maps to and
    /// from RoadNetworkFeatureContract member by member (Location as WKT).
    /// </summary>
    [Serializable]
    public class PrivoraFeature
    {
        public int? Code { get; set; }

        /// <summary>
        /// The geometry as WKT.
        /// </summary>
        public string Location { get; set; }

        public List<LinkRestriction> Restrictions { get; set; }
    }
}
