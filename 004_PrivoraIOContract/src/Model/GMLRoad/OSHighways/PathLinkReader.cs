/*
 * Converts a deserialized OS Highways path-link feature collection into link records and writes
 * them to the export sink in one batch. It follows the same steps as the connecting-link reader,
 * but reads the centreline geometry. It also records both end-node references. Ids already in the
 * inherited LinkExported set are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract.OSHighways.GML.PathLink;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    public class PathLinkReader : OSHighwayFileReader<Privora.IO.Contract.OSHighways.GML.PathLink.FeatureCollection>
    {
        public PathLinkReader(OSHighwayReaderSetting setting) : base(setting)
        {
        }

        public override void PostProcessing(Privora.IO.Contract.OSHighways.GML.PathLink.FeatureCollection featureCollection)
        {
            List<Privora.IO.Contract.GMLRoad.Link> links = new List<Privora.IO.Contract.GMLRoad.Link>(featureCollection.featureMember.Length);

            foreach (var featureCollectionFeatureMember in featureCollection.featureMember.Where(r => r.PathLink != null))
            {
                // The id is added before the link is built, so a later member with the same id is
                // ignored.
                if (!LinkExported.Contains(featureCollectionFeatureMember.PathLink.id))
                {
                    LinkExported.Add(featureCollectionFeatureMember.PathLink.id);

                    Privora.IO.Contract.GMLRoad.PathLink link = new Privora.IO.Contract.GMLRoad.PathLink()
                    {
                        RoadLinkId = featureCollectionFeatureMember.PathLink.id,
                        DirectedLinks = new List<Privora.IO.Contract.GMLRoad.DirectedLink>()
                    };


                    // A missing or unparsable srsDimension leaves 0, which the next line maps to
                    // 2.
                    int.TryParse(featureCollectionFeatureMember.PathLink.centrelineGeometry.LineString.posList[0].srsDimension, out int posListSrsDimension);

                    link.Vertices = Privora.IO.Contract.OSHighways.OSHighwaysHelper.ExtractLineStringXy(featureCollectionFeatureMember.PathLink.centrelineGeometry.LineString.posList[0].Value, posListSrsDimension == 0 ? 2 : posListSrsDimension);

                    // Removes every "#" from the node hrefs, so "#n1" becomes "n1"; the
                    // connecting-node reader removes only the first character.
                    link.ReferenceToITNFirstEnd = featureCollectionFeatureMember.PathLink.startNode.href.Replace("#", "");
                    link.ReferenceToITNOtherEnd = featureCollectionFeatureMember.PathLink.endNode.href.Replace("#", "");

                    // Path links are all typed as pedestrianised streets, and Code stores the
                    // enum's integer value.
                    link.Type = Privora.IO.Contract.GMLRoad.RoadTypes.PedestrianisedStreet;
                    link.Code = (int)link.Type;

                    links.Add(link);
                }
            }

            // The whole batch is written even if empty.
            Setting.ExportLink.Write(links);
        }
    }
}
