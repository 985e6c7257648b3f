/*
 * Describes one demand-responsive route: pickup area and drop-off point as text, vehicle details,
 * hours, the days it runs and per-road-type speeds. Two geometries and a day string are computed
 * on read and are not stored. The DRTRouteRoadSpeed rows link back to this route.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Core.Common;

using Microsoft.SqlServer.Types;

namespace Core.Data.Contract.Entities
{
    public class DRTRoute
    {
        public int PTNetworkId { get; set; }

        public int RouteId { get; set; }

        public int ServiceId { get; set; }

        public string PickupAreaLocationString { get; set; }

        public string DropOffPointLocationString { get; set; }

        /// <summary>
        /// StopId is nullable, so a route does not have to be tied to a stop.
        /// </summary>
        public int? StopId { get; set; }
        
        public int VehicleType { get; set; }

        public int VehicleCapacity { get; set; }

        public int NumberOfPickUps { get; set; }

        public double MaximumSpeed { get; set; }

        public double WaitTime { get; set; }

        /// <summary>
        /// Both operating times are bare integers, and nothing here checks that From comes before
        /// To.
        /// </summary>
        public int TimeOfOperationTo { get; set; }

        public int TimeOfOperationFrom { get; set; }

        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }

        /// <summary>
        /// Always returns seven characters, Monday through Sunday, with a letter for each day
        /// served and '-' for each day not served. For example, Monday, Wednesday and Friday only
        /// gives "M-W-F--". Tuesday and Thursday both show 'T', and Saturday and Sunday both show
        /// 'S', so read each letter by its position.
        /// </summary>
        [NotMapped]
        public string DaysOfOperation
        {
            get
            {
                //Indicate that the day is not serviced with a '-' instead a letter
                return (Monday ? "M" : "-") + (Tuesday ? "T" : "-") + (Wednesday ? "W" : "-") + (Thursday ? "T" : "-") + (Friday ? "F" : "-") + (Saturday ? "S" : "-") + (Sunday ? "S" : "-");
            }
        }

        /// <summary>
        /// Limits the stored status text to 15 characters.
        /// </summary>
        [MaxLength(15)]
        public string TreatAllPickupAreaStatus { get; set; }

        public double ProportionateSpeed { get; set; }

        public virtual System.Collections.Generic.ICollection<DRTRouteRoadSpeed> DRTRouteRoadSpeeds { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }

        /// <summary>
        /// Not stored. Each read converts PickupAreaLocationString with ToSqlGeometry again.
        /// </summary>
        [NotMapped]
        public SqlGeometry PickupAreaLocation
        {
            get
            {
                return PickupAreaLocationString.ToSqlGeometry();
            }
        }
        /// <summary>
        /// The same on-read conversion as PickupAreaLocation, but from DropOffPointLocationString.
        /// </summary>
        [NotMapped]
        public SqlGeometry DropOffPointLocation
        {
            get
            {
                return DropOffPointLocationString.ToSqlGeometry();
            }
        }
    }
}
