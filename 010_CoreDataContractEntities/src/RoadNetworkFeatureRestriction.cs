/*
 * Stores one restriction attached to a road feature, with nullable instruction and head codes and
 * a second link named by its string id.
 */
namespace Core.Data.Contract.Entities
{
    public class RoadNetworkFeatureRestriction
    {
        public int RoadNetworkId { get; set; }
        public int RoadFeatureId { get; set; }
        public int RoadFeatureRestrictionId { get; set; }
        public int? Instruction { get; set; }
        public int? EffectedHead { get; set; }
        public string SecondLinkId { get; set; }
        public int? SecondLinkEffectedHead { get; set; }

        public virtual RoadNetworkFeature RoadNetworkFeature { get; set; }
    }
}
