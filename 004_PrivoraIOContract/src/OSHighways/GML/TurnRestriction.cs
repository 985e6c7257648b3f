using System.Xml.Serialization;

namespace Privora.IO.Contract.OSHighways.GML.TurnRestriction
{
    /// <summary>
    /// The collection read by TurnRestrictionReader and RoadLinkReader.
    /// </summary>
    [XmlRoot("FeatureCollection", Namespace = OSHighwaysNamespaces.Os)]
    public class FeatureCollection : OSHighwaysFeatureCollection
    {
    }

    /// <summary>
    /// ram:TurnRestriction: the first networkRef is the link travelled from, the last the link
    /// turned into.
    /// </summary>
    public class TurnRestriction
    {
        [XmlAttribute("id", Namespace = OSHighwaysNamespaces.Gml)]
        public string id { get; set; }

        [XmlElement("networkRef", Namespace = OSHighwaysNamespaces.Net)]
        public TurnRestrictionNetworkRef[] NetworkRefs { get; set; } = new TurnRestrictionNetworkRef[0];

        /// <summary>
        /// The kind of restriction, e.g. "No Turn" or "Mandatory Turn".
        /// </summary>
        [XmlElement("restriction", Namespace = OSHighwaysNamespaces.Ram)]
        public string restriction { get; set; }
    }

    public class TurnRestrictionNetworkRef
    {
        [XmlElement("LinkReference", Namespace = OSHighwaysNamespaces.Net)]
        public TurnRestrictionLinkReference LinkReference { get; set; }
    }

    public class TurnRestrictionLinkReference
    {
        [XmlElement("element", Namespace = OSHighwaysNamespaces.Net)]
        public XLinkReference element { get; set; }

        /// <summary>
        /// Its title is "in direction" or "in opposite direction" of the link's digitising.
        /// </summary>
        [XmlElement("applicableDirection", Namespace = OSHighwaysNamespaces.Net)]
        public XLinkReference applicableDirection { get; set; }
    }
}
