/*
 * A control that draws an icon by swapping in a ControlTemplate. Changing Icon calls
 * SetControlTemplate, which builds the key "Icon" plus the enum member name and looks it up in one
 * icon dictionary. That dictionary is loaded from Icons.xaml the first time it is used and then
 * shared by every instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Core.Themes.Icons
{
    public class IconContent : ContentControl
    {
        public IconEnum Icon
        {
            get { return (IconEnum)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(IconEnum), typeof(IconContent), new PropertyMetadata(IconEnum.Null, (o, args) =>
            {
                var iconContent = o as IconContent;
                // The change callback is how the template gets updated, including when the
                // constructor sets Icon.
                iconContent?.SetControlTemplate();
            }));

        private static ResourceDictionary _iconResourceDirectory;

        /// <summary>
        /// The dictionary is created on first access and reused after that.
        /// </summary>
        public static ResourceDictionary IconResourceDirectory =>
            _iconResourceDirectory ?? (_iconResourceDirectory = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/Core.Themes;component/Icons/Icons.xaml")
            });

        public IconContent(IconEnum icon)
        {
            Focusable = false;
            Icon = icon;
        }

        public IconContent()
        {
            Focusable = false;
        }

        public void SetControlTemplate()
        {
            // The Null member leaves the current template in place.
            if (Icon == IconEnum.Null) return;
            // For a member named X the key is "IconX".
            var key = $"Icon{Icon}";
            if (!IconResourceDirectory.Contains(key))
            {
                // A member without a matching key throws instead of leaving the icon blank.
                throw new Exception($"There is no key with {key} in Icons.xaml" + Environment.NewLine +
                                    @"Note that we use name convention in Getting Icon from resources");
            }

            // The template becomes null if the key points to a resource that is not a
            // ControlTemplate.
            Template = IconResourceDirectory[$"Icon{Icon}"] as ControlTemplate;
        }
    }
}
