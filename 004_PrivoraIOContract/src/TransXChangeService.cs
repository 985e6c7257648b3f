/*
 * Holds the Service side of a TransXChange document for XmlSerializer. A Service carries Line,
 * OperatingPeriod, OperatingProfile and StandardService children, and each StandardService holds
 * JourneyPatterns. Each pattern names its sections by id through JourneyPatternSectionRefs. No
 * Service property holds a JourneyPatternSection; sections keep the timing links, whose From and
 * To stop usages carry Activity and TimingStatus enums written by member name. Patterns, sections
 * and links are tied only by id strings, and nothing here checks that a reference resolves.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Privora.IO.Contract
{
    /// <summary>
    /// A TransXChange Service with its lines, period, operating profile and journey patterns.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class Service
    {
        public Service()
        {
            Lines = new List<Line>();
            OperatingPeriods = new List<OperatingPeriod>();
            OperatingProfiles = new List<OperatingProfile>();
            StandardServices = new List<StandardService>();
        }

        public string ServiceCode { get; set; }

        /// <summary>
        /// With [XmlArrayItem] but no [XmlElement], the list is wrapped: lines are written as
        /// &lt;Lines&gt;&lt;Line id="..."&gt;...&lt;/Line&gt;&lt;/Lines&gt;, unlike the unwrapped
        /// repeated elements of the other lists.
        /// </summary>
        [XmlArrayItem("Line")]
        public List<Line> Lines { get; set; }

        [XmlElement("OperatingPeriod")]
        public List<OperatingPeriod> OperatingPeriods { get; set; }

        [XmlElement("OperatingProfile")]
        public List<OperatingProfile> OperatingProfiles { get; set; }

        public string RegisteredOperatorRef { get; set; }

        public string Mode { get; set; }

        public string Description { get; set; }

        [XmlElement("StandardService")]
        public List<StandardService> StandardServices { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class Line
    {
        [XmlAttribute("id")]
        public string Id { get; set; }
        public string LineName { get; set; }
    }

    /// <summary>
    /// Start and end dates as written in the document (yyyy-MM-dd); EndDate is null for an
    /// open-ended service.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class OperatingPeriod
    {
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class StandardService
    {
        public StandardService()
        {
            JourneyPatterns = new List<JourneyPattern>();
        }

        public string Origin { get; set; }
        public string Destination { get; set; }

        [XmlElement("JourneyPattern")]
        public List<JourneyPattern> JourneyPatterns { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class JourneyPattern
    {
        public JourneyPattern()
        {
            Operationals = new List<Operational>();
            JourneyPatternSectionRefs = new List<JourneyPatternSectionRefs>();
        }

        /// <summary>
        /// Written as the id attribute. ServiceConverter numbers patterns JP-1, JP-2, ... across
        /// the whole document, and VehicleJourney.JourneyPatternRef points back at this id.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// outbound, inbound, clockwise, ...
        /// </summary>
        public string Direction { get; set; }

        [XmlElement("Operational")]
        public List<Operational> Operationals { get; set; }

        public string RouteRef { get; set; }

        [XmlElement("JourneyPatternSectionRefs")]
        public List<JourneyPatternSectionRefs> JourneyPatternSectionRefs { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class JourneyPatternSectionRefs
    {
        /// <summary>
        /// [XmlText] puts the section id in the element's text, e.g.
        /// &lt;JourneyPatternSectionRefs&gt;JPS-1&lt;/JourneyPatternSectionRefs&gt;, one element
        /// per section.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class Operational
    {
        public Operational()
        {
            VehicleTypes = new List<VehicleType>();
        }

        [XmlElement("VehicleType")]
        public List<VehicleType> VehicleTypes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class JourneyPatternSection
    {
        public JourneyPatternSection()
        {
            JourneyPatternTimingLinks = new List<JourneyPatternTimingLink>();
        }

        /// <summary>
        /// This is the id that JourneyPatternSectionRefs.Value names. JourneyPatternConverter gives
        /// JPS-1, JPS-2, ... and reuses one section for trips with identical links, run times and
        /// waits.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlElement("JourneyPatternTimingLink")]
        public List<JourneyPatternTimingLink> JourneyPatternTimingLinks { get; set; }
    }

    /// <summary>
    /// A timed link between two stop usages; RunTime is an ISO 8601 duration (PT5M).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class JourneyPatternTimingLink
    {
        public JourneyPatternTimingLink()
        {
            // These are lists although JourneyPatternConverter adds one From and one To per link.
            // When reading, a missing end leaves its list empty.
            Froms = new List<JourneyPatternStopUsage>();
            Tos = new List<JourneyPatternStopUsage>();
        }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlElement("From")]
        public List<JourneyPatternStopUsage> Froms { get; set; }

        [XmlElement("To")]
        public List<JourneyPatternStopUsage> Tos { get; set; }

        public string RouteLinkRef { get; set; }

        /// <summary>
        /// JourneyPatternConverter writes this with XmlConvert.ToString, so 300 seconds becomes
        /// PT5M and 0 seconds becomes PT0S.
        /// </summary>
        public string RunTime { get; set; }
    }

    /// <summary>
    /// The From or To end of a timing link; WaitTime is an ISO 8601 duration.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class JourneyPatternStopUsage
    {
        /// <summary>
        /// [XmlAttribute] with no name writes a SequenceNumber attribute on the From or To element.
        /// Because it is a string, no numeric order is checked.
        /// </summary>
        [XmlAttribute]
        public string SequenceNumber { get; set; }
        public string WaitTime { get; set; }
        /// <summary>
        /// Activity and TimingStatus are non-nullable enums, so they are always written. A stop
        /// usage read without them gets each enum's first member: pickUpAndSetDown and PTP.
        /// </summary>
        public Activity Activity { get; set; }
        public string StopPointRef { get; set; }
        public TimingStatus TimingStatus { get; set; }
    }

    /// <summary>
    /// What passengers may do at a stop; pickUpAndSetDown, the schema default, comes first.
    /// </summary>
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public enum Activity
    {
        pickUpAndSetDown,
        pickUp,
        setDown,
        pass
    }

    /// <summary>
    /// Timing status codes of TransXChange 2.5, short and long forms.
    /// </summary>
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public enum TimingStatus
    {
        /// <summary>
        /// XmlSerializer matches member names exactly, so the short and long forms both read in but
        /// as different values: PTP is not merged with principalTimingPoint. Any other text makes
        /// reading fail.
        /// </summary>
        PTP,
        TIP,
        PPT,
        OTH,
        principalTimingPoint,
        timeInfoPoint,
        principalPoint,
        otherPoint
    }
}
