using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Privora.IO.Contract.Model.TXC_PTI
{
    /// <summary>
    /// A RouteSection as the PTI checks read it: its route links.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class RouteSectionPTI
    {
        public RouteSectionPTI()
        {
            RouteLinks = new List<RouteLinkPTI>();
        }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlElement("RouteLink")]
        public List<RouteLinkPTI> RouteLinks { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class RouteLinkPTI
    {
        public RouteLinkPTI()
        {
            Froms = new List<RouteLinkStopPTI>();
            Tos = new List<RouteLinkStopPTI>();
        }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlElement("From")]
        public List<RouteLinkStopPTI> Froms { get; set; }

        [XmlElement("To")]
        public List<RouteLinkStopPTI> Tos { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class RouteLinkStopPTI
    {
        public string StopPointRef { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class RoutePTI
    {
        public RoutePTI()
        {
            RouteSectionRefs = new List<string>();
        }

        [XmlAttribute("id")]
        public string Id { get; set; }

        public string Description { get; set; }

        [XmlElement("RouteSectionRef")]
        public List<string> RouteSectionRefs { get; set; }
    }

    /// <summary>
    /// The Operators element of a document read for the PTI checks.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class OperatorPTI : TransXChangeOperators
    {
    }

    /// <summary>
    /// A Service of a document read for the PTI checks.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class ServicePTI : Service
    {
    }

    /// <summary>
    /// A journey whose weekdays differ from the days in its service's operating period.
    /// </summary>
    public class InconsistencyBetweenWeekdaysAndDaysofWorking
    {
        public string Operator { get; set; }
        public string Id { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}
