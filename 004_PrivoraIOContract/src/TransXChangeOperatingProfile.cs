/*
 * Holds the TransXChange operating-profile types as plain classes for XmlSerializer, which maps
 * each public property to a child element in the TransXChange namespace and writes them in
 * declaration order. A profile nests its day sets: RegularDayType and the profile's own DaysOfWeek
 * hold WeekDays. SpecialDaysOperation and BankHolidayOperation each pair an operation list with a
 * non-operation list of OperatingDays. ServicedOrganisationDayType refers through
 * ServicedOrganisationRefs to organisations described by ServicedOrganisation. Every list is
 * created in a constructor, so an absent element reads back as an empty list and callers can add
 * items without a null check.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Privora.IO.Contract
{
    /// <summary>
    /// The days a service or journey runs: regular weekdays, then serviced organisation days,
    /// special days and bank holidays that add to or take from them.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class OperatingProfile
    {
        /// <summary>
        /// XmlSerializer calls this constructor when reading, so the four lists exist even when the
        /// element has none of them. ServicedOrganisationDayType stays null, so an absent element
        /// stays absent when the profile is written back.
        /// </summary>
        public OperatingProfile()
        {
            RegularDayTypes = new List<RegularDayType>();
            DaysOfWeek = new List<WeekDays>();
            SpecialDaysOperations = new List<SpecialDaysOperation>();
            BankHolidayOperations = new List<BankHolidayOperation>();
        }

        /// <summary>
        /// [XmlElement] on a list writes each item as a sibling RegularDayType straight under
        /// OperatingProfile, with no wrapping element. An empty list writes nothing.
        /// </summary>
        [XmlElement("RegularDayType")]
        public List<RegularDayType> RegularDayTypes { get; set; }

        /// <summary>
        /// Weekdays given on the profile itself rather than inside a RegularDayType.
        /// </summary>
        [XmlElement("DaysOfWeek")]
        public List<WeekDays> DaysOfWeek { get; set; }

        public ServicedOrganisationDayType ServicedOrganisationDayType { get; set; }

        [XmlElement("SpecialDaysOperation")]
        public List<SpecialDaysOperation> SpecialDaysOperations { get; set; }

        [XmlElement("BankHolidayOperation")]
        public List<BankHolidayOperation> BankHolidayOperations { get; set; }
    }

    /// <summary>
    /// HolidaysOnly is non-null (empty) when the element is present.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class RegularDayType
    {
        public RegularDayType()
        {
            DaysOfWeek = new List<WeekDays>();
        }

        [XmlElement("DaysOfWeek")]
        public List<WeekDays> DaysOfWeek { get; set; }

        public string HolidaysOnly { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class SpecialDaysOperation
    {
        public SpecialDaysOperation()
        {
            DaysOfOperations = new List<OperatingDays>();
            DaysOfNonOperations = new List<OperatingDays>();
        }

        /// <summary>
        /// Each DaysOfOperation or DaysOfNonOperation element is read into its own OperatingDays,
        /// so one operation can hold several of either.
        /// </summary>
        [XmlElement("DaysOfOperation")]
        public List<OperatingDays> DaysOfOperations { get; set; }

        [XmlElement("DaysOfNonOperation")]
        public List<OperatingDays> DaysOfNonOperations { get; set; }
    }

    /// <summary>
    /// It adds nothing to SpecialDaysOperation and is written with the same DaysOfOperation and
    /// DaysOfNonOperation children. Only the element name given by
    /// OperatingProfile.BankHolidayOperations tells the two apart.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class BankHolidayOperation : SpecialDaysOperation
    {
    }

    /// <summary>
    /// A DaysOfOperation or DaysOfNonOperation element: each holiday is non-null (empty) when its
    /// element is present; DateRanges lists explicit dates.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class OperatingDays
    {
        public OperatingDays()
        {
            DateRanges = new List<DateRange>();
        }

        /// <summary>
        /// Presence, not value, carries the meaning. When writing, null leaves the element out and
        /// an empty string writes an empty element such as &lt;ChristmasDay /&gt;.
        /// </summary>
        public string ChristmasDay { get; set; }
        public string BoxingDay { get; set; }
        public string GoodFriday { get; set; }
        public string NewYearsDay { get; set; }
        public string NewYearsDayHoliday { get; set; }
        public string Jan2ndScotland { get; set; }
        public string StAndrewsDay { get; set; }
        public string LateSummerBankHolidayNotScotland { get; set; }
        public string LateSummerHolidayNotScotland { get; set; }
        public string AugustBankHolidayScotland { get; set; }
        public string MayDay { get; set; }
        public string EasterMonday { get; set; }
        public string SpringBank { get; set; }
        public string ChristmasEve { get; set; }
        public string NewYearsEve { get; set; }
        public string AllBankHolidays { get; set; }
        public string Christmas { get; set; }
        public string HolidayMondays { get; set; }
        public string Holidays { get; set; }
        public string AllHolidaysExceptChristmas { get; set; }

        [XmlElement("DateRange")]
        public List<DateRange> DateRanges { get; set; }
    }

    /// <summary>
    /// Inclusive dates as written in the document (yyyy-MM-dd).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class DateRange
    {
        /// <summary>
        /// Kept as text. Nothing here parses or compares the dates, so any string reads in
        /// unchanged.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class ServicedOrganisationDayType
    {
        public ServicedOrganisationDayType()
        {
            // These use the same element names as SpecialDaysOperation but hold
            // ServicedOrganisationDays, so the parent element decides which type XmlSerializer
            // builds.
            DaysOfOperation = new List<ServicedOrganisationDays>();
            DaysOfNonOperation = new List<ServicedOrganisationDays>();
        }

        [XmlElement("DaysOfOperation")]
        public List<ServicedOrganisationDays> DaysOfOperation { get; set; }

        [XmlElement("DaysOfNonOperation")]
        public List<ServicedOrganisationDays> DaysOfNonOperation { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class ServicedOrganisationDays
    {
        public ServicedOrganisationDays()
        {
            WorkingDays = new List<ServicedOrganisationRefs>();
        }

        /// <summary>
        /// Each WorkingDays element becomes one ServicedOrganisationRefs, so one day set can follow
        /// several organisations.
        /// </summary>
        [XmlElement("WorkingDays")]
        public List<ServicedOrganisationRefs> WorkingDays { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class ServicedOrganisationRefs
    {
        public string ServicedOrganisationRef { get; set; }
    }

    /// <summary>
    /// An organisation (school, college) whose working days and holidays journeys can follow.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class ServicedOrganisation
    {
        public ServicedOrganisation()
        {
            WorkingDays = new List<DateRange>();
            Holidays = new List<DateRange>();
        }

        public string OrganisationCode { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// [XmlArray] with [XmlArrayItem] wraps the ranges, as
        /// &lt;WorkingDays&gt;&lt;DateRange&gt;...&lt;/DateRange&gt;&lt;/WorkingDays&gt;. With no
        /// ShouldSerialize method, an empty list still writes an empty &lt;WorkingDays /&gt;
        /// element.
        /// </summary>
        [XmlArray("WorkingDays")]
        [XmlArrayItem("DateRange")]
        public List<DateRange> WorkingDays { get; set; }

        [XmlArray("Holidays")]
        [XmlArrayItem("DateRange")]
        public List<DateRange> Holidays { get; set; }
    }
}
