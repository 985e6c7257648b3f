/*
 * Holds the stored settings of one result header: links to networks and origin and destination
 * headers, a working-period time window, walking, catchment, penalty and limit options, and its
 * Results and ServiceUsageCounts children. The constructor creates both child collections empty,
 * so a new instance can take children without null checks. Most options are nullable, so an unset
 * option is stored as null rather than as a default value.
 */
using System;
using System.Collections.Generic;

namespace Core.Data.Contract.Entities
{
    public class ResultHeaderEntity : BaseEntity
    {
        public ResultHeaderEntity()
        {
            Results = new List<Result>();
            ServiceUsageCounts = new List<ServiceUsage>();
        }
        public int ResultHeaderId { get; set; }
        /// <summary>
        /// Nullable ids; null leaves the link unset.
        /// </summary>
        public int? PTNetworkId { get; set; }
        public int? RoadNetworkId { get; set; }
        public int? OriginHeaderId { get; set; }
        public int? DestinationHeaderId { get; set; }
        public string Extent { get; set; }
        public double? MinValidValue { get; set; }
        public double? MaxValidValue { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CalculationMode { get; set; }
        public string AccessibilityType { get; set; }
        public string SpeedColumn { get; set; }
        public string SelectedPTVehicleTypes { get; set; }
        public string SelectedDRTServices { get; set; }
        public string WorkingPeriodWeekDay { get; set; }
        /// <summary>
        /// The four WorkingPeriod times are non-nullable DateTime, so an instance that is never
        /// given them holds DateTime.MinValue.
        /// </summary>
        public DateTime WorkingPeriodDepartureTime { get; set; }
        public DateTime WorkingPeriodArrivalTime { get; set; }
        public DateTime WorkingPeriodReturnDepartureTime { get; set; }
        public DateTime WorkingPeriodReturnArrivalTime { get; set; }
        /// <summary>
        /// Flag-and-value settings such as HasStopFrequency with StopFrequencyPerHour come in pairs
        /// below; nothing in this class ties a flag to its value, so both are stored as given,
        /// nulls included.
        /// </summary>
        public bool? HasStopFrequency { get; set; }
        public int? StopFrequencyPerHour { get; set; }
        public double? WalkSpeedWhenNotOnNetwork { get; set; }
        public double? WalkVarianceWhenNotOnNetwork { get; set; }
        public int? MaxODCrowFliesDistance { get; set; }
        public bool? HasTimeCatchment { get; set; }
        public int? TimeCatchment { get; set; }
        public bool? HasDistanceCatchment { get; set; }
        public int? DistanceCatchment { get; set; }
        public bool? ReturnAccessibleResultOnly { get; set; }
        public bool? NormalizeRoads { get; set; }
        public bool? IsNumberOfDestinationPerOriginLimited { get; set; }
        public int? MaxNumberOfDestinationPerOrigin { get; set; }
        public bool? ApplyExtentBuffer { get; set; }
        public int? ExtentBuffer { get; set; }
        public int? MaxExternalConnectionDistance { get; set; }
        public int? MaxInternalConnectionDistance { get; set; }
        public int? InterchangePenalty { get; set; }
        public int? StopHoppingPenalty { get; set; }
        public bool? HasStopClustering { get; set; }
        public int? StopClusteringAccuracy { get; set; }
        public int? MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad { get; set; }
        public bool? ApplyMaxNumberOfFirstStops { get; set; }
        public int? MaxNumberOfFirstStops { get; set; }
        public bool? ApplyMaxNumberOfInterchanges { get; set; }
        public int? MaxNumberOfInterchanges { get; set; }
        public bool? UseRoadNetworkForInternalInterchange { get; set; }
        public string Direction { get; set; }
        public string CalculationType { get; set; }
        public int? IgnoreValue { get; set; }
        /// <summary>
        /// Virtual, so Entity Framework can lazy-load Results; ServiceUsageCounts further down is a
        /// plain List and not virtual, so it is filled only when loaded explicitly or set in code.
        /// </summary>
        public virtual ICollection<Result> Results { get; set; }
        /// <summary>
        /// Non-nullable ints that default to 0 when not set.
        /// </summary>
        public int ResultHeaderId1 { get; set; }
        public int ResultHeaderId2 { get; set; }
        /// <summary>
        /// Non-nullable bools, so new instances start at false.
        /// </summary>
        public bool IsODMatching { get; set; }
        public List<ServiceUsage> ServiceUsageCounts { get; set; }
        public bool EnhancedOutput { get; set; }
    }
}
