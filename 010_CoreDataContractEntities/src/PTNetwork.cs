/*
 * Represents one public transport network and everything it contains: stops, routes, services,
 * trips and their times, demand-responsive services and routes, and assistance, facility,
 * equipment and accessibility records. CreatedOn comes from BaseEntity. The network also stores
 * summary counts for stops, route directions, route headers, services, trip headers and trip
 * times. These counts are plain properties, so nothing here keeps them in step with the
 * collections.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public class PTNetwork : BaseEntity
    {
        /// <summary>
        /// Sixteen of the seventeen collections start as empty lists, so callers can add to them at
        /// once. DRTRoutes is the one left unset, so it is null on a new instance until it is
        /// assigned or loaded.
        /// </summary>
        public PTNetwork()
        {
            RouteDirections = new List<RouteDirection>();
            RouteHeaders = new List<RouteHeader>();
            RouteStops = new List<RouteStop>();
            Services = new List<Service>();
            DRTServices = new List<DRTService>();
            Stops = new List<Stop>();
            TripHeaders = new List<TripHeader>();
            TripTimes = new List<TripTime>();
            ServiceAssistanceServices = new List<ServiceAssistanceService>();
            TripHeaderAssistanceServices = new List<TripHeaderAssistanceService>();
            ServiceServiceFacilitySets = new List<ServiceServiceFacilitySet>();
            TripHeaderServiceFacilitySets = new List<TripHeaderServiceFacilitySet>();
            AccessVehicleEquipments = new List<AccessVehicleEquipment>();
            VehiclePassengerInfoEquipments = new List<VehiclePassengerInfoEquipment>();
            WheelchairVehicleEquipments = new List<WheelchairVehicleEquipment>();
            StopAccessibilities = new List<StopAccessibility>();
        }

        public int PTNetworkId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Extent { get; set; }

        /// <summary>
        /// Each Number property is stored on its own. Adding to or removing from a collection does
        /// not change it, so whoever changes the collections must set these counts too.
        /// </summary>
        public int NumberOfStops { get; set; }

        public int NumberOfRouteDirections { get; set; }

        public int NumberOfRouteHeaders { get; set; }

        public int NumberOfServices { get; set; }

        public int NumberOfTripHeaders { get; set; }

        public int NumberOfTripTimes { get; set; }

        public virtual ICollection<RouteDirection> RouteDirections { get; set; }
        public virtual ICollection<RouteHeader> RouteHeaders { get; set; }
        public virtual ICollection<RouteStop> RouteStops { get; set; }
        public virtual ICollection<Service> Services { get; set; }
        public virtual ICollection<DRTService> DRTServices { get; set; }
        public virtual ICollection<Stop> Stops { get; set; }
        public virtual ICollection<TripHeader> TripHeaders { get; set; }
        public virtual ICollection<TripTime> TripTimes { get; set; }
        /// <summary>
        /// Unlike its siblings, DRTRoutes is not created in the constructor, so check for null or
        /// assign a collection before adding to it on a new network.
        /// </summary>
        public virtual ICollection<DRTRoute> DRTRoutes { get; set; }
        public virtual ICollection<ServiceAssistanceService> ServiceAssistanceServices { get; set; }
        public virtual ICollection<TripHeaderAssistanceService> TripHeaderAssistanceServices { get; set; }
        public virtual ICollection<ServiceServiceFacilitySet> ServiceServiceFacilitySets { get; set; }
        public virtual ICollection<TripHeaderServiceFacilitySet> TripHeaderServiceFacilitySets { get; set; }
        public virtual ICollection<AccessVehicleEquipment> AccessVehicleEquipments { get; set; }
        public virtual ICollection<VehiclePassengerInfoEquipment> VehiclePassengerInfoEquipments { get; set; }
        public virtual ICollection<WheelchairVehicleEquipment> WheelchairVehicleEquipments { get; set; }
        public virtual ICollection<StopAccessibility> StopAccessibilities { get; set; }
    }
}
