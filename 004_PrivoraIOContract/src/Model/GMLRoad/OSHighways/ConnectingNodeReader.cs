/*
 * Groups connecting-node points by the road link they reference, storing them in the public
 * ConnectingNodes dictionary instead of exporting them. Members with no ConnectingNode or no
 * roadLink href are skipped. The dictionary keeps growing across PostProcessing calls on the same
 * reader.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Privora.IO.Contract.OSHighways;
using PointMap.Geometry;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    public class ConnectingNodeReader : OSHighwayFileReader<OSHighways.GML.FeatureCollection>
    {
        public Dictionary<string, List<PrivoraPoint>> ConnectingNodes = new Dictionary<string, List<PrivoraPoint>>();

        public ConnectingNodeReader(OSHighwayReaderSetting setting) : base(setting)
        {
        }

        public override void PostProcessing(OSHighways.GML.FeatureCollection featureCollection)
        {
            foreach (var featureCollectionFeatureMember in featureCollection.featureMember.Where(r => r.ConnectingNode?.roadLink.href != null))
            {
                // Drops the first character of the href, so "#abc" becomes "abc"; an empty href
                // throws here.
                string nodeId = featureCollectionFeatureMember.ConnectingNode.roadLink.href.Remove(0, 1);

                if (!ConnectingNodes.ContainsKey(nodeId))
                {
                    ConnectingNodes.Add(nodeId, new List<PrivoraPoint>());
                }

                // Only the first point parsed from the position, read with dimension 3, is kept.
                ConnectingNodes[nodeId].Add(Privora.IO.Contract.OSHighways.OSHighwaysHelper.ExtractLineStringXy(featureCollectionFeatureMember.ConnectingNode.geometry.Point.pos.Value, 3)[0]);
            }

        }
    }
}
