/*
 * Maps highway:RoadLink for XmlSerializer: its centreline, the descriptive road properties, the
 * start and end nodes with their grade separation, and the streets it forms part of.
 */
using System.Xml.Serialization;

namespace Privora.IO.Contract.OSHighways.GML.RoadLink
{
    /// <summary>
    /// highway:RoadLink, with the properties the road link reader uses.
    /// </summary>
    public class RoadLinkType
    {
        [XmlAttribute("id", Namespace = OSHighwaysNamespaces.Gml)]
        public string id { get; set; }

        [XmlElement("centrelineGeometry", Namespace = OSHighwaysNamespaces.Net)]
        public CurveProperty centrelineGeometry { get; set; }

        /// <summary>
        /// Arrays because the element may repeat; each item keeps that element's text.
        /// </summary>
        [XmlElement("roadClassification", Namespace = OSHighwaysNamespaces.Highway)]
        public RoadLinkRoadClassification[] roadClassification { get; set; }

        [XmlElement("routeHierarchy", Namespace = OSHighwaysNamespaces.Highway)]
        public RoadLinkRouteHierarchy[] routeHierarchy { get; set; }

        [XmlElement("formOfWay", Namespace = OSHighwaysNamespaces.Highway)]
        public string formOfWay { get; set; }

        [XmlElement("roadName", Namespace = OSHighwaysNamespaces.Highway)]
        public string roadName { get; set; }

        /// <summary>
        /// Read as an xlink reference, so the direction is carried in href or title, not in element
        /// text.
        /// </summary>
        [XmlElement("directionality", Namespace = OSHighwaysNamespaces.Highway)]
        public XLinkReference[] directionality { get; set; }

        [XmlElement("length", Namespace = OSHighwaysNamespaces.Highway)]
        public RoadLinkLength[] length { get; set; }

        [XmlElement("startNode", Namespace = OSHighwaysNamespaces.Net)]
        public XLinkReference startNode { get; set; }

        /// <summary>
        /// Plain int: a missing element leaves 0, and text that is not an integer makes
        /// deserialization fail.
        /// </summary>
        [XmlElement("startGradeSeparation", Namespace = OSHighwaysNamespaces.Highway)]
        public int startGradeSeparation { get; set; }

        [XmlElement("endNode", Namespace = OSHighwaysNamespaces.Net)]
        public XLinkReference endNode { get; set; }

        [XmlElement("endGradeSeparation", Namespace = OSHighwaysNamespaces.Highway)]
        public int endGradeSeparation { get; set; }

        [XmlElement("formsPartOf", Namespace = OSHighwaysNamespaces.Highway)]
        public RoadLinkFormsPartOf[] formsPartOf { get; set; }
    }

    public class RoadLinkRoadClassification
    {
        [XmlText]
        public string Value { get; set; }
    }

    public class RoadLinkRouteHierarchy
    {
        [XmlText]
        public string Value { get; set; }
    }

    public class RoadLinkLength
    {
        [XmlAttribute]
        public string uom { get; set; }

        /// <summary>
        /// Parsed as decimal; uom names the unit, which is not converted here.
        /// </summary>
        [XmlText]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// A reference to the Street or Road the link belongs to, e.g. "#usrn12345678".
    /// </summary>
    public class RoadLinkFormsPartOf
    {
        /// <summary>
        /// Bound in the xlink namespace, like XLinkReference.href.
        /// </summary>
        [XmlAttribute("href", Namespace = OSHighwaysNamespaces.XLink)]
        public string href { get; set; }
    }
}
