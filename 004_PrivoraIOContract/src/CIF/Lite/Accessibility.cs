/*
 * Declares four serializable accessibility records: operator booking details, passenger
 * information equipment, wheelchair equipment and stop access. They hold values only, with no
 * methods or checks, so each field starts as null or 0 and keeps whatever a caller writes. Most
 * values, day columns and sizes included, are stored as text, so nothing here converts them or
 * checks their format.
 */
using System;

namespace Privora.IO.Contract.CIF.Lite
{
    /// <summary>
    /// Booking details a service's operator gives for accessible travel.
    /// </summary>
    [Serializable]
    public class OperatorAccessibilityBooking
    {
        public int Id { get; set; }
        public string WheelchairBookingRequired { get; set; }
        public string BookingMethod { get; set; }
        public string BookingUrl { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// This is the only nested object among these records. It stays null until set, so a
        /// booking read without a phone number has none here.
        /// </summary>
        public Contract.ContactTelephoneNumber ContactTelephoneNumber { get; set; }
    }

    /// <summary>
    /// Flat record of passenger information equipment with "1"/"0" day columns.
    /// </summary>
    [Serializable]
    public class VehiclePassengerInfoEquipment
    {
        public int Id { get; set; }
        public string PassengerInfo { get; set; }
        public string AccessibilityInfo { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The day columns hold text, not bools, so a test for an operating day compares against
        /// "1" rather than reading a flag.
        /// </summary>
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string DayOffset { get; set; }
    }

    /// <summary>
    /// Flat record of wheelchair equipment with "1"/"0" day columns.
    /// </summary>
    [Serializable]
    public class WheelchairVehicleEquipment
    {
        public int Id { get; set; }
        /// <summary>
        /// Counts and access-area sizes are text too, so any arithmetic on them needs a parse that
        /// can fail on empty or non-numeric values.
        /// </summary>
        public string NumberOfWheelChairAreas { get; set; }
        public string SuitableFor { get; set; }
        public string BookingRequired { get; set; }
        public string BookingNumber { get; set; }
        public string Name { get; set; }
        public string WidthOfAccessArea { get; set; }
        public string HeightOfAccessArea { get; set; }
        public string WheelchairTurningCircle { get; set; }
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string DayOffset { get; set; }
    }

    /// <summary>
    /// Accessibility of a stop as given by its stop accessibility element.
    /// </summary>
    [Serializable]
    public class StopAccessibility
    {
        public int Id { get; set; }
        /// <summary>
        /// Each kind of access is a separate text field; no combined value is derived from them
        /// here.
        /// </summary>
        public string MobilityImpairedAccess { get; set; }
        public string WheelchairAccess { get; set; }
        public string StepFreeAccess { get; set; }
        public string EscalatorFreeAccess { get; set; }
        public string LiftFreeAccess { get; set; }
        public string Note { get; set; }
    }
}
