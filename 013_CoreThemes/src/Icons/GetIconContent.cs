/*
 * A markup extension that builds a new, non-focusable IconContent for the chosen icon each time
 * XAML asks for its value, passing on the Margin, Width and Height it was given.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Core.Themes.Icons
{
    [MarkupExtensionReturnType(typeof(ContentControl))]
    public class GetIconContent : MarkupExtension
    {
        public Thickness Margin { get; set; }

        /// <summary>
        /// NaN is WPF's value for automatic size, so an icon without a set Width or Height sizes
        /// itself.
        /// </summary>
        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        public IconEnum IconType { get; set; }
        public GetIconContent(IconEnum iconType)
        {
            IconType = iconType;
        }

        public GetIconContent()
        {
        }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new IconContent(IconType) { Focusable = false, Margin = Margin, Width = Width, Height = Height };
        }
    }
}
