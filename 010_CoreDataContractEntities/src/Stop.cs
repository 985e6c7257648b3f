/*
 * Stores a stop of a PTNetwork with code, name, town, suspend flag, optional X and Y coordinates
 * and a text location, and links it to route stops and trip times.
 */
using Microsoft.SqlServer.Types;
using Core.Common;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Core.Data.Contract.Entities
{
    public class Stop
    {
        public Stop()
        {
           RouteStops = new List<RouteStop>();
           TripTimes = new List<TripTime>();
        }
        public int PTNetworkId { get; set; }
        public int StopId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Town { get; set; }
        public bool Suspend { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
        public virtual ICollection<RouteStop> RouteStops { get; set; }
        public virtual ICollection<TripTime> TripTimes { get; set; }
        public double? XCoord { get; set; }
        public double? YCoord { get; set; }

        /// <summary>
        /// Not mapped; each read converts LocationString again via ToSqlGeometry, independently of
        /// XCoord and YCoord.
        /// </summary>
        [NotMapped]
        public SqlGeometry LocationGeometry => LocationString.ToSqlGeometry();

        public string LocationString { get; set; }
    }
}
