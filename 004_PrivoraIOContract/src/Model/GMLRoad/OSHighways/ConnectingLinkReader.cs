/*
 * Converts a deserialized OS Highways connecting-link feature collection into link records and
 * writes them to the export sink in one batch. PostProcessing takes each feature member that
 * carries a connecting link and skips ids already in the inherited LinkExported set. It builds a
 * PathLink from the first geometry's first position list and collects the results. All built links
 * go out together through the ExportLink in the reader's settings.
 */
using Privora.IO.Contract.OSHighways.GML.ConnectionLink;
using System.Collections.Generic;
using System.Linq;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    public class ConnectingLinkReader : OSHighwayFileReader<Privora.IO.Contract.OSHighways.GML.ConnectionLink.FeatureCollection>
    {
        public ConnectingLinkReader(OSHighwayReaderSetting setting) : base(setting)
        {
        }

        public override void PostProcessing(Privora.IO.Contract.OSHighways.GML.ConnectionLink.FeatureCollection featureCollection)
        {
            List<Privora.IO.Contract.GMLRoad.Link> links = new List<Privora.IO.Contract.GMLRoad.Link>(featureCollection.featureMember.Length);

            foreach (var featureCollectionFeatureMember in featureCollection.featureMember.Where(r => r.ConnectingLink != null))
            {
                // Ids are recorded before the link is built, so a repeat of the same id is skipped
                // whenever this set is consulted again.
                if (!LinkExported.Contains(featureCollectionFeatureMember.ConnectingLink.id))
                {
                    LinkExported.Add(featureCollectionFeatureMember.ConnectingLink.id);
                    Privora.IO.Contract.GMLRoad.PathLink link = new Privora.IO.Contract.GMLRoad.PathLink()
                    {
                        RoadLinkId = featureCollectionFeatureMember.ConnectingLink.id,
                        DirectedLinks = new List<Privora.IO.Contract.GMLRoad.DirectedLink>()
                    };

                    // A missing or unparsable srsDimension leaves 0, which the next line maps to
                    // 2; for example, "3" is passed on as 3.
                    int.TryParse(featureCollectionFeatureMember.ConnectingLink.geometry.First().LineString.posList[0].srsDimension, out int posListSrsDimension);

                    link.Vertices = Privora.IO.Contract.OSHighways.OSHighwaysHelper.ExtractLineStringXy(featureCollectionFeatureMember.ConnectingLink.geometry.First().LineString.posList[0].Value, posListSrsDimension == 0 ? 2 : posListSrsDimension);
                    
                    // Every connecting link gets this type, and Code holds the enum's integer
                    // value.
                    link.Type = Privora.IO.Contract.GMLRoad.RoadTypes.PedestrianisedStreet;
                    link.Code = (int)link.Type;

                    links.Add(link);
                }
            }

            // This runs even when no link was built, so the sink can receive an empty list.
            Setting.ExportLink.Write(links);
        }
    }
}
