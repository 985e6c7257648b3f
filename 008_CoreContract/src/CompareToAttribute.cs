/*
 * Validation attribute that compares two properties of the validated object, both named in the
 * constructor, with IComparable.CompareTo, and passes when the result fits the chosen operation.
 * IsValid reads both values by reflection, so the attribute judges the whole object rather than a
 * single property's value.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Core.Contract
{
    public class CompareToAttribute : ValidationAttribute
    {
        #region Fields

        private readonly string _comparisionPropertyName1;
        private readonly string _comparisionPropertyName2;
        private readonly CompareToOperation _operation;

        #endregion Fields

        #region Constructors

        //Constructor
        public CompareToAttribute(CompareToOperation operation, string comparisonPropertyName1, string comparisonPropertyName2)
        {
            _operation = operation;
            _comparisionPropertyName1 = comparisonPropertyName1;
            _comparisionPropertyName2 = comparisonPropertyName2;
        }

        #endregion Constructors

        #region Methods

        //Override IsValid
        public override bool IsValid(object value)
        {
            //Get Value of the current Property
            var currentValue = GetComparablePropertyValue(value, _comparisionPropertyName1);
            var comparisonValue = GetComparablePropertyValue(value, _comparisionPropertyName2);
            // Two nulls (each property missing, null or not comparable) pass for every operation,
            // including LessThan.
            if (currentValue == null && comparisonValue == null)
            {
                return true;
            }

            // Exactly one null fails whatever the operation.
            if (currentValue == null || comparisonValue == null)
            {
                return false;
            }

            // Example: LessThan with the first property 3 and the second 5 gives -1 and passes,
            // while 5 and 3 gives a positive result and fails. For built-in types such as int, a
            // second value of another type makes CompareTo throw.
            var result = currentValue.CompareTo(comparisonValue);
            switch (_operation)
            {
                case CompareToOperation.LessThan:
                    return result < 0;

                case CompareToOperation.EqualTo:
                    return result == 0;

                case CompareToOperation.GreaterThan:
                    return result > 0;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns null when the object is null, has no public property of that name, or holds a
        /// value that is not IComparable.
        /// </summary>
        private static IComparable GetComparablePropertyValue(object obj, string propertyName)
        {
            if (obj == null)
            {
                return null;
            }

            var propertyInfo = obj.GetType().GetProperty(propertyName);
            if (propertyInfo == null)
            {
                return null;
            }

            return propertyInfo.GetValue(obj, null) as IComparable;
        }

        #endregion Methods
    }
}
