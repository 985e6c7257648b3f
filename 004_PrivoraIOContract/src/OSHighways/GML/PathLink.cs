/*
 * Maps the highway:PathLink feature for XmlSerializer; its FeatureCollection subclass binds the
 * os:FeatureCollection root so path link documents can be read on their own.
 */
using System.Xml.Serialization;

namespace Privora.IO.Contract.OSHighways.GML.PathLink
{
    [XmlRoot("FeatureCollection", Namespace = OSHighwaysNamespaces.Os)]
    public class FeatureCollection : OSHighwaysFeatureCollection
    {
    }

    /// <summary>
    /// highway:PathLink.
    /// </summary>
    public class PathLinkType
    {
        [XmlAttribute("id", Namespace = OSHighwaysNamespaces.Gml)]
        public string id { get; set; }

        [XmlElement("centrelineGeometry", Namespace = OSHighwaysNamespaces.Net)]
        public CurveProperty centrelineGeometry { get; set; }

        /// <summary>
        /// The href holds '#' followed by the node's gml:id.
        /// </summary>
        [XmlElement("startNode", Namespace = OSHighwaysNamespaces.Net)]
        public XLinkReference startNode { get; set; }

        [XmlElement("endNode", Namespace = OSHighwaysNamespaces.Net)]
        public XLinkReference endNode { get; set; }
    }
}
