/*
 * Turns each deserialized road-link feature collection into RoadLink objects and writes them as
 * one batch through Setting.ExportLink. For each link not yet exported it derives the vertices,
 * directed links, name, length, description, road type and the start and end nodes. It then splits
 * the link at the points in ConnectingNodes and applies the restrictions in RoadLinksRestrictions,
 * both looked up by the link id. Both dictionaries come in through the constructor and are only
 * read here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract.GMLRoad;
using Privora.IO.Contract.ITN;
using Privora.IO.Contract.OSHighways;
using Privora.IO.Contract.OSHighways.GML.RoadLink;
using Privora.IO.Contract.OSHighways.GML.TurnRestriction;
using PointMap.Geometry;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    public class RoadLinkReader : OSHighwayFileReader<FeatureCollection>
    {
        public Dictionary<string, List<TurnRestriction>> RoadLinksRestrictions;
        public Dictionary<string, List<PrivoraPoint>> ConnectingNodes;
        
        public RoadLinkReader(OSHighwayReaderSetting setting
            , Dictionary<string, List<TurnRestriction>> roadLinksRestrictions
            , Dictionary<string, List<PrivoraPoint>> connectingNodes) : base(setting)
        {
            RoadLinksRestrictions = roadLinksRestrictions;
            ConnectingNodes = connectingNodes;
        }

        public override void PostProcessing(FeatureCollection featureCollection)
        {
            var links = new List<Link>(featureCollection.featureMember.Length);
            // The id goes into LinkExported before the link is built, so a link appearing again in
            // this or a later collection of the same run is skipped. An exception on any feature
            // ends the method; the base class records it, and no batch is written for that
            // collection.
            foreach (var roadLinkFm in featureCollection.featureMember.Where(r => r.RoadLink != null))
            {
                if (!LinkExported.Contains(roadLinkFm.RoadLink.id))
                {
                    LinkExported.Add(roadLinkFm.RoadLink.id);
                    var link = new RoadLink
                    {
                        RoadLinkId = roadLinkFm.RoadLink.id,
                        DirectedLinks = new List<DirectedLink>(),
                        USRN = ExtractUsrn(roadLinkFm.RoadLink.formsPartOf)
                    };

                    var dim = 0;
                    // srsDimension is passed as the stride to ExtractLineStringXy; a missing or
                    // unparseable value leaves dim at 0, which becomes 2, so "3" passes 3 and ""
                    // passes 2.
                    int.TryParse(roadLinkFm.RoadLink.centrelineGeometry.LineString.posList[0].srsDimension, out dim);
                    link.Vertices = OSHighwaysHelper.ExtractLineStringXy(roadLinkFm.RoadLink.centrelineGeometry.LineString.posList[0].Value, (dim == 0) ? 2 : dim);

                    var dl = new DirectedLink
                    {
                        LinkId = link.RoadLinkId
                    };

                    // Only the first directionality entry counts. "in direction" yields one
                    // directed link with orientation B, "in opposite direction" one with A, and
                    // any other Direction adds none. A title that names no Direction throws from
                    // Enum.Parse.
                    if (roadLinkFm.RoadLink.directionality != null && roadLinkFm.RoadLink.directionality.Any())
                    {
                        var infoDirection = (Direction)Enum.Parse(typeof(Direction), roadLinkFm.RoadLink.directionality[0].title.RemoveSpaceAndExtraCharacters());
                        switch (infoDirection)
                        {
                            case Direction.indirection:
                                dl.Orientation = Orientation.B;
                                link.DirectedLinks.Add(dl);
                                break;
                            case Direction.inoppositedirection:
                                dl.Orientation = Orientation.A;
                                link.DirectedLinks.Add(dl);
                                break;
                            default:
                                break;
                        }
                    }

                    link.Name = roadLinkFm.RoadLink.roadName;
                    link.Length = Convert.ToDecimal(roadLinkFm.RoadLink.length.First().Value);

                    // formOfWay values that do not name a RoadNature (once spaces are removed) leave
                    // LinkDescription unset instead of throwing.
                    if (Enum.IsDefined(typeof(RoadNature), roadLinkFm.RoadLink.formOfWay.RemoveSpaceAndExtraCharacters()))
                    {
                        link.LinkDescription = (RoadNature)Enum.Parse(typeof(RoadNature), roadLinkFm.RoadLink.formOfWay.RemoveSpaceAndExtraCharacters());
                    }

                    link.Type = CastRouteHierarchyOrRoadClassification(roadLinkFm.RoadLink.routeHierarchy, roadLinkFm.RoadLink.roadClassification);
                    link.Code = (int)link.Type;

                    // Start grade separation goes on the orientation A node and end grade
                    // separation on the B node.
                    link.DirectedNodes = new List<DirectedNode>
                    {
                        new DirectedNode
                        {
                            GradeSeparation = Convert.ToByte(roadLinkFm.RoadLink.startGradeSeparation),
                            Orientation = Orientation.A,
                            LinkId = link.RoadLinkId
                        },
                        new DirectedNode
                        {
                            GradeSeparation = Convert.ToByte(roadLinkFm.RoadLink.endGradeSeparation),
                            Orientation = Orientation.B,
                            LinkId = link.RoadLinkId
                        }
                    };

                    // Each connecting point for this id splits the link once, in the list's order,
                    // and SortSubLinks runs afterwards whether or not any split happened.
                    if (ConnectingNodes.ContainsKey(roadLinkFm.RoadLink.id))
                        foreach (var node in ConnectingNodes[roadLinkFm.RoadLink.id])
                        {
                            link.SplitIntoSubLinks(node);
                        }
                    link.SortSubLinks();
                    
                    // Restrictions are applied after splitting, in list order.
                    if (RoadLinksRestrictions.ContainsKey(roadLinkFm.RoadLink.id))
                        foreach (var tr in RoadLinksRestrictions[roadLinkFm.RoadLink.id])
                        {
                            link.ApplyRestriction(tr);
                        }

                    links.Add(link);
                }
            }
            
            // One Write per feature collection, even when every link was skipped and the list is
            // empty.
            Setting.ExportLink.Write(links);
        }

        /// <summary>
        /// Lookup order: a route hierarchy that names a RoadTypes member wins; otherwise a
        /// hierarchy of local road, in any case, gives LocalStreet; otherwise a road classification
        /// that names a member; otherwise MinorRoad. Enum.IsDefined is case-sensitive, so "Local
        /// Road" normalised to "LocalRoad" reaches the second test unless RoadTypes has that exact
        /// member.
        /// </summary>
        private static RoadTypes CastRouteHierarchyOrRoadClassification(IList<RoadLinkRouteHierarchy> routeHierarchy
            , IList<RoadLinkRoadClassification> roadClassification)
        {
            var roadTypes = RoadTypes.MinorRoad;

            if (routeHierarchy != null && routeHierarchy.Any() && 
                Enum.IsDefined(typeof(RoadTypes), routeHierarchy[0].Value.RemoveSpaceAndExtraCharacters()))
            {
                return (RoadTypes)Enum.Parse(typeof(RoadTypes), routeHierarchy[0].Value.RemoveSpaceAndExtraCharacters());
            }

            if (routeHierarchy != null && routeHierarchy.Any() && routeHierarchy[0].Value.RemoveSpaceAndExtraCharacters().ToLower() == "localroad")
            {
                return RoadTypes.LocalStreet;
            }

            if (roadClassification != null && roadClassification.Any() && Enum.IsDefined(typeof(RoadTypes), roadClassification[0].Value.RemoveSpaceAndExtraCharacters()))
            {
                return (RoadTypes)Enum.Parse(typeof(RoadTypes), roadClassification[0].Value.RemoveSpaceAndExtraCharacters());
            }

            return roadTypes;
        }

        private static string ExtractUsrn(RoadLinkFormsPartOf[] formsPartOf)
        {
            // Returns the first href containing "usrn" in any case, with the exact text "#usrn"
            // removed, e.g. "#usrn123" gives "123"; with no array or no such href it returns an
            // empty string.
            if(formsPartOf == null || !formsPartOf.Select(f => f.href.ToLower()).Any(x => x.Contains("usrn")))
                return string.Empty;

            return formsPartOf.First(f => f.href.ToLower().Contains("usrn")).href.Replace("#usrn", string.Empty);
        }
    }
}
