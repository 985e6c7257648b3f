using System;
using PointMap.Geometry;

namespace Privora.IO.Contract.CIF.Lite
{
    /// <summary>
    /// A stop of the network. StopId is the key the route stops and trip times use; Code is the
    /// stop's own code (NaPTAN or feed id).
    /// </summary>
    [Serializable]
    public class Stop : PrivoraPoint
    {
        public int PTNetworkId { get; set; }
        public int StopId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Town { get; set; }
        public bool Suspend { get; set; }
    }
}
