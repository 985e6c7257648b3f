/*
 * Checks PropertyReflectionHelper on a small class: the names, types and values of properties
 * picked by lambda or by name, inherited properties, and the rejection of fields and method calls.
 */
using System;
using PointMap.Helpers;
using Xunit;

namespace PointMap.Tests
{
    public class PropertyReflectionHelperTests
    {
        private class Census
        {
            public string Code { get; set; }
            public int? Field1 { get; set; }
            /// <summary>
            /// A public field, not a property, used to show that field lambdas are refused.
            /// </summary>
            public int Count = 1;
        }

        private class SubCensus : Census
        {
        }

        [Fact]
        public void Names_and_types_columns_from_property_lambdas()
        {
            var census = new Census { Code = "E01", Field1 = 7 };

            Assert.Equal("Field1", PropertyReflectionHelper.GetPropertyName<Census, int?>(census, c => c.Field1));
            // For a nullable property, the reported type is the underlying one: int for int?.
            Assert.Equal(typeof(int), PropertyReflectionHelper.GetPropertyType<Census, int?>(census, c => c.Field1));
            Assert.Equal(typeof(string), PropertyReflectionHelper.GetPropertyType<Census, string>(census, c => c.Code));
            Assert.Equal("E01", PropertyReflectionHelper.GetPropValue(census, "Code"));
        }

        [Fact]
        public void Accepts_inherited_properties_and_rejects_fields_and_methods()
        {
            var sub = new SubCensus();

            Assert.Equal("Code", PropertyReflectionHelper.GetPropertyName<SubCensus, string>(sub, c => c.Code));
            // The Count field and the ToString call each throw ArgumentException, while an
            // inherited property is accepted.
            Assert.Throws<ArgumentException>(() => PropertyReflectionHelper.GetPropertyName<Census, int>(sub, c => c.Count));
            Assert.Throws<ArgumentException>(() => PropertyReflectionHelper.GetPropertyType<Census, string>(sub, c => c.ToString()));
        }
    }
}
