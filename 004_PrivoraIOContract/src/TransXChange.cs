/*
 * Maps the TransXChange root with its stop point, journey pattern, operator, service and vehicle
 * journey elements for XmlSerializer; the base adds root attributes and serviced organisations.
 * List properties marked XmlArrayItem are written as a wrapper element named after the property
 * holding one child per item, while those marked XmlElement are written as repeated children with
 * no wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Privora.IO.Contract.Model.TXC_PTI;

namespace Privora.IO.Contract
{
    /// <summary>
    /// A TransXChange 2.5 document: the subset of elements this library reads and writes, for
    /// XmlSerializer.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.transxchange.org.uk/")]
    [XmlRoot(ElementName = "TransXChange", Namespace = "http://www.transxchange.org.uk/", IsNullable = false)]
    public class TransXChange : TransXChangeBase
    {
        /// <summary>
        /// Serialized as the StopPoints element, so this one object stands for that whole element
        /// and holds both kinds of child.
        /// </summary>
        public StopPoint StopPoints { get; set; }

        /// <summary>
        /// Wrapper JourneyPatternSections with one JourneyPatternSection child per item.
        /// </summary>
        [XmlArrayItem("JourneyPatternSection")]
        public List<JourneyPatternSection> JourneyPatternSections { get; set; }

        public TransXChangeOperators Operators { get; set; }

        /// <summary>
        /// Same wrapper scheme: Services holding Service children.
        /// </summary>
        [XmlArrayItem("Service")]
        public List<Service> Services { get; set; }

        [XmlArrayItem("VehicleJourney")]
        public List<VehicleJourney> VehicleJourneys { get; set; }
    }

    /// <summary>
    /// The StopPoints element: stops referenced by code and stops defined in full.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class StopPoint
    {
        /// <summary>
        /// Both lists start empty, so stops can be added without a null check.
        /// </summary>
        public StopPoint()
        {
            AnnotatedStopPointRef = new List<StopPointsAnnotatedStopPointRef>();
            StopPoints = new List<StopPointsStopPoint>();
        }

        /// <summary>
        /// XmlElement makes each item a direct child of StopPoints, with no further wrapper.
        /// </summary>
        [XmlElement("AnnotatedStopPointRef")]
        public List<StopPointsAnnotatedStopPointRef> AnnotatedStopPointRef { get; set; }

        [XmlElement("StopPoint")]
        public List<StopPointsStopPoint> StopPoints { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class StopPointsAnnotatedStopPointRef
    {
        public string StopPointRef { get; set; }
        public string CommonName { get; set; }
        public string LocalityName { get; set; }
        public string LocalityQualifier { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class StopPointsStopPoint
    {
        public string AtcoCode { get; set; }
        public StopPointDescriptor Descriptor { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class StopPointDescriptor
    {
        public string CommonName { get; set; }
    }

    /// <summary>
    /// The Operators element.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class TransXChangeOperators
    {
        /// <summary>
        /// The list starts empty, so operators can be added without a null check.
        /// </summary>
        public TransXChangeOperators()
        {
            Operators = new List<Operator>();
        }

        /// <summary>
        /// Each operator is a direct Operator child of the Operators element.
        /// </summary>
        [XmlElement("Operator")]
        public List<Operator> Operators { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class Operator
    {
        /// <summary>
        /// The id is an XML attribute; the codes and the short name are child elements.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }
        public string NationalOperatorCode { get; set; }
        public string OperatorCode { get; set; }
        public string OperatorShortName { get; set; }
    }
}
