/*
 * Reads a gzipped urban-paths GML file with PathReader and checks how each path end is tied to a
 * road. A path node reaches a road through a connecting link to a connecting node whose
 * referenceToITN names it; the reader then asks the virtual link provider for a joining PathLink,
 * whose id appends _V1 or _V2 to the path id. A connecting link to an unknown node is recorded as
 * an exception instead of stopping the read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using PointMap.Geometry;
using Privora.IO.Contract.GMLRoad;
using Privora.IO.Contract.ITN;
using Xunit;

namespace Privora.IO.Contract.Tests
{
    public class PathReaderTests : IDisposable
    {
        private const string UrbanPaths = @"<osgb:FeatureCollection xmlns:osgb=""http://www.ordnancesurvey.co.uk/xml/namespaces/osgb"" xmlns:gml=""http://www.opengis.net/gml"" xmlns:xlink=""http://www.w3.org/1999/xlink"">
<osgb:networkMember><osgb:PathLink fid=""osgbP1"">
  <osgb:descriptiveTerm>Footpath</osgb:descriptiveTerm>
  <osgb:polyline><gml:LineString><gml:coordinates>0,10 0,20 10,20</gml:coordinates></gml:LineString></osgb:polyline>
  <osgb:directedNode orientation=""-"" xlink:href=""#osgbN1""/><osgb:directedNode orientation=""+"" xlink:href=""#osgbN2""/>
</osgb:PathLink></osgb:networkMember>
<osgb:networkMember><osgb:PathNode fid=""osgbN1""><gml:Point><gml:coordinates>0,10</gml:coordinates></gml:Point></osgb:PathNode></osgb:networkMember>
<osgb:networkMember><osgb:PathNode fid=""osgbN2""><gml:Point><gml:coordinates>10,20</gml:coordinates></gml:Point></osgb:PathNode></osgb:networkMember>
<osgb:networkMember><osgb:ConnectingLink fid=""osgbL1""><osgb:directedNode orientation=""-"" xlink:href=""#osgbN1""/><osgb:directedNode orientation=""+"" xlink:href=""#osgbC1""/></osgb:ConnectingLink></osgb:networkMember>
<osgb:networkMember><osgb:ConnectingLink fid=""osgbL2""><osgb:directedNode orientation=""-"" xlink:href=""#osgbN2""/><osgb:directedNode orientation=""+"" xlink:href=""#osgbC2""/></osgb:ConnectingLink></osgb:networkMember>
<osgb:networkMember><osgb:ConnectingLink fid=""osgbL3""><osgb:directedNode orientation=""-"" xlink:href=""#osgbN2""/><osgb:directedNode orientation=""+"" xlink:href=""#osgbC9""/></osgb:ConnectingLink></osgb:networkMember>
<osgb:networkMember><osgb:ConnectingNode fid=""osgbC1""><osgb:referenceToITN xlink:href=""#osgbR1""/></osgb:ConnectingNode></osgb:networkMember>
<osgb:networkMember><osgb:ConnectingNode fid=""osgbC2""><osgb:referenceToITN xlink:href=""#osgbR2""/></osgb:ConnectingNode></osgb:networkMember>
</osgb:FeatureCollection>";

        private readonly string _root = Directory.CreateTempSubdirectory("itnpaths").FullName;
        private readonly string _temp = Directory.CreateTempSubdirectory("itnpaths-temp").FullName;

        /// <summary>
        /// Records each request as "road x,y id" and returns a PathLink with a WKT line from the
        /// requested point to the origin.
        /// </summary>
        private class VirtualLinks : IVirtualLinkProvider
        {
            public readonly List<string> Calls = new List<string>();

            public PathLink AddVirtualLinks(RoadLink roadLink, PrivoraPoint point, string id)
            {
                Calls.Add($"{roadLink.RoadLinkId} {point.XCoord},{point.YCoord} {id}");
                return new PathLink { RoadLinkId = id, VirtualLink = $"LINESTRING({point.XCoord} {point.YCoord}, 0 0)" };
            }
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
            Directory.Delete(_temp, true);
        }

        [Fact]
        public void Reads_urban_paths_and_joins_their_ends_to_roads_through_virtual_links()
        {
            using (var gz = new GZipStream(File.Create(Path.Combine(_root, "paths.gz")), CompressionMode.Compress))
            {
                var bytes = Encoding.UTF8.GetBytes(UrbanPaths);
                gz.Write(bytes, 0, bytes.Length);
            }

            var roads = new Dictionary<string, RoadLink>
            {
                { "osgbR1", new RoadLink { RoadLinkId = "osgbR1" } },
                { "osgbR2", new RoadLink { RoadLinkId = "osgbR2" } }
            };
            var provider = new VirtualLinks();
            var progress = new List<int>();

            // The progress callback receives percentages; with 50 and 40 passed to Process they
            // start at 50 and stay within 50 to 90.
            var result = new PathReader(p => progress.Add(p.PercentProgress), _root, roads, _temp, provider).Process("*", 50, 40);

            Assert.Equal(new[] { "osgbP1", "osgbP1_V1", "osgbP1_V2" }, result.Links.Keys.OrderBy(k => k));
            var path = result.Links["osgbP1"];
            Assert.Equal(RoadTypes.Footpath, path.Type);
            Assert.Equal(3010, path.Code);
            Assert.Equal(3, path.Vertices.Count);
            // First end: node N1 (0,10) joins C1 through L1, and C1 refers to osgbR1; other end:
            // N2 (10,20) joins C2 through L2, giving osgbR2.
            Assert.Equal("osgbR1", path.ReferenceToITNFirstEnd);
            Assert.Equal("osgbR2", path.ReferenceToITNOtherEnd);
            // One provider call per resolved end, each with that end's road, the path node's
            // coordinates and the numbered virtual link id.
            Assert.Equal(new[] { "osgbR1 0,10 osgbP1_V1", "osgbR2 10,20 osgbP1_V2" }, provider.Calls);

            // L3 points from N2 to osgbC9, which no ConnectingNode declares, so it yields the
            // single exception.
            var missing = Assert.Single(result.Exceptions);
            Assert.Equal("osgbC9", missing.Id);
            Assert.Equal("Connecting Node not found.", missing.Message);

            Assert.Equal(50, progress.First());
            Assert.All(progress, p => Assert.InRange(p, 50, 90));
            // Nothing may be left in the temp folder after processing.
            Assert.Empty(Directory.GetFiles(_temp));
        }
    }
}
