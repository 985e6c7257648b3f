/*
 * Exercises the contract's conversion and comparison helpers: speed conversion between km/h and
 * mph, the CompareTo attribute applied to the two members of a Pair, XML round-tripping of a
 * TimeSpan wrapper, combining two journey times by comparison mode, and the CSV text built from
 * journey breakdowns. Each test builds its own input and asserts the helper's output, so no state
 * is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Core.Common.Enumerations;
using Core.Contract;
using Core.Contract.Helpers;
using Core.Contract.Spitfire;
using Core.Data.Contract.Entities;
using Spitfire.Contract;
using Result = Core.Data.Contract.Entities.Result;
using Xunit;

namespace Core.Contract.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void SpeedsConvertBetweenKphAndMph()
        {
            // 100 km/h is about 62.137 mph. Converting back must give 100 to nine decimal places,
            // and a null speed stays null.
            Assert.Equal(62.137, SpeedUnitHelper.ConvertKphToMph(100), 3);
            Assert.Equal(100, SpeedUnitHelper.ConvertMphToKph(SpeedUnitHelper.ConvertKphToMph(100)), 9);
            Assert.Null(SpeedUnitHelper.ConvertMphToKph((double?)null));
        }

        [Fact]
        public void RoadFeatureSpeedsAreConvertedInPlace()
        {
            var feature = new RoadNetworkFeatureContract
            {
                CarSpeed = 1, ReverseCarSpeed = 2, Car2 = 3, RevCar2 = 4, Car3 = 5, RevCar3 = 6, Car4 = 7, RevCar4 = 8,
                Car5 = 9, RevCar5 = 10, Car6 = 11, RevCar6 = 12, CycleSpeed = 13, ReverseCycleSpeed = 14, WalkSpeed = 15, ReverseWalkSpeed = 16
            };

            // Multiplying by ten shows that each of the sixteen speed fields passes through the
            // delegate and is written back onto the same object.
            SpeedUnitHelper.ConvertRoadNetworkSpeedFeatures(feature, s => s * 10);

            var speeds = new[]
            {
                feature.CarSpeed, feature.ReverseCarSpeed, feature.Car2, feature.RevCar2, feature.Car3, feature.RevCar3, feature.Car4, feature.RevCar4,
                feature.Car5, feature.RevCar5, feature.Car6, feature.RevCar6, feature.CycleSpeed, feature.ReverseCycleSpeed, feature.WalkSpeed, feature.ReverseWalkSpeed
            };
            // The array lists the fields in the order they were set, so field i must now hold (i +
            // 1) * 10. For example, RevCar2 was set to 4 and becomes 40.
            for (int i = 0; i < speeds.Length; i++)
            {
                Assert.Equal((i + 1) * 10, speeds[i]);
            }
        }

        [Theory]
        [InlineData(CompareToOperation.LessThan, 1, 2, true)]
        [InlineData(CompareToOperation.LessThan, 2, 2, false)]
        [InlineData(CompareToOperation.EqualTo, 2, 2, true)]
        [InlineData(CompareToOperation.GreaterThan, 1, 2, false)]
        public void CompareToComparesTwoProperties(CompareToOperation operation, int first, int second, bool valid)
        {
            // Key is the left operand and Value the right, so LessThan with 1 and 2 reads as 1 <
            // 2.
            var attribute = new CompareToAttribute(operation, nameof(Pair<int, int>.Key), nameof(Pair<int, int>.Value));
            Assert.Equal(valid, attribute.IsValid(new Pair<int, int>(first, second)));
        }

        [Fact]
        public void CompareToTreatsAMissingValueAsInvalidAndTwoAsValid()
        {
            var attribute = new CompareToAttribute(CompareToOperation.LessThan, nameof(Pair<string, string>.Key), nameof(Pair<string, string>.Value));
            // With one side null the pair is invalid, but with both null it is valid even under
            // LessThan.
            Assert.False(attribute.IsValid(new Pair<string, string>("a", null)));
            Assert.True(attribute.IsValid(new Pair<string, string>(null, null)));
        }

        [Fact]
        public void TimeSpanIsWrittenToXmlAsIso8601AndReadBack()
        {
            var serializer = new XmlSerializer(typeof(XmlTimeSpan));
            var writer = new StringWriter();
            // The implicit conversion wraps the TimeSpan. One hour thirty minutes must appear in
            // the element text as the ISO 8601 duration PT1H30M.
            serializer.Serialize(writer, (XmlTimeSpan)new TimeSpan(1, 30, 0));
            Assert.Contains(">PT1H30M<", writer.ToString());

            TimeSpan read = (XmlTimeSpan)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(new TimeSpan(1, 30, 0), read);
        }

        [Theory]
        [InlineData(ComprasionModes.AddCost, 10, 5, 15)]
        [InlineData(ComprasionModes.SubstractCost, 10, 5, 5)]
        [InlineData(ComprasionModes.SubstractCost, 10, 25, 0)]
        [InlineData(ComprasionModes.LessCost, 10, 5, 5)]
        [InlineData(ComprasionModes.GreaterCost, 10, 5, 10)]
        [InlineData(ComprasionModes.AddCost, -1, 5, -1)]
        [InlineData(ComprasionModes.LessCost, 10, -1, -1)]
        public void TwoResultsCombineByMode(ComprasionModes mode, double first, double second, double expected)
        {
            // IgnoreValue -1 marks a missing time. The last two cases show that if either time is
            // -1, the result is -1 whatever the mode.
            var compared = new ComparedResult { Result = new Result { TotalJourneyTime = first }, TotalJourneyTime2 = second, IgnoreValue = -1 };
            // Setting the mode recomputes Result.TotalJourneyTime from the two times. For example,
            // SubstractCost on 10 and 25 gives 0 rather than -15, LessCost on 10 and 5 gives 5,
            // and GreaterCost gives 10.
            compared.ComprasionMode = mode;
            Assert.Equal(expected, compared.Result.TotalJourneyTime);
        }

        [Fact]
        public void BreakdownCsvAddsTheLegsOfOneType()
        {
            var item = new ResultReportItem
            {
                JourneyBreakDowns = new List<JourneyBreakDown>
                {
                    new JourneyBreakDown { JourneyType = JourneyType.Walk, JourneyTime = 2 },
                    new JourneyBreakDown { JourneyType = JourneyType.PublicTransport, JourneyTime = 3.456 },
                    new JourneyBreakDown { JourneyType = JourneyType.Walk, JourneyTime = 10 }
                }
            };
            // Walk legs add to 2 + 10 = 12, and public transport 3.456 rounds to 3.46. The middle
            // field, which has no legs, shows 0.00. Fields are joined by quote-comma-quote with no
            // outer quotes, and an item without breakdowns gives an empty string.
            Assert.Equal("12.00\",\"0.00\",\"3.46", item.JourneyBreakDownsCsvString);
            Assert.Equal(string.Empty, new ResultReportItem().JourneyBreakDownsCsvString);
        }
    }
}
