using System.Xml.Serialization;

namespace Privora.IO.Contract.OSHighways.GML.ConnectionLink
{
    [XmlRoot("FeatureCollection", Namespace = OSHighwaysNamespaces.Os)]
    public class FeatureCollection : OSHighwaysFeatureCollection
    {
    }

    /// <summary>
    /// highway:ConnectingLink, which joins a path node to a connecting node on a road link.
    /// </summary>
    public class ConnectingLinkType
    {
        [XmlAttribute("id", Namespace = OSHighwaysNamespaces.Gml)]
        public string id { get; set; }

        [XmlElement("geometry", Namespace = OSHighwaysNamespaces.Highway)]
        public CurveProperty[] geometry { get; set; }
    }
}
