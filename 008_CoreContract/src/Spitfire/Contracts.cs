using System;
using PointMap.Geometry;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// A public transport network header (mirrors PTNetwork; HeaderId is its PTNetworkId).
    /// </summary>
    [Serializable]
    public class SpitfirePTNetwork : BaseSpitfireDatabaseContractObject
    {
    }

    /// <summary>
    /// A project as stored in the project list (mirrors the Project entity).
    /// </summary>
    [Serializable]
    public class SpitfireProject
    {
    }

    /// <summary>
    /// An origin point of an origin header.
    /// </summary>
    [Serializable]
    public class OriginContract : ODContract
    {
    }

    /// <summary>
    /// A destination point of a destination header.
    /// </summary>
    [Serializable]
    public class DestinationContract : ODContract
    {
        public int DestinationId { get; set; }
        public int DestinationHeaderId { get; set; }
        public string Description { get; set; }
        public DateTime? Date1 { get; set; }
        public DateTime? Date2 { get; set; }
        public DateTime? Date3 { get; set; }
        public double? Float1 { get; set; }
        public double? Float2 { get; set; }
        public double? Float3 { get; set; }
        public string Str1 { get; set; }
        public string Str2 { get; set; }
        public string Str3 { get; set; }
    }

    /// <summary>
    /// A stop of a public transport network (mirrors Stop).
    /// </summary>
    [Serializable]
    public class StopContract : PrivoraPoint
    {
        public int StopId { get; set; }
        public int PTNetworkId { get; set; }
        public string Code { get; set; }
    }

    /// <summary>
    /// A stop with its service frequency, as IPTNetworkService.GetStopsFrequency returns it.
    /// </summary>
    public class StopWithFrequencyContract
    {
    }

    /// <summary>
    /// A route of a service (mirrors RouteHeader).
    /// </summary>
    public class RouteHeaderContract
    {
    }

    /// <summary>
    /// A route together with its service, as the time table shows it.
    /// </summary>
    public class RouteHeaderWithServiceContract : RouteHeaderContract
    {
    }

    /// <summary>
    /// A stop on a route (mirrors RouteStop).
    /// </summary>
    public class RouteStopContract
    {
    }

    /// <summary>
    /// A demand-responsive route (mirrors DRTRoute).
    /// </summary>
    public class DRTRouteContract
    {
    }

    /// <summary>
    /// A trip of a route in the time table (mirrors TripHeader).
    /// </summary>
    public class TripHeaderModel
    {
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
    }

    /// <summary>
    /// The time of a trip at one stop (mirrors TripTime, which stores a time as hhmm, e.g. 730
    /// for 07:30).
    /// </summary>
    public class TripTimeModel
    {
        public TimeSpan ArrivalTime { get; set; }
        public TimeSpan DepartureTime { get; set; }

        /// <summary>
        /// 07:30 gives 730.
        /// </summary>
        public static short GetIntFromTimeSpan(TimeSpan time)
        {
            return (short)((int)time.TotalHours * 100 + time.Minutes);
        }

        /// <summary>
        /// 730 gives 07:30; no time gives 00:00.
        /// </summary>
        public static TimeSpan GetTimeSpanFromInt(short? time)
        {
            return time.HasValue ? new TimeSpan(time.Value / 100, time.Value % 100, 0) : TimeSpan.Zero;
        }
    }

    /// <summary>
    /// A coordinate system offered for projects.
    /// </summary>
    public class ProjectionContract
    {
    }

    /// <summary>
    /// One census area of a census header.
    /// </summary>
    [Serializable]
    public class CensusContract
    {
    }

    /// <summary>
    /// Summary figures of a public transport network (mirrors vwPTNetworkSummary).
    /// </summary>
    public class PTNetworkSummary
    {
    }

    /// <summary>
    /// One row of a service usage report.
    /// </summary>
    public class ServiceUsageReportItem
    {
    }

    /// <summary>
    /// An assistance service of a trip (mirrors TripHeaderAssistanceService).
    /// </summary>
    public class TripHeaderAssistanceServiceContract
    {
    }

    /// <summary>
    /// Access equipment of a vehicle (mirrors AccessVehicleEquipment).
    /// </summary>
    public class AccessVehicleEquipmentContract
    {
    }

    /// <summary>
    /// Passenger information equipment of a vehicle (mirrors VehiclePassengerInfoEquipment).
    /// </summary>
    public class VehiclePassengerInfoEquipmentContract
    {
    }

    /// <summary>
    /// Wheelchair equipment of a vehicle (mirrors WheelchairVehicleEquipment).
    /// </summary>
    public class WheelchairVehicleEquipmentContract
    {
    }

    /// <summary>
    /// Accessibility of a stop (mirrors StopAccessibility).
    /// </summary>
    public class StopAccessibilityContract
    {
    }
}
