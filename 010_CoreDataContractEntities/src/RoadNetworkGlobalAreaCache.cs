/*
 * Holds forward and reverse speeds for one road type within one road network and vehicle type.
 */
using Spitfire.Contract;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public class RoadNetworkGlobalAreaCache
    {
        public int Id { get; set; }
        public int RoadNetworkId { get; set; }
        public virtual RoadNetwork RoadNetwork { get; set; }
        public int RoadTypeId { get; set; }
        public virtual RoadType RoadType { get; set; }
        public double Speed { get; set; }
        public double ReverseSpeed { get; set; }
        public int RoadNetworkVehicleTypeValue { get; set; }
        /// <summary>
        /// Stored as the int RoadNetworkVehicleTypeValue; this unmapped property casts both ways,
        /// and an int outside SpeedColumn's members still casts without error.
        /// </summary>
        [NotMapped]
        public SpeedColumn RoadNetworkVehicleType
        {
            get => (SpeedColumn)RoadNetworkVehicleTypeValue;
            set => RoadNetworkVehicleTypeValue = (int)value;
        }
    }
}
