/*
 * Defines an attached "Id" property that can hold any object and defaults to null, with its get
 * and set accessors. The property only stores the value, and nothing in this class reacts when it
 * changes.
 */
using System.Windows;

namespace Core.Themes.Controls
{
    public class DialogHostHelper
    {
        public static readonly DependencyProperty IdProperty =
            DependencyProperty.RegisterAttached("Id",
                typeof(object), typeof(DialogHostHelper), new PropertyMetadata(null));

        /// <summary>
        /// The element is not checked for null, and the analyzer rule that asks for that check is
        /// suppressed here.
        /// </summary>
        public static void SetId([System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "This class is designed to be used to get to it's methods this way")]
            DependencyObject element, object value)
        {
            element.SetValue(IdProperty, value);
        }

        public static object GetId([System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "This class is designed to be used to get to it's methods this way")]
            DependencyObject element)
        {
            return element.GetValue(IdProperty);
        }
    }
}
