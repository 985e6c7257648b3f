/*
 * Maps TransXChange accessibility and facility elements for XmlSerializer: vehicle boarding
 * equipment, assistance services and service facility sets, with DayType giving when equipment or
 * a service is available. Every value is kept as the document's text, so nothing is parsed or
 * checked here; flags, measures and times reach callers as strings.
 */
using System;
using System.Xml.Serialization;

namespace Privora.IO.Contract
{
    /// <summary>
    /// When equipment or a service is available: a time band on its operating days.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class DayType
    {
        /// <summary>
        /// Only one time band is held per DayType.
        /// </summary>
        public DayTypeTimeband Timeband { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class DayTypeTimeband
    {
        /// <summary>
        /// Times and the day offset stay strings as written; comparing or ordering them needs
        /// parsing first.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string DayOffset { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class ContactTelephoneNumber
    {
        /// <summary>
        /// Only the national number is mapped.
        /// </summary>
        public string TelNationalNumber { get; set; }
    }

    /// <summary>
    /// How passengers board a vehicle: floor, hoist, ramp, steps and doors.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class AccessVehicleEquipment
    {
        /// <summary>
        /// The id is an XML attribute; each other property is a child element named after it.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }
        /// <summary>
        /// Yes/no and numeric fields such as LowFloor, NumberOfSteps or BoardingHeight are strings,
        /// so a missing element reads as null and no value is checked for form.
        /// </summary>
        public string LowFloor { get; set; }
        public string Hoist { get; set; }
        public string HoistOperatingRadius { get; set; }
        public string Ramp { get; set; }
        public string RampBearingCapacity { get; set; }
        public string NumberOfSteps { get; set; }
        public string BoardingHeight { get; set; }
        public string GapToPlatform { get; set; }
        public string WidthOfAccessArea { get; set; }
        public string HeightOfAccessArea { get; set; }
        public string AutomaticDoors { get; set; }
        public string SuitableFor { get; set; }
        public string AssistanceNeeded { get; set; }
        public string AssistedBoardingLocation { get; set; }
        public string GuideDogsAllowed { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The same DayType form as AssistanceService.Availability.
        /// </summary>
        public DayType Availability { get; set; }
    }

    /// <summary>
    /// Assistance offered to passengers, its staffing and when it is available.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class AssistanceService
    {
        /// <summary>
        /// The id is an XML attribute; the staffing, tools, languages and other details are child
        /// elements kept as text.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }
        public string AssistanceServiceType { get; set; }
        public string AssistanceAvailability { get; set; }
        public string AccessibilityTrainedStaff { get; set; }
        public string Name { get; set; }
        public string Staffing { get; set; }
        public string AccessibilityTools { get; set; }
        public string Languages { get; set; }
        public string EmergencyServices { get; set; }
        public DayType Availability { get; set; }
    }

    /// <summary>
    /// Facilities offered on a service, each as the document's list text.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class ServiceFacilitySet
    {
        /// <summary>
        /// The id is an XML attribute; each facility list is a child element.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }
        /// <summary>
        /// Each facility list is held as one string, not split into items.
        /// </summary>
        public string AccommodationFacilityList { get; set; }
        public string CateringFacilityList { get; set; }
        public string FareClasses { get; set; }
        public string LuggageCarriageFacilityList { get; set; }
        public string NuisanceFacilityList { get; set; }
        public string PassengerCommsFacilityList { get; set; }
        public string ReservationFacilityList { get; set; }
        public string SanitaryFacilityList { get; set; }
    }
}
