/*
 * A markup extension that hands back the Brush set on it, as given, so XAML can place an existing
 * brush object where a brush value is expected. It returns null if no brush was set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Converters;

namespace Core.Themes
{
    [MarkupExtensionReturnType(typeof(Brush))]
    [TypeConverter(typeof(BrushConverter))]
    [ValueSerializer(typeof(BrushValueSerializer))]
    [Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
    public class ReferenceBrushExtension : MarkupExtension
    {
        public Brush Brush { get; set; }

        public ReferenceBrushExtension()
        {
        }

        public ReferenceBrushExtension(Brush brush)
        {
            this.Brush = brush;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Brush;
        }
    }
}
