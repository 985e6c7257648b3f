/*
 * Contract for a calculation result header that extends the base database contract object. It
 * links a PT network, a road network, and origin and destination headers, and records extent,
 * valid value range, calculation mode, working period, walk speed and variance off the network,
 * ignore value and maximum external connection distance. Mode below is a separate two-state enum.
 */
using Core.Common.Enumerations;
using Core.Contract.Interfaces.Spitfire;
using System;

namespace Core.Contract.Spitfire
{
    public interface IResultHeaderContract : IBaseSpitfireDatabaseContractObject
    {
        int PTNetworkId { get; set; }
        int RoadNetworkId { get; set; }
        int OriginHeaderId { get; set; }
        string OriginHeaderName { get; set; }
        string DestinationHeaderName { get; set; }
        string Extent { get; set; }
        /// <summary>
        /// Minimum and maximum valid values are doubles, while IgnoreValue is an int.
        /// </summary>
        double MinValidValue { get; set; }
        double MaxValidValue { get; set; }
        CalculationMode CalculationMode { get; set; }
        /// <summary>
        /// The weekday is held as a string, while departure and arrival are full DateTime values.
        /// </summary>
        string WorkingPeriodWeekDay { get; set; }
        DateTime WorkingPeriodDepartureTime { get; set; }
        DateTime WorkingPeriodArrivalTime { get; set; }
        double WalkSpeedWhenNotOnNetwork { get; set; }
        double WalkVarianceWhenNotOnNetwork { get; set; }
        int IgnoreValue { get; set; }
        int DestinationHeaderId { get; set; }
        int MaxExternalConnectionDistance { get; set; }
    }

    /// <summary>
    /// Edit is 0, so an unset Mode reads as Edit, not Insert.
    /// </summary>
    public enum Mode { Edit, Insert }
}
