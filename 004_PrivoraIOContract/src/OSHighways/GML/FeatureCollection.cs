/*
 * Maps the shared parts of OS Highways GML for XmlSerializer: the namespace URIs, the
 * featureMember wrapper that can hold each feature kind, and the geometry and xlink pieces the
 * feature types reuse. Each reader's FeatureCollection subclass binds the os:FeatureCollection
 * root, and within a member the properties for kinds absent from it stay null.
 */
using System.Xml.Serialization;

namespace Privora.IO.Contract.OSHighways.GML
{
    /// <summary>
    /// XML namespaces of OS MasterMap Highways Network GML (Roads 2.0, RAMI 2.1).
    /// </summary>
    public static class OSHighwaysNamespaces
    {
        /// <summary>
        /// These URIs must match the document exactly; otherwise XmlSerializer binds none of the
        /// elements and they are ignored.
        /// </summary>
        public const string Os = "http://namespaces.os.uk/product/1.0";
        public const string Highway = "http://namespaces.os.uk/mastermap/highwayNetwork/2.0";
        public const string Ram = "http://namespaces.os.uk/mastermap/routingAndAssetManagement/2.1";
        public const string Net = "http://inspire.ec.europa.eu/schemas/net/4.0";
        public const string Gml = "http://www.opengis.net/gml/3.2";
        public const string XLink = "http://www.w3.org/1999/xlink";
    }

    /// <summary>
    /// An os:FeatureCollection; each reader deserializes its own subclass and looks only at the
    /// members it handles. Members of other kinds are skipped by the serializer.
    /// </summary>
    public class OSHighwaysFeatureCollection
    {
        /// <summary>
        /// A new collection starts with an empty array rather than null.
        /// </summary>
        [XmlElement("featureMember", Namespace = OSHighwaysNamespaces.Os)]
        public FeatureCollectionFeatureMember[] featureMember { get; set; } = new FeatureCollectionFeatureMember[0];
    }

    /// <summary>
    /// The property whose element name and namespace match the wrapped feature is filled; the
    /// others stay null.
    /// </summary>
    public class FeatureCollectionFeatureMember
    {
        [XmlElement("RoadLink", Namespace = OSHighwaysNamespaces.Highway)]
        public RoadLink.RoadLinkType RoadLink { get; set; }

        [XmlElement("PathLink", Namespace = OSHighwaysNamespaces.Highway)]
        public PathLink.PathLinkType PathLink { get; set; }

        [XmlElement("ConnectingLink", Namespace = OSHighwaysNamespaces.Highway)]
        public ConnectionLink.ConnectingLinkType ConnectingLink { get; set; }

        [XmlElement("ConnectingNode", Namespace = OSHighwaysNamespaces.Highway)]
        public Model.GMLRoad.OSHighways.GML.ConnectingNodeType ConnectingNode { get; set; }

        [XmlElement("TurnRestriction", Namespace = OSHighwaysNamespaces.Ram)]
        public TurnRestriction.TurnRestriction TurnRestriction { get; set; }
    }

    /// <summary>
    /// An xlink reference such as net:startNode; href is "#" followed by the referenced id.
    /// </summary>
    public class XLinkReference
    {
        /// <summary>
        /// Bound in the xlink namespace, so an href attribute without that namespace is not read.
        /// </summary>
        [XmlAttribute("href", Namespace = OSHighwaysNamespaces.XLink)]
        public string href { get; set; }

        [XmlAttribute("title", Namespace = OSHighwaysNamespaces.XLink)]
        public string title { get; set; }
    }

    public class CurveProperty
    {
        [XmlElement("LineString", Namespace = OSHighwaysNamespaces.Gml)]
        public LineString LineString { get; set; }
    }

    public class LineString
    {
        [XmlElement("posList", Namespace = OSHighwaysNamespaces.Gml)]
        public PosList[] posList { get; set; }
    }

    public class PosList
    {
        /// <summary>
        /// The count of coordinate values per point, kept as text.
        /// </summary>
        [XmlAttribute]
        public string srsDimension { get; set; }

        /// <summary>
        /// Whitespace-separated coordinates, the text form that
        /// OSHighwaysHelper.ExtractLineStringXy parses.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }

    public class PointProperty
    {
        [XmlElement("Point", Namespace = OSHighwaysNamespaces.Gml)]
        public Point Point { get; set; }
    }

    /// <summary>
    /// gml:Point reuses PosList for its single gml:pos, so a point has the same text form as a
    /// line.
    /// </summary>
    public class Point
    {
        [XmlElement("pos", Namespace = OSHighwaysNamespaces.Gml)]
        public PosList pos { get; set; }
    }
}
