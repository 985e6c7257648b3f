/*
 * Imports a folder of OS Highways GML through the five readers into a collecting exporter, then
 * checks the exported links. Turn restrictions and connecting nodes must be read first, as
 * RoadLinkReader takes both lookups, keyed by road link id, in its constructor; the path and
 * connecting link readers need neither. All readers share one setting: the source folder, a temp
 * folder, the exporter and a notifier that counts bytes read. The inputs are a plain .gml, a
 * gzipped .gml.gz that repeats a road link, an unparsable file and a non-GML file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Privora.IO.Contract.GMLRoad;
using Privora.IO.Contract.Model.GMLRoad.OSHighways;
using Xunit;

namespace Privora.IO.Contract.Tests
{
    public class OSHighwaysImportTests : IDisposable
    {
        private const string Header = "<os:FeatureCollection xmlns:os=\"http://namespaces.os.uk/product/1.0\" xmlns:highway=\"http://namespaces.os.uk/mastermap/highwayNetwork/2.0\" xmlns:ram=\"http://namespaces.os.uk/mastermap/routingAndAssetManagement/2.1\" xmlns:net=\"http://inspire.ec.europa.eu/schemas/net/4.0\" xmlns:gml=\"http://www.opengis.net/gml/3.2\" xmlns:xlink=\"http://www.w3.org/1999/xlink\">";

        /// <summary>
        /// One road link with three 3D vertices along the x axis at x = 0, 50 and 100, with heights
        /// 0, 1 and 2, plus its nodes, street name, length, grade separations and a USRN carried in
        /// the formsPartOf href.
        /// </summary>
        private const string RoadLink = @"<os:featureMember><highway:RoadLink gml:id=""R1"">
  <net:centrelineGeometry><gml:LineString><gml:posList srsDimension=""3"">0 0 0 50 0 1 100 0 2</gml:posList></gml:LineString></net:centrelineGeometry>
  <net:startNode xlink:href=""#N1""/><net:endNode xlink:href=""#N2""/>
  <highway:roadClassification>Unclassified</highway:roadClassification>
  <highway:routeHierarchy>Local Road</highway:routeHierarchy>
  <highway:formOfWay>Dual Carriageway</highway:formOfWay>
  <highway:roadName>High Street</highway:roadName>
  <highway:directionality xlink:title=""in direction""/>
  <highway:length uom=""m"">100.5</highway:length>
  <highway:startGradeSeparation>0</highway:startGradeSeparation>
  <highway:endGradeSeparation>1</highway:endGradeSeparation>
  <highway:formsPartOf xlink:href=""#usrn12345678""/>
</highway:RoadLink></os:featureMember>";

        /// <summary>
        /// A turn restriction from R1 to R9, a path link starting at connecting node C2, and a
        /// connecting link from that same point to R1's line.
        /// </summary>
        private const string Others = @"<os:featureMember><ram:TurnRestriction gml:id=""T1"">
  <net:networkRef><net:LinkReference><net:element xlink:href=""#R1""/><net:applicableDirection xlink:title=""in direction""/></net:LinkReference></net:networkRef>
  <net:networkRef><net:LinkReference><net:element xlink:href=""#R9""/><net:applicableDirection xlink:title=""in opposite direction""/></net:LinkReference></net:networkRef>
  <ram:restriction>No Turn</ram:restriction>
</ram:TurnRestriction></os:featureMember>
<os:featureMember><highway:PathLink gml:id=""P1"">
  <net:centrelineGeometry><gml:LineString><gml:posList srsDimension=""3"">20 -2 0 20 -50 0</gml:posList></gml:LineString></net:centrelineGeometry>
  <net:startNode xlink:href=""#C2""/><net:endNode xlink:href=""#PN2""/>
</highway:PathLink></os:featureMember>
<os:featureMember><highway:ConnectingLink gml:id=""L1"">
  <highway:geometry><gml:LineString><gml:posList srsDimension=""3"">20 -2 0 20 0 0</gml:posList></gml:LineString></highway:geometry>
</highway:ConnectingLink></os:featureMember>";

        // Listed far node first, so the sub-links only come out in order once sorted.
        private const string ConnectingNodes = @"<os:featureMember><highway:ConnectingNode gml:id=""C1""><highway:roadLink xlink:href=""#R1""/>
  <highway:geometry><gml:Point><gml:pos srsDimension=""3"">70 3 0</gml:pos></gml:Point></highway:geometry></highway:ConnectingNode></os:featureMember>
<os:featureMember><highway:ConnectingNode gml:id=""C2""><highway:roadLink xlink:href=""#R1""/>
  <highway:geometry><gml:Point><gml:pos srsDimension=""3"">20 -2 0</gml:pos></gml:Point></highway:geometry></highway:ConnectingNode></os:featureMember>";

        private readonly string _root = Directory.CreateTempSubdirectory("oshighways").FullName;
        private readonly string _temp = Directory.CreateTempSubdirectory("oshighways-temp").FullName;

        /// <summary>
        /// Gathers every batch the readers export; Write locks the list so batches arriving from
        /// more than one thread are appended whole.
        /// </summary>
        private class LinkCollector : IExportLink
        {
            public readonly List<Link> Links = new List<Link>();

            public void Write(List<Link> links)
            {
                lock (Links)
                {
                    Links.AddRange(links);
                }
            }
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
            Directory.Delete(_temp, true);
        }

        [Fact]
        public void Imports_a_folder_of_gml_and_gz_files_through_the_five_readers()
        {
            File.WriteAllText(Path.Combine(_root, "roads.gml"), Header + RoadLink + Others + "</os:FeatureCollection>");
            // The compressed file repeats R1, which must still be exported once.
            using (var gz = new GZipStream(File.Create(Path.Combine(_root, "nodes.gml.gz")), CompressionMode.Compress))
            {
                var bytes = Encoding.UTF8.GetBytes(Header + ConnectingNodes + RoadLink + "</os:FeatureCollection>");
                gz.Write(bytes, 0, bytes.Length);
            }
            // A truncated XML file that cannot be deserialized; it must show up among the road
            // reader's exceptions rather than stop the import.
            File.WriteAllText(Path.Combine(_root, "broken.gml"), "<os:FeatureCollection");
            File.WriteAllText(Path.Combine(_root, "notes.txt"), "not read");

            var export = new LinkCollector();
            long notified = 0;
            // Notifier adds each reported byte count, so notified ends above zero once any file
            // has been read.
            var setting = new OSHighwayReaderSetting
            {
                RootAddress = _root,
                TempFolder = _temp,
                ExportLink = export,
                Notifier = (message, bytes) => notified += bytes
            };

            // Restrictions and connecting nodes are read before roads because RoadLinkReader
            // receives their dictionaries when it is built.
            var restrictions = new TurnRestrictionReader(setting);
            restrictions.Process("*");
            var nodes = new ConnectingNodeReader(setting);
            nodes.Process("*");
            var roads = new RoadLinkReader(setting, restrictions.RoadLinksRestrictions, nodes.ConnectingNodes);
            roads.Process("*");
            new PathLinkReader(setting).Process("*");
            new ConnectingLinkReader(setting).Process("*");

            // R1 has one restriction, and its connecting nodes stay in file order (x = 70, then
            // 20) in the lookup handed to the road reader.
            Assert.Single(restrictions.RoadLinksRestrictions["R1"]);
            Assert.Equal(new[] { 70.0, 20.0 }, nodes.ConnectingNodes["R1"].Select(p => p.XCoord));
            Assert.Contains(roads.Exceptions, e => e.Id == "Deserialize failure");
            Assert.True(notified > 0);
            // No file may remain in the temp folder after the readers finish.
            Assert.Empty(Directory.GetFiles(_temp));

            // R1 appears in both files but is exported once, beside the path link P1 and the
            // connecting link L1.
            Assert.Equal(new[] { "L1", "P1", "R1" }, export.Links.Select(l => l.RoadLinkId).OrderBy(id => id));

            var road = export.Links.OfType<RoadLink>().Single();
            // The USRN is the digits after the usrn prefix in the formsPartOf href.
            Assert.Equal("12345678", road.USRN);
            Assert.Equal(RoadTypes.LocalStreet, road.Type);
            Assert.Equal(3007, road.Code);
            Assert.Equal(RoadNature.DualCarriageway, road.LinkDescription);
            Assert.Equal("High Street", road.Name);
            Assert.Equal(100.5m, road.Length);
            // Directionality "in direction" yields one directed link with Orientation.B; start and
            // end grade separations 0 and 1 become the two directed nodes.
            Assert.Equal(Orientation.B, road.DirectedLinks.Single().Orientation);
            Assert.Equal(new[] { 0, 1 }, road.DirectedNodes.Select(n => n.GradeSeparation));
            // The connecting nodes at x = 20 and 70 split R1 into three sub-links: 0 to 20, 20 to
            // 70 and 70 to 100. The third starts at an inserted vertex whose Z is interpolated
            // between (50, 1) and (100, 2): 1 + (70 - 50) / 50 = 1.4.
            Assert.Equal(new[] { 0.0, 20.0, 70.0 }, road.SubLinks.Select(s => s.First().XCoord));
            Assert.Equal(new[] { 20.0, 70.0, 100.0 }, road.SubLinks.Select(s => s.Last().XCoord));
            Assert.Equal(1.4, road.SubLinks[2][0].Z, 9);

            // The restriction keeps R9 as its second link; both the effected head on R1 and the
            // head on R9 come out as Orientation.B for these two directions.
            var restriction = road.Restrictions.Single();
            Assert.Equal(Instruction.NO_TURN, restriction.Instruction);
            Assert.Equal(Orientation.B, restriction.EffectedHead);
            Assert.Equal("R9", restriction.SecondLinkId);
            Assert.Equal(Orientation.B, restriction.SecondLinkEffectedHead);

            var path = export.Links.OfType<PathLink>().Single(l => l.RoadLinkId == "P1");
            // Node references are the hrefs without their leading #.
            Assert.Equal("C2", path.ReferenceToITNFirstEnd);
            Assert.Equal("PN2", path.ReferenceToITNOtherEnd);
            Assert.Equal((int)RoadTypes.PedestrianisedStreet, path.Code);
            // Six numbers with srsDimension 3 give the connecting link two vertices.
            Assert.Equal(2, export.Links.Single(l => l.RoadLinkId == "L1").Vertices.Count);
        }
    }
}
