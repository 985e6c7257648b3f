/*
 * A markup extension that gives the resource key string "Icon" plus the member name for an icon,
 * the same key format that IconContent uses. Its overridden ProvideValue ignores the base
 * StaticExtension member lookup.
 */
using System;
using System.Windows.Markup;

namespace Core.Themes.Icons
{
    [MarkupExtensionReturnType(typeof(string))]
    public class ResourceIconKey : StaticExtension
    {
        public IconEnum Icon { get; }

        public ResourceIconKey(IconEnum icon)
        {
            Icon = icon;
        }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return $"Icon{Icon}";
        }

    }
}
