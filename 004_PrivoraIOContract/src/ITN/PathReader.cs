/*
 * Reads path features from GML files into PathLink records, then ties each path end to a road link
 * through virtual links. For each file, ReadData builds three lookups: connecting-link fid to its
 * directed nodes, connecting-node fid to its referenceToITN href, and path-node fid to its
 * coordinate. Each PathLink end is then resolved through them. Process runs the base file
 * processing first and LinkRoadPath second. LinkRoadPath reads the ends stored in the shared
 * RoadImportResult.Links, asks the virtual link provider for new links, and adds them to the same
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Privora.IO.Contract.GMLRoad;
using PointMap.Delegates;
using PointMap.Geometry;

namespace Privora.IO.Contract.ITN
{
    public class PathReader : ITNReader<PathLink>
    {
        /// <summary>
        /// Keyed by road link id, which is matched against the ReferenceToITN values stored on each
        /// path end; must be non-null before Process.
        /// </summary>
        protected readonly Dictionary<string, RoadLink> Roads;
        private readonly IVirtualLinkProvider _virtualLinkProvider;

        public PathReader(ProgressNotifier notifier, string path, Dictionary<string, RoadLink> roads, string tempFolder, IVirtualLinkProvider virtualLinkProvider) : base(notifier, path, tempFolder) 
        {
            Roads = roads;
            _virtualLinkProvider = virtualLinkProvider;
        }

        /// <summary>
        /// The last 10 progress points are reserved for linking. Example: baseProgress 50 and slice
        /// 40 give file reading 50 to 80 and linking 80 to 90. Linking must come after all files
        /// are read, because it uses every stored link.
        /// </summary>
        public override RoadImportResult<PathLink> Process(string searchPattern, int baseProgress, int slice)
        {
            base.Process(searchPattern, baseProgress, slice - 10);
            LinkRoadPath(baseProgress + slice - 10, 10);
            return RoadImportResult;
        }
        /// <summary>
        /// The lookups are local to one file, so a path end resolves only against connecting links,
        /// connecting nodes and path nodes in that same file.
        /// </summary>
        protected override void ReadData(string filename)
        {
            var gmlData = XDocument.Load(filename);

            //connecting link
            var connectingLinks = new Dictionary<string, List<DirectedNode>>();

            // Ids have '#' stripped and the first occurrence of an id wins. A connecting link
            // without a fid has its nodes read but is not stored.
            foreach (var connectingLinkElement in gmlData.Descendants().Where(r => r.Name.LocalName == "ConnectingLink"))
            {
                var fidAttribute =
                    connectingLinkElement.Attributes().FirstOrDefault(a => a.Name.LocalName == "fid");

                var directedNodes = new List<DirectedNode>();

                foreach (var directedNodesElement in
                    connectingLinkElement.Descendants().Where(r => r.Name.LocalName == "directedNode"))
                {
                    var attributes =
                        directedNodesElement.DescendantsAndSelf().Attributes().Select(att => att);

                    directedNodes.Add(ReadDirectedNode(attributes));
                }

                if (fidAttribute != null)
                {
                    var linkId = fidAttribute.Value.Replace("#", "");
                    if (!connectingLinks.ContainsKey(linkId))
                        connectingLinks.Add(linkId, directedNodes);
                }
            }

            //connecting node
            var connectingNodes = new Dictionary<string, string>();

            // A node is stored only when it has both a fid and an href, mapping the node id to the
            // referenced road link id.
            foreach (var connectingNode in gmlData.Descendants().Where(r => r.Name.LocalName == "ConnectingNode"))
            {
                var fidAttribute = connectingNode.Attributes().FirstOrDefault(a => a.Name.LocalName == "fid");
                var referenceToITN = connectingNode.Descendants().FirstOrDefault(r => r.Name.LocalName == "referenceToITN");

                if (referenceToITN != null)
                {
                    var hrefAttribute =
                        referenceToITN.Attributes().FirstOrDefault(a => a.Name.LocalName == "href");

                    if (fidAttribute != null && hrefAttribute != null)
                    {
                        var conNodeId = fidAttribute.Value.Replace("#", "");
                        if (!connectingNodes.ContainsKey(conNodeId))
                            connectingNodes.Add(conNodeId, hrefAttribute.Value.Replace("#", ""));
                    }
                }
            }

            //path node
            var pathNodes = new Dictionary<string, PrivoraPoint>();

            // Only the first coordinates element is used, parsed as a single "x,y" pair.
            foreach (var pathNode in gmlData.Descendants().Where(r => r.Name.LocalName == "PathNode"))
            {
                var fidAttribute = pathNode.Attributes().FirstOrDefault(a => a.Name.LocalName == "fid");
                var coordinates = pathNode.Descendants().FirstOrDefault(a => a.Name.LocalName == "coordinates");

                if (coordinates != null && fidAttribute != null)
                {
                    var pathNodeId = fidAttribute.Value.Replace("#", "");
                    if (!pathNodes.ContainsKey(pathNodeId))
                        pathNodes.Add(pathNodeId, ITNHelper.ExtractSingleXY(coordinates.Value));
                }
            }



            //path link
            foreach (var pathLink in gmlData.Descendants().Where(r => r.Name.LocalName == "PathLink"))
            {
                // A link with no fid is still parsed but never stored. With a duplicate fid, the
                // first stored link is kept and this one is filled and then dropped.
                PathLink link = new PathLink();

                var fidAttribute = pathLink.Attributes().FirstOrDefault(a => a.Name.LocalName == "fid");

                if (fidAttribute != null)
                {
                    link.RoadLinkId = fidAttribute.Value.Replace("#", "");
                    PathLink path;
                    if (!RoadImportResult.Links.TryGetValue(link.RoadLinkId, out path))
                    {
                        RoadImportResult.Links.Add(link.RoadLinkId, link);
                    }
                }

                var descriptiveTermElement = pathLink.Descendants().FirstOrDefault(a => a.Name.LocalName == "descriptiveTerm");

                if (descriptiveTermElement != null)
                {
                    var formatedDescriptiveTermElement = ITNHelper.RemoveSpaceAndExtraCharacters(descriptiveTermElement.Value);
                    // The term is stripped of spaces, hyphens and dots to form an enum name.
                    // Enum.Parse throws for a term that does not match a RoadTypes name.
                    var type = (RoadTypes)Enum.Parse(typeof(RoadTypes), formatedDescriptiveTermElement);
                    link.Type = type;
                    link.Code = 3010;
                }

                var coordinates = pathLink.Descendants().FirstOrDefault(a => a.Name.LocalName == "coordinates");
                if (coordinates != null)
                {
                    link.Vertices = ITNHelper.ExtractMultipleXY(coordinates.Value);
                }

                // Only each directed node's href is kept, as the id to match against connecting
                // links and path nodes.
                link.DirectedNodes = new List<DirectedNode>();
                foreach (var directedNodesElement in
                    pathLink.Descendants().Where(r => r.Name.LocalName == "directedNode"))
                {
                    var attributes =
                        directedNodesElement.DescendantsAndSelf().Attributes().Select(att => att);

                    var dn = new DirectedNode();

                    foreach (var att in attributes)
                    {
                        if (att.Name.LocalName.Equals("href"))
                        {
                            dn.LinkId = att.Value.Replace("#", "");
                        }
                    }

                    link.DirectedNodes.Add(dn);
                }

                // Example: directed node N1 appears in connecting link CL with node C7. C7 maps to
                // road link R, and N1 has a path-node coordinate. The first resolved end gets R
                // and that coordinate, and any later match fills the other end, replacing an
                // earlier second end.
                foreach (var dn in link.DirectedNodes)
                {
                    var connectedNode = connectingLinks.Where(c => c.Value.Any(l => l.LinkId == dn.LinkId));

                    foreach (var cn in connectedNode)
                    {
                        // Takes the connecting link's other node. First throws if every node in it
                        // shares this id.
                        var connectedNodeId = cn.Value.First(l => l.LinkId != dn.LinkId).LinkId;

                        if (connectingNodes.ContainsKey(connectedNodeId))
                        {
                            var connectingNode = connectingNodes.First(c => c.Key == connectedNodeId);

                            // A missing connecting node or path node is recorded in Exceptions
                            // rather than thrown, so the rest of the file still imports.
                            if (!pathNodes.ContainsKey(dn.LinkId))
                            {
                                RoadImportResult.Exceptions.Add(
                                    new RoadImporterException(dn.LinkId, filename, "Path Node not found."));
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(link.ReferenceToITNFirstEnd))
                                {
                                    link.ReferenceToITNFirstEnd = connectingNode.Value;
                                    link.LinkCoordinateFirstEnd =
                                        pathNodes.First(p => p.Key == dn.LinkId).Value;
                                }
                                else
                                {
                                    link.ReferenceToITNOtherEnd = connectingNode.Value;
                                    link.LinkCoordinateOtherEnd =
                                          pathNodes.First(p => p.Key == dn.LinkId).Value;
                                }
                            }
                        }
                        else
                        {
                            RoadImportResult.Exceptions.Add(
                                new RoadImporterException(connectedNodeId, filename, "Connecting Node not found."));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only links with a first-end reference and coordinate are linked. The new virtual links
        /// are gathered separately and added to Links after the loop.
        /// </summary>
        private void LinkRoadPath(int baseProgress, int slice)
        {
            var newLinks = new Dictionary<string, PathLink>();

            if (Roads == null)
                throw new NullReferenceException("Road data cannot be null");
            if (RoadImportResult.Links == null)
                throw new NullReferenceException("Path data cannot be null");
            long progress = 0;
            var linkDictionary = RoadImportResult.Links.Where(d => !string.IsNullOrEmpty(d.Value.ReferenceToITNFirstEnd)).ToDictionary(d => d.Key, d => d.Value);

            foreach (var link in linkDictionary.Where(l => l.Value.LinkCoordinateFirstEnd != null))
            {
                // Example: slice 10 over 100 links makes link 50 report baseProgress + 5. Integer
                // division rounds down.
                Notifier(new ProgressNotifierParams { PercentProgress = baseProgress + (int)(progress++ * slice / linkDictionary.Count()) });
                RoadLink roadLink;
                if (Roads.TryGetValue(link.Value.ReferenceToITNFirstEnd, out roadLink))
                {
                    // Suffixes _V1 and _V2 give each path end its own id. No virtual link is added
                    // when the road id is not in Roads or the provider returns null.
                    var newFirstEndLink = _virtualLinkProvider.AddVirtualLinks(roadLink, link.Value.LinkCoordinateFirstEnd,
                        link.Value.RoadLinkId + "_V1");

                    if (newFirstEndLink != null)
                    {
                        newLinks.Add(newFirstEndLink.RoadLinkId, newFirstEndLink);
                    }
                }

                if (!string.IsNullOrEmpty(link.Value.ReferenceToITNOtherEnd) &&
                    Roads.TryGetValue(link.Value.ReferenceToITNOtherEnd, out roadLink))
                {
                    var newOtherEndLink = _virtualLinkProvider.AddVirtualLinks(roadLink, link.Value.LinkCoordinateOtherEnd,
                        link.Value.RoadLinkId + "_V2");

                    if (newOtherEndLink != null)
                    {
                        newLinks.Add(newOtherEndLink.RoadLinkId, newOtherEndLink);
                    }
                }
            }

            // Dictionary.Add throws if a generated id already exists in Links.
            foreach (var nl in newLinks)
            {
                // should not have duplicate keys
                RoadImportResult.Links.Add(nl.Key, nl.Value);
            }
        }


    }
}
