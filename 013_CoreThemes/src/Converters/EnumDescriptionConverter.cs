/*
 * Converts an enum value into display text: the text of its DescriptionAttribute if the member has
 * one, otherwise the member name. Non-enum input gives null.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace Core.Themes.Converters
{
    public class EnumDescriptionConverter : IValueConverter
    {
        private string GetEnumDescription(Enum enumObj)
        {
            if (enumObj == null)
            {
                return string.Empty;
            }

            // Looks up the field with the same name as the value. A value with no single matching
            // field, such as a combined flags value, gets null here through ?. and falls back to
            // the name.
            var descriptionAttribute = enumObj.GetType()
                .GetField(enumObj.ToString())
                ?.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (descriptionAttribute == null || descriptionAttribute.Length == 0)
            {
                return enumObj.ToString();
            }

            // When several description attributes are present, only the first is used.
            return (descriptionAttribute[0] as DescriptionAttribute).Description;
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Enum enumValue))
                return null;

            var description = GetEnumDescription(enumValue);

            // An empty description also falls back to the member name.
            if (string.IsNullOrEmpty(description))
                return enumValue.ToString();

            return description;

        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no reverse conversion, and an empty string is always returned.
            return string.Empty;
        }
    }
}
