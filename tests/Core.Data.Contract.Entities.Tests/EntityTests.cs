/*
 * Checks computed members of the data entities: geometries parsed from WKT strings, the
 * days-of-operation text of a DRT route, and the mapping between a road network cache's vehicle
 * type enum and its stored number.
 */
using System;
using Core.Data.Contract.Entities;
using Spitfire.Contract;
using Xunit;

namespace Core.Data.Contract.Entities.Tests
{
    public class EntityTests
    {
        [Fact]
        public void LocationGeometry_is_parsed_from_the_location_string()
        {
            var stop = new Stop { LocationString = "POINT (530000 180000)" };
            var road = new RoadNetworkFeature { LocationString = "LINESTRING (0 0, 3 4, 3 10)" };

            // STAsText returns SqlChars, so its character array is turned into a string for the
            // comparison.
            Assert.Equal("POINT (530000 180000)", new string(stop.LocationGeometry.STAsText().Value));
            // The line runs 5 units and then 6, so STLength gives 11.
            Assert.Equal(11.0, road.LocationGeometry.STLength().Value, 9);
        }

        [Fact]
        public void LocationGeometry_is_null_without_text_and_rejects_text_that_is_not_wkt()
        {
            // A missing or whitespace-only location gives a SQL null geometry, while malformed WKT
            // throws FormatException.
            Assert.True(new Origin().LocationGeometry.IsNull);
            Assert.True(new Census { LocationString = " " }.LocationGeometry.IsNull);
            Assert.Throws<FormatException>(() => new Destination { LocationString = "POINT (1)" }.LocationGeometry);
            Assert.Throws<FormatException>(() => new DRTRoute { DropOffPointLocationString = "LINESTRING (1 2)" }.DropOffPointLocation);
        }

        [Fact]
        public void DaysOfOperation_marks_each_day_with_its_letter_or_a_dash()
        {
            var route = new DRTRoute { Monday = true, Tuesday = true, Wednesday = true, Thursday = true, Friday = true };

            // The letters run from Monday to Sunday, with a dash for each day that is not set.
            Assert.Equal("MTWTF--", route.DaysOfOperation);
            route.Monday = false;
            route.Sunday = true;
            Assert.Equal("-TWTF-S", route.DaysOfOperation);
        }

        [Fact]
        public void RoadNetworkVehicleType_is_stored_as_the_speed_column_number()
        {
            var cache = new RoadNetworkGlobalAreaCache { RoadNetworkVehicleType = SpeedColumn.Walk };
            // The stored value is the enum's number, so Walk is stored as 6 and 3 reads back as
            // Three.
            Assert.Equal(6, cache.RoadNetworkVehicleTypeValue);

            cache.RoadNetworkVehicleTypeValue = 3;
            Assert.Equal(SpeedColumn.Three, cache.RoadNetworkVehicleType);
        }
    }
}
