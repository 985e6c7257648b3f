/*
 * Describes one accessibility calculation run: its network, road network and origin set, a time
 * window on a working day, walking settings, an extent and a grid size. It owns the PTALResult
 * rows it produced, and CreatedOn comes from BaseEntity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public class PTALResultHeader : BaseEntity
    {
        /// <summary>
        /// Results starts as an empty HashSet, so a new header can take rows without a null check.
        /// </summary>
        public PTALResultHeader()
        {
            Results = new HashSet<PTALResult>();
        }

        public int PTALResultHeaderId { get; set; }

        public int PTNetworkId { get; set; }
        public int RoadNetworkId { get; set; }
        public int OriginHeaderId { get; set; }

        /// <summary>
        /// MaxLength limits Name to 50 characters and Description to 500. The catchment,
        /// reliability and extent strings are each limited to 200.
        /// </summary>
        [MaxLength(50)]
        public string Name { get; set; }
        [MaxLength(500)]
        public string Description { get; set; }
        /// <summary>
        /// BeginTime and EndTime are separate TimeSpans, and nothing here checks that BeginTime
        /// comes before EndTime.
        /// </summary>
        public TimeSpan BeginTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public DayOfWeek WorkingDay { get; set; }
        [MaxLength(200)]
        public string VehicleDistanceCatchment { get; set; }
        [MaxLength(200)]
        public string VehicleTimeReliability { get; set; }
        public double WalkSpeedWhenNotOnNetwork { get; set; }
        public double WalkVarianceWhenNotOnNetwork { get; set; }
        [MaxLength(200)]
        public string Extent { get; set; }
        public int GridSize { get; set; }

        public virtual ICollection<PTALResult> Results { get; set; }

        /// <summary>
        /// Each ForeignKey names the id property above that backs its navigation, so changing
        /// either one alone leaves the two out of step.
        /// </summary>
        [ForeignKey("PTNetworkId")]
        public virtual PTNetwork PTNetwork { get; set; }

        [ForeignKey("OriginHeaderId")]
        public virtual OriginHeader OriginHeader { get; set; }

        [ForeignKey("RoadNetworkId")]
        public virtual RoadNetwork RoadNetwork { get; set; }
    }
}
