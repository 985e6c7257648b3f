/*
 * Holds one calculated journey under a ResultHeaderEntity. It records the optional origin and
 * destination, total times and distance, waiting and walking time, interchanges, a direct-walk
 * flag and a text location. It also holds a list of JourneyBreakDown parts.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Core.Common;
using Microsoft.SqlServer.Types;


namespace Core.Data.Contract.Entities
{
    public class Result
    {
        /// <summary>
        /// JourneyBreakDowns starts empty, so parts can be added without a null check.
        /// </summary>
        public Result()
        {
            JourneyBreakDowns = new List<JourneyBreakDown>();
        }

        public int ResultHeaderId { get; set; }

        public int ResultId { get; set; }

        public int? OriginHeaderId { get; set; }

        public int? OriginId { get; set; }

        public int? DestinationHeaderId { get; set; }

        public int? DestinationId { get; set; }

        public double? TotalJourneyWaitingTime { get; set; }

        public double? TotalJourneyDistance { get; set; }

        /// <summary>
        /// Almost every measure here is nullable, so an unreachable or missing value can stay null
        /// instead of 0.
        /// </summary>
        public double? TotalJourneyTime { get; set; }

        public bool? IsDirectWalk { get; set; }

        public string LocationString { get; set; }

        /// <summary>
        /// Not stored. Each read calls ToSqlGeometry on LocationString again.
        /// </summary>
        [NotMapped]
        public SqlGeometry LocationGeometry
        {
            get
            {
                return LocationString.ToSqlGeometry();
            }
        }

        public double? OriginXCoord { get; set; }

        public double? OriginYCoord { get; set; }

        public virtual ResultHeaderEntity ResultHeaderEntity { get; set; }

        public int? NumberOfInterchanges { get; set; }

        public double? TotalWaitingTime { get; set; }

        public double? TotalWalkingTime { get; set; }

        /// <summary>
        /// This is a List rather than an ICollection, unlike the other navigations in this set.
        /// </summary>
        public virtual List<JourneyBreakDown> JourneyBreakDowns { get; set; }
    }
}
