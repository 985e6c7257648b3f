/*
 * Holds one bus service as a serializable data row: BaseService carries the fields shared by every
 * service row, and Service adds display text, dates, vehicle and accessibility details. Service's
 * constructor starts the bookings list empty, so bookings can be added straight away.
 */
using System;
using System.Collections.Generic;

namespace Privora.IO.Contract.CIF.Lite
{
    /// <summary>
    /// Fields shared by every service row.
    /// </summary>
    [Serializable]
    public class BaseService
    {
        public int PTNetworkId { get; set; }
        public int ServiceId { get; set; }
        public string Number { get; set; }
        public string OperatorId { get; set; }
        public string OperatorLegalName { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// The same VehicleType type is used by TripHeader and TripTime.
        /// </summary>
        public VehicleType VehicleType { get; set; }
        public bool Suspend { get; set; }
    }

    /// <summary>
    /// A timetabled service with its vehicle and accessibility details.
    /// </summary>
    [Serializable]
    public class Service : BaseService
    {
        public Service()
        {
            // Without this the list would be null until set, and the first Add would throw.
            OperatorAccessibilityBookings = new List<OperatorAccessibilityBooking>();
        }

        public string HeadSign { get; set; }
        public string NameOnVehicle { get; set; }
        public string NumberOnVehicle { get; set; }
        public string Route { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset one reads as DateTime.MinValue.
        /// </summary>
        public DateTime ImportedDate { get; set; }
        public DateTime LastUpdatedDate { get; set; }
        public string VehicleTypeCode { get; set; }
        public string WheelchairAccessible { get; set; }
        /// <summary>
        /// These ids are nullable; null means no value was set.
        /// </summary>
        public int? ServiceAssistanceServiceId { get; set; }
        public int? ServiceServiceFacilitySetId { get; set; }
        public int? AccessVehicleEquipmentId { get; set; }
        public int? VehiclePassengerInfoEquipmentId { get; set; }
        public int? WheelchairVehicleEquipmentId { get; set; }
        public List<OperatorAccessibilityBooking> OperatorAccessibilityBookings { get; set; }
    }
}
