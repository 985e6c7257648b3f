using System;
using System.Collections.Generic;

namespace Core.Data.Contract.Entities
{
    public class TripHeader
    {
        /// <summary>
        /// TripTimes starts empty so times can be attached before the trip is saved.
        /// </summary>
        public TripHeader()
        {
            TripTimes = new List<TripTime>();
        }
        public int PTNetworkId { get; set; }
        public int TripHeaderId { get; set; }
        public int? RouteHeaderId { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// One-character day flags; "1" marks a day the trip runs.
        /// </summary>
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string BankHoliday { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int VehicleType { get; set; }
        public bool Suspend { get; set; }
        public int? TripHeaderAssistanceServiceId { get; set; }
        public int? TripHeaderServiceFacilitySetId { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
        public virtual ICollection<TripTime> TripTimes { get; set; }
    }
}
