/*
 * Extends ServiceBase with vehicle display text, route, equipment and facility ids, and
 * accessibility bookings.
 */
using System;
using System.Collections.Generic;

namespace Core.Data.Contract.Entities
{
    public class Service : ServiceBase
    {
        public Service()
        {
            // Both dates take the local clock time at construction; when Entity Framework loads a
            // row it replaces them with the stored values, so only new services keep these
            // defaults.
            ImportedDate = DateTime.Now;
            LastUpdatedDate = DateTime.Now;
            // Starts empty, so bookings can be added to a new service without a null check.
            OperatorAccessibilityBookings = new List<AccessibilityBooking>();
        } 
        public string HeadSign { get; set; }
        public string NameOnVehicle { get; set; }
        public string NumberOnVehicle { get; set; }
        public string Route { get; set; }
        public DateTime ImportedDate { get; set; }
        public DateTime? LastUpdatedDate { get; set; }
        public int? ServiceAssistanceServiceId { get; set; }
        public int? ServiceServiceFacilitySetId { get; set; }
        public virtual ICollection<AccessibilityBooking> OperatorAccessibilityBookings { get; set; }
        public string Description { get; set; }
        public string VehicleTypeCode { get; set; }
        public string WheelchairAccessible { get; set; }
        public int? AccessVehicleEquipmentId { get; set; }
        public int? VehiclePassengerInfoEquipmentId { get; set; }
        public int? WheelchairVehicleEquipmentId { get; set; }
    }
}
