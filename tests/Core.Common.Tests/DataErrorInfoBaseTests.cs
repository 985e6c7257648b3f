/*
 * Checks how a DataErrorInfoBase subclass reports validation failures through its string indexer,
 * Error and HasError, using a nested settings class with a Range attribute on one property and a
 * CustomValidation attribute on the class. Each test sets property values, then reads the messages
 * back: property failures come back under the property's name, and the class-level failure comes
 * back through Error.
 */
using System.ComponentModel.DataAnnotations;
using Core.Common.Mvvm;
using Xunit;

namespace Core.Common.Tests
{
    public class DataErrorInfoBaseTests
    {
        /// <summary>
        /// A settings object with a property attribute and a class-level attribute, as the
        /// calculation settings have Range and CompareTo.
        /// </summary>
        [CustomValidation(typeof(PeriodSettings), nameof(CheckOrder))]
        public class PeriodSettings : DataErrorInfoBase
        {
            public int Departure { get; set; } = 7;

            [Range(0, 24, ErrorMessage = "Hours run from 0 to 24.")]
            public int Arrival { get; set; } = 9;

            /// <summary>
            /// Class-level check named by the CustomValidation attribute. With the defaults 7 and 9
            /// it returns Success, while equal or reversed hours, such as 9 and 7, fail.
            /// </summary>
            public static ValidationResult CheckOrder(PeriodSettings settings, ValidationContext context)
            {
                return settings.Departure < settings.Arrival
                    ? ValidationResult.Success
                    : new ValidationResult("Departure must be before arrival.");
            }
        }

        [Fact]
        public void A_failed_property_attribute_is_reported_for_that_property()
        {
            var settings = new PeriodSettings();
            Assert.False(settings.HasError);

            // 30 lies outside 0 to 24, so only Arrival fails; Departure keeps its default 7 and
            // has no attribute to break.
            settings.Arrival = 30;

            Assert.Equal("Hours run from 0 to 24.", settings[nameof(PeriodSettings.Arrival)]);
            Assert.Equal(string.Empty, settings[nameof(PeriodSettings.Departure)]);
            Assert.True(settings.HasError);
        }

        [Fact]
        public void A_failed_class_level_attribute_is_reported_as_the_error()
        {
            var settings = new PeriodSettings { Departure = 9, Arrival = 7 };

            Assert.Equal("Departure must be before arrival.", settings.Error);
            Assert.True(settings.HasError);
        }

        [Fact]
        public void Class_level_errors_are_reported_beside_property_errors_and_unknown_names_have_none()
        {
            // DataAnnotations' Validator skips class-level attributes once a property fails.
            var settings = new PeriodSettings { Departure = 30, Arrival = 25 };

            // Arrival 25 is out of range and Departure 30 is not before it, so both messages are
            // expected together.
            Assert.Equal("Hours run from 0 to 24.", settings[nameof(PeriodSettings.Arrival)]);
            Assert.Equal("Departure must be before arrival.", settings.Error);
            // A name that matches no property, and the indexer's own name Item, both give an empty
            // string.
            Assert.Equal(string.Empty, settings["NoSuchProperty"]);
            Assert.Equal(string.Empty, settings["Item"]);
        }
    }
}
