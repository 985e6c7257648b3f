/*
 * Cost and line shape of the path between an origin route stop and a destination route stop.
 */
using ThinkGeo.Core;

namespace Core.Contract.Spitfire
{
	public class RouteStopDistanceContract
	{
		public int OriginRouteStopId { get; set; }

		public int DestinationRouteStopId { get; set; }

		public double Cost { get; set; }

		public MultilineShape Shape { get; set; }
	}
}
