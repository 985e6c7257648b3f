/*
 * Collects turn restrictions from each feature collection into RoadLinksRestrictions, a dictionary
 * of the shape RoadLinkReader takes, keyed by the link that each restriction's first network
 * reference points to.
 */
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract.OSHighways.GML.TurnRestriction;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    public class TurnRestrictionReader : OSHighwayFileReader<FeatureCollection>
    {
        public Dictionary<string, List<TurnRestriction>> RoadLinksRestrictions = new Dictionary<string, List<TurnRestriction>>();

        public TurnRestrictionReader(OSHighwayReaderSetting setting) : base(setting)
        {
        }

        public override void PostProcessing(FeatureCollection featureCollection)
        {
            //restictions
            foreach (var tr in featureCollection.featureMember
                .Where(r => r.TurnRestriction != null && r.TurnRestriction.NetworkRefs.Any()))
            {
                // The href minus its first character is the key, e.g. "#abc" becomes "abc";
                // restrictions on the same link accumulate in one list, in reading order.
                var linkRef = tr.TurnRestriction.NetworkRefs[0].LinkReference.element.href.Remove(0, 1);
                if(!RoadLinksRestrictions.ContainsKey(linkRef))
                    RoadLinksRestrictions.Add(linkRef, new List<TurnRestriction>());
                RoadLinksRestrictions[linkRef].Add(tr.TurnRestriction);
            }
        }
    }
}
