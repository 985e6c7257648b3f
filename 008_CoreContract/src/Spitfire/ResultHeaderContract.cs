/*
 * Carries one calculation's settings and output between layers: the public transport network, road
 * network, origin header and destination header it ran on, its weekday and departure and arrival
 * times, its off-network walk speed and variance, and its Results rows. PTALResultHeaderContract
 * adds two PTAL settings held as text, so any code that takes a ResultHeaderContract also accepts
 * a PTAL header.
 */
using System;
using System.Collections.Generic;
using Core.Common.Enumerations;
using Core.Data.Contract.Entities;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// Header of a calculation's results (mirrors the ResultHeaderEntity); HeaderId is its
    /// ResultHeaderId.
    /// </summary>
    [Serializable]
    public class ResultHeaderContract : BaseSpitfireDatabaseContractObject, IResultHeaderContract
    {
        public int PTNetworkId { get; set; }
        public int RoadNetworkId { get; set; }
        public int OriginHeaderId { get; set; }
        public string OriginHeaderName { get; set; }
        public string DestinationHeaderName { get; set; }
        public string Extent { get; set; }
        /// <summary>
        /// The bounds of the valid result range are stored with the header; the class itself
        /// enforces neither bound.
        /// </summary>
        public double MinValidValue { get; set; }
        public double MaxValidValue { get; set; }
        public CalculationMode CalculationMode { get; set; }
        public string WorkingPeriodWeekDay { get; set; }
        public DateTime WorkingPeriodDepartureTime { get; set; }
        public DateTime WorkingPeriodArrivalTime { get; set; }
        public double WalkSpeedWhenNotOnNetwork { get; set; }
        public double WalkVarianceWhenNotOnNetwork { get; set; }
        public int IgnoreValue { get; set; }
        public int DestinationHeaderId { get; set; }
        public int MaxExternalConnectionDistance { get; set; }
        /// <summary>
        /// Stays null until it is set, because no constructor here creates it, unlike
        /// DestinationHeader's Destinations.
        /// </summary>
        public ICollection<Result> Results { get; set; }
    }

    /// <summary>
    /// Header of a PTAL calculation's results (mirrors PTALResultHeader).
    /// </summary>
    [Serializable]
    public class PTALResultHeaderContract : ResultHeaderContract
    {
        public string VehicleDistanceCatchment { get; set; }
        public string VehicleTimeReliability { get; set; }
    }
}
