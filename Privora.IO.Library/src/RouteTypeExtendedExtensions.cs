/*
 * Converts an extended route type to the basic GTFS route type. It cuts the code down to its
 * hundred, matches that against the category members, and gives false where no basic type fits.
 */
using GTFS.Entities.Enumerations;

namespace Privora.IO.Library
{
    public static class RouteTypeExtendedExtensions
    {
        /// <summary>
        /// Maps an extended route type code (its hundred gives the category, e.g. 702 is a bus
        /// service) to the basic GTFS route type. Air, taxi and miscellaneous services have no
        /// basic type and give false.
        /// </summary>
        public static bool TryToRouteType(this RouteTypeExtended routeTypeExtended, out RouteType routeType)
        {
            // An out parameter must be set on every path. Codes that match no case keep this
            // default, so callers should read it only when the method returns true.
            routeType = default(RouteType);
            // Integer division drops the last two digits before multiplying back, e.g. 715 / 100 =
            // 7 and 7 * 100 = 700, so every code from 700 to 799 meets the same case. Only case
            // values that are whole hundreds can ever match.
            switch ((int)routeTypeExtended / 100 * 100)
            {
                case (int)RouteTypeExtended.RailwayService:
                case (int)RouteTypeExtended.SuburbanRailwayService:
                    routeType = RouteType.Rail;
                    return true;
                case (int)RouteTypeExtended.UrbanRailwayService:
                case (int)RouteTypeExtended.MetroService:
                case (int)RouteTypeExtended.UndergroundService:
                    routeType = RouteType.SubwayMetro;
                    return true;
                case (int)RouteTypeExtended.CoachService:
                case (int)RouteTypeExtended.BusService:
                case (int)RouteTypeExtended.TrolleybusService:
                    routeType = RouteType.Bus;
                    return true;
                case (int)RouteTypeExtended.TramService:
                    routeType = RouteType.Tram;
                    return true;
                case (int)RouteTypeExtended.WaterTransportService:
                case (int)RouteTypeExtended.FerryService:
                    routeType = RouteType.Ferry;
                    return true;
                case (int)RouteTypeExtended.AerialLiftService:
                    routeType = RouteType.Gondola;
                    return true;
                case (int)RouteTypeExtended.FunicularService:
                    routeType = RouteType.Funicular;
                    return true;
                default:
                    // Any hundred without a case ends here, values below 100 included.
                    return false;
            }
        }
    }
}
