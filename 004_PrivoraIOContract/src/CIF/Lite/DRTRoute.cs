using System;
using System.Collections.Generic;

namespace Privora.IO.Contract.CIF.Lite
{
    /// <summary>
    /// A demand-responsive route of a service: pickup area, drop-off point, vehicle, operating
    /// days and the speeds it drives per road type.
    /// </summary>
    [Serializable]
    public class DRTRoute : BaseRoute
    {
        public DRTRoute()
        {
            RoadSpeeds = new List<RoadSpeed>();
        }

        public string PickupAreaLocationString { get; set; }
        public string DropOffPointLocationString { get; set; }
        public int? StopId { get; set; }
        public VehicleType VehicleType { get; set; }
        public int VehicleCapacity { get; set; }
        public int NumberOfPickUps { get; set; }
        public double MaximumSpeed { get; set; }
        public double WaitTime { get; set; }
        public int TimeOfOperationFrom { get; set; }
        public int TimeOfOperationTo { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
        public string TreatAllPickupAreaStatus { get; set; }
        public double ProportionateSpeed { get; set; }
        public List<RoadSpeed> RoadSpeeds { get; set; }
    }

    /// <summary>
    /// Speed for one road type code, with a separate value against the link direction.
    /// </summary>
    [Serializable]
    public class RoadSpeed
    {
        public int Code { get; set; }
        public double Speed { get; set; }
        public double ReverseSpeed { get; set; }
        public bool BothDirection { get; set; }
    }
}
