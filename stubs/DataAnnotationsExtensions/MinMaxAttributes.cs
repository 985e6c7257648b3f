// Stands in for DataAnnotationsExtensions' MinAttribute and MaxAttribute: a value (any number, or
// text that parses as one) must be at least Min / at most Max; null passes, as with [Range].
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace DataAnnotationsExtensions
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class MinAttribute : ValidationAttribute
    {
        public MinAttribute(int min)
            : base("The field {0} must be greater than or equal to {1}.")
        {
            Min = min;
        }

        public double Min { get; private set; }

        public override string FormatErrorMessage(string name)
        {
            return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, Min);
        }

        public override bool IsValid(object value)
        {
            return value == null || Number.Of(value) >= Min;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class MaxAttribute : ValidationAttribute
    {
        public MaxAttribute(int max)
            : base("The field {0} must be less than or equal to {1}.")
        {
            Max = max;
        }

        public double Max { get; private set; }

        public override string FormatErrorMessage(string name)
        {
            return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, Max);
        }

        public override bool IsValid(object value)
        {
            return value == null || Number.Of(value) <= Max;
        }
    }

    internal static class Number
    {
        /// <summary>
        /// The value as a double; NaN (which fails both rules) when it is no number.
        /// </summary>
        public static double Of(object value)
        {
            try
            {
                return Convert.ToDouble(value, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return double.NaN;
            }
        }
    }
}
