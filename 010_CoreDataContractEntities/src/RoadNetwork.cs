/*
 * Stores a road network's name, description, path and extent, together with its feature rows and
 * per-road-type speed cache rows; the constructor starts both collections empty so children can be
 * added at once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Core.Data.Contract.Entities
{
    public class RoadNetwork : BaseEntity
    {
        public RoadNetwork()
        {
            RoadNetworkFeatures = new List<RoadNetworkFeature>();
            RoadNetworkGlobalAreaCaches = new Collection<RoadNetworkGlobalAreaCache>();
        }
        public int RoadNetworkId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Path { get; set; }
        public string Extent { get; set; }
        public virtual ICollection<RoadNetworkFeature> RoadNetworkFeatures { get; set; }
        public virtual ICollection<RoadNetworkGlobalAreaCache> RoadNetworkGlobalAreaCaches { get; set; }


    }
}
