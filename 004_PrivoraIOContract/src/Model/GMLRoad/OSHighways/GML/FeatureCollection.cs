using System.Xml.Serialization;
using Privora.IO.Contract.OSHighways.GML;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways.GML
{
    /// <summary>
    /// The collection read by ConnectingNodeReader.
    /// </summary>
    [XmlRoot("FeatureCollection", Namespace = OSHighwaysNamespaces.Os)]
    public class FeatureCollection : OSHighwaysFeatureCollection
    {
    }

    /// <summary>
    /// highway:ConnectingNode: a point on a road link where a path connects.
    /// </summary>
    public class ConnectingNodeType
    {
        [XmlAttribute("id", Namespace = OSHighwaysNamespaces.Gml)]
        public string id { get; set; }

        [XmlElement("roadLink", Namespace = OSHighwaysNamespaces.Highway)]
        public XLinkReference roadLink { get; set; }

        [XmlElement("geometry", Namespace = OSHighwaysNamespaces.Highway)]
        public PointProperty geometry { get; set; }
    }
}
