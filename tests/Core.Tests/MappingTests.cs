/*
 * Tests for the AutoMapper configuration that AutoMapperInit.Init sets up. It must validate, map
 * entities to contracts and back, and map stops and trip headers to their CIF lite forms and back.
 * It must also convert times, day flags and the PTAL time window. The shared static Mapper is why
 * these tests sit in a collection that runs them one at a time.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Core.Contract.Spitfire;
using Core.Data.Contract.Entities;
using Core.Init;
using Xunit;
using CIF = Privora.IO.Contract.CIF;

namespace Core.Tests
{
    /// <summary>
    /// The static Mapper and the container are process-wide, so their tests run one at a time.
    /// </summary>
    [CollectionDefinition("Process-wide state")]
    public class ProcessWideState
    {
    }

    [Collection("Process-wide state")]
    public class MappingTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a freshly
        /// initialised configuration.
        /// </summary>
        public MappingTests()
        {
            // AutoMapper 8's static Mapper takes one Initialize per process unless reset.
            Mapper.Reset();
            AutoMapperInit.Init();
        }

        [Fact]
        public void ConfigurationIsValidAndMapsEntitiesToContractsAndTheNetworkToCifLiteAndBack()
        {
            Mapper.Configuration.AssertConfigurationIsValid();

            var roads = Mapper.Map<RoadNetworkContract>(new RoadNetwork { RoadNetworkId = 4, Name = "Roads" });
            // The entity's RoadNetworkId comes out as the contract's HeaderId, and the next line
            // maps it back.
            Assert.Equal(4, roads.HeaderId);
            Assert.Equal("Roads", roads.Name);
            Assert.Equal(4, Mapper.Map<RoadNetwork>(roads).RoadNetworkId);
            Assert.Equal(2, Mapper.Map<List<CensusHeaderContract>>(new List<CensusHeader> { new CensusHeader(), new CensusHeader() }).Count);

            var stop = new Stop { PTNetworkId = 1, StopId = 7, Code = "490000077A", Name = "High St", Town = "Leeds", XCoord = 431000.5, YCoord = 433000 };
            var cifStop = Mapper.Map<CIF.Lite.Stop>(stop);
            Assert.Equal(431000.5, cifStop.XCoord);
            var stopBack = Mapper.Map<Stop>(cifStop);
            // The round trip keeps the identifiers, names and coordinates; YCoord is nullable on
            // the entity, hence .Value.
            Assert.Equal((1, 7, "490000077A", "High St", "Leeds", 433000d), (stopBack.PTNetworkId, stopBack.StopId, stopBack.Code, stopBack.Name, stopBack.Town, stopBack.YCoord.Value));

            var trip = new TripHeader { PTNetworkId = 1, TripHeaderId = 3, RouteHeaderId = 2, Code = "T3", Monday = "1", Sunday = "0", VehicleType = 1, StartDate = new DateTime(2024, 1, 1) };
            var cifTrip = Mapper.Map<CIF.Lite.TripHeader>(trip);
            // Vehicle type 1 maps to Bus, and the route id and day flag carry over.
            Assert.Equal((CIF.Lite.VehicleType.Bus, 2, "1"), (cifTrip.VehicleType, cifTrip.RouteHeaderId, cifTrip.Monday));
            // A trip with no end date gets DateTime.MaxValue in CIF lite.
            Assert.Equal((new DateTime(2024, 1, 1), DateTime.MaxValue), (cifTrip.StartDate, cifTrip.EndDate));
            var tripBack = Mapper.Map<TripHeader>(cifTrip);
            Assert.Equal((3, 1, new DateTime(2024, 1, 1), "0"), (tripBack.TripHeaderId, tripBack.VehicleType, tripBack.StartDate.Value, tripBack.Sunday));
        }

        [Fact]
        public void TimesAndDayFlagsConvertAndThePtalWindowStartsAtItsBeginTime()
        {
            // A time of day becomes an hhmm short, so 7:30 gives 730; the next line turns 1745
            // back into 17:45.
            Assert.Equal((short)730, Mapper.Map<TripTime>(new TripTimeModel { ArrivalTime = new TimeSpan(7, 30, 0) }).ArrivalTime);
            Assert.Equal(new TimeSpan(17, 45, 0), Mapper.Map<TripTimeModel>(new TripTime { DepartureTime = 1745 }).DepartureTime);

            var days = Mapper.Map<TripHeaderModel>(new TripHeader { Monday = "1", Tuesday = "0", Saturday = null });
            // "1" maps to true; "0" and null both map to false.
            Assert.Equal((true, false, false), (days.Monday, days.Tuesday, days.Saturday));

            var ptal = Mapper.Map<PTALResultHeaderContract>(new PTALResultHeader { PTALResultHeaderId = 9, BeginTime = new TimeSpan(7, 0, 0), EndTime = new TimeSpan(9, 0, 0), WorkingDay = DayOfWeek.Tuesday });
            Assert.Equal(9, ptal.HeaderId);
            // BeginTime sets the departure end of the window and EndTime the arrival end; the
            // weekday is kept as its enum name.
            Assert.Equal(new TimeSpan(7, 0, 0), ptal.WorkingPeriodDepartureTime.TimeOfDay);
            Assert.Equal(new TimeSpan(9, 0, 0), ptal.WorkingPeriodArrivalTime.TimeOfDay);
            Assert.Equal("Tuesday", ptal.WorkingPeriodWeekDay);
        }
    }
}
