/*
 * Checks the calculation settings types. Default OD and LA settings pass validation and fail once
 * their rules are broken, DataBaseSettings splits its connection string into parts and rebuilds
 * it, PTAL index values map to a grade and a colour, and ApplyDefaultValues fills in the vehicle
 * types that are missing. The protected ApplyDefaultValues is reached through a small subclass
 * defined at the end.
 */
using System;
using System.Linq;
using Core.Contract;
using Core.Contract.Spitfire;
using Privora.IO.Contract.CIF.Lite;
using Xunit;

namespace Core.Contract.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void DefaultsAreValidAndValidationRulesReportErrors()
        {
            var od = new ODCalculationSettings();
            Assert.False(od.HasError);

            // Class-level [CompareTo]: the departure must come before the arrival.
            od.WorkingPeriodDepartureTime = od.WorkingPeriodArrivalTime.AddMinutes(1);
            // A departure one minute after the arrival breaks the rule, so HasError turns true and
            // Error carries the message.
            Assert.True(od.HasError);
            Assert.NotEmpty(od.Error);

            od = new ODCalculationSettings { StopHoppingPenalty = 0 };
            // A penalty of 0 fails the property rule, and the message is reported under that
            // property's name.
            Assert.Equal("Must be greater than 1.", od[nameof(ODCalculationSettings.StopHoppingPenalty)]);
            Assert.True(od.HasError);

            var la = new LACalculationSettings();
            Assert.False(la.HasError);
            // Equal departure and arrival times also count as an error.
            la.WorkingPeriodArrivalTime = la.WorkingPeriodDepartureTime;
            Assert.True(la.HasError);
        }

        [Fact]
        public void DataBaseSettingsParsesAndRebuildsTheConnectionString()
        {
            var settings = new DataBaseSettings { ConnectionString = @"Data Source=.\SQLEXPRESS;User ID=sa;Password=secret" };
            Assert.Equal(@".\SQLEXPRESS", settings.InstanceName);
            Assert.Equal("sa", settings.Username);
            Assert.Equal("secret", settings.Password);

            // Reading the properties parses the string. Setting them rewrites the string but keeps
            // the other keys, here the password.
            settings.InstanceName = "server2";
            settings.Username = "user";
            Assert.Equal("Data Source=server2;User ID=user;Password=secret", settings.ConnectionString);

            // No app.config names this type, so the string is kept (it threw before).
            settings.DataBaseType = DataBaseType.LocalDB;
            Assert.Equal("Data Source=server2;User ID=user;Password=secret", settings.ConnectionString);
        }

        [Theory]
        [InlineData(0.0, "0", "#80aaaaaa")]
        [InlineData(2.5, "1a", "#AF000080")]
        [InlineData(3.0, "1b", "#AF0000ff")]
        [InlineData(30.0, "6a", "#AFff0000")]
        [InlineData(41.0, "6b", "#AF800000")]
        public void PtalIndexIsGraded(double index, string grade, string colour)
        {
            // Each index falls into one band, which gives both the grade and the item colour. For
            // example, 2.5 is graded 1a, 3.0 moves up to 1b, and 41 reaches 6b.
            Assert.Equal(grade, PTALCalculationSettings.GetPTALScore(index));
            Assert.Equal(colour, PTALCalculationSettings.GetPTALItemSetting(index).Color);
        }

        [Fact]
        public void PtalIndexOutsideTheBandsThrows()
        {
            // A negative index lies in no band, so the lookup throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => PTALCalculationSettings.GetPTALScore(-1));
        }

        [Fact]
        public void PtalDefaultsAreAddedPerModeKeepingUserEntries()
        {
            var settings = new PtalSettings();
            // A new settings object starts with no vehicle types.
            Assert.Empty(settings.PTALVehicleTypes);

            settings.PTALVehicleTypes.Add(new PTALSelectionItem { VehicleType = VehicleType.Bus, DistanceCatchment = 500, TimeReliability = 1 });
            // Defaults are added only for types not already present, so the user's bus entry keeps
            // its catchment of 500.
            settings.Apply();

            var bus = settings.PTALVehicleTypes.Single(v => v.VehicleType == VehicleType.Bus);
            Assert.Equal(500, bus.DistanceCatchment);
            var others = settings.PTALVehicleTypes.Where(v => v.VehicleType != VehicleType.Bus).ToList();
            // The expected count is the number of distinct VehicleType values greater than Bus,
            // one default entry for each.
            Assert.Equal(Enum.GetValues(typeof(VehicleType)).Cast<VehicleType>().Distinct().Count(v => v > VehicleType.Bus), others.Count);
            Assert.All(others, v => Assert.Equal(960, v.DistanceCatchment));
            Assert.All(others, v => Assert.Equal(0.75, v.TimeReliability));

            // A second Apply adds nothing, because every type is already present.
            settings.Apply();
            Assert.Equal(others.Count + 1, settings.PTALVehicleTypes.Count);
        }

        private class PtalSettings : PTALCalculationSettings
        {
            /// <summary>
            /// Exposes the protected ApplyDefaultValues to the tests.
            /// </summary>
            public void Apply()
            {
                ApplyDefaultValues();
            }
        }
    }
}
