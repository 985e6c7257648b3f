using System;
using System.Collections.Generic;
using System.Linq;
using ThinkGeo.Core;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// A turn restriction in the road feature editor, with the neighbouring links its second link
    /// can be picked from.
    /// </summary>
    public class RoadNetworkFeatureRestrictionPropertiesModel : RoadNetworkFeatureRestrictionContract
    {
        /// <summary>
        /// Neighbouring links: feature id, then road link id, name, geometry and direction.
        /// </summary>
        public List<Pair<int, Tuple<string, string, MultilineShape, int>>> AllNeighboursRoadLinks { get; set; }

        /// <summary>
        /// The neighbours' road link ids (key) with their names.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> NeighboursRoadLinkIds
        {
            get
            {
                return (AllNeighboursRoadLinks ?? Enumerable.Empty<Pair<int, Tuple<string, string, MultilineShape, int>>>())
                    .Select(n => new KeyValuePair<string, string>(n.Value.Item1, n.Value.Item2));
            }
        }

        public KeyValuePair<string, string> SelectedNeighboursRoadLinkId { get; set; }
    }
}
