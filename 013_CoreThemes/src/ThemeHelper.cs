/*
 * ThemeHelper tracks the current theme and raises OnThemeChanging and then OnThemeChanged when it
 * changes. Each ThemeCore dictionary subscribes to OnThemeChanging in its constructor and rebuilds
 * its merged dictionaries when the event fires. The generic dictionary stays in place and the
 * dictionary for the new theme is appended. The theme's NonDefaultBrushes entries are copied into
 * the shared NonDefaultBrush dictionary that BackgroundModeAssist merges into elements. Setting
 * ThemeCore.Theme either rebuilds only that instance, when the theme is already current, or sets
 * the global theme, which rebuilds every subscribed instance.
 */
using System;
using System.Linq;
using System.Windows;

namespace Core.Themes
{
    public static class ThemeHelper
    {
        /// <summary>
        /// Null until a theme is first set.
        /// </summary>
        public static ThemeEnum? CurrentTheme { get; private set; }

        public static void SetAsTheme(this ThemeEnum theme)
        {
            // Setting the theme that is already current raises no events.
            if (CurrentTheme == theme) return;

            CurrentTheme = theme;
            // Changing runs before Changed, so ThemeCore dictionaries are rebuilt before
            // OnThemeChanged handlers run.
            OnThemeChanging?.Invoke(null, theme);
            OnThemeChanged?.Invoke(null, theme);
        }

        public static event EventHandler<ThemeEnum> OnThemeChanging;

        public static event EventHandler<ThemeEnum> OnThemeChanged;

        /// <summary>
        /// One dictionary shared by all elements, filled again on every theme change.
        /// </summary>
        public static ResourceDictionary NonDefaultBrush { get; set; } = new ResourceDictionary();
    }

    public class ThemeCore : ResourceDictionary
    {
        private ThemeEnum? _theme;

        public ThemeCore()
        {
            ThemeHelper.OnThemeChanging += ThemeHelper_OnThemeChanging;
        }

        private void ThemeHelper_OnThemeChanging(object sender, ThemeEnum e)
        {
            if (!MergedDictionaries.Any(r => r.Source.ToString().Contains("Theme.Generic.xaml")))
                MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("pack://application:,,,/Core.Themes;component/Theme.Generic.xaml")
                });
            
            // Keeps only the entry at index 0, which is assumed to be the generic dictionary.
            // Every other entry, including the previous theme's dictionary, is dropped.
            while (MergedDictionaries.Count>1)
            {
                MergedDictionaries.RemoveAt(1);
            }

            var resourceDictionary = GetResourceDictionaries(e);

            ThemeHelper.NonDefaultBrush.Clear();
            // Single requires exactly one merged dictionary whose Source contains
            // NonDefaultBrushes.xaml; zero or several matches throw InvalidOperationException.
            var resourceDictionary2 = resourceDictionary.MergedDictionaries.Single(r => r.Source.ToString().Contains("NonDefaultBrushes.xaml"));
            // Only string keys are copied, in sorted order, from a snapshot list.
            foreach (var item in resourceDictionary2.Keys.OfType<string>().OrderBy(s => s).ToList())
            {
                // Keys are renamed, so "FooDarkPartBrush" is stored as "FooLightPartBrush". Two
                // source keys that map to the same name make Add throw.
                ThemeHelper.NonDefaultBrush.Add(item.Replace("DarkPart", "LightPart"), resourceDictionary2[item]);
            }

            // Added last, so that in WPF lookup its keys take precedence over the generic
            // dictionary's.
            MergedDictionaries.Add(resourceDictionary);
        }

        public ThemeEnum? Theme
        {
            get => _theme;
            set
            {
                if (_theme == value) return;
                _theme = value;
                if (_theme.HasValue)
                {
                    // When the theme is already current no global event would fire, so this
                    // instance is rebuilt directly.
                    if (ThemeHelper.CurrentTheme == _theme.Value)
                        ThemeHelper_OnThemeChanging(this, _theme.Value);
                    else
                        ThemeHelper.SetAsTheme(_theme.Value);
                }
            }
        }

        private ResourceDictionary GetResourceDictionaries(ThemeEnum theme)
        {
            var rd = new ResourceDictionary();
            switch (theme)
            {
                case ThemeEnum.Light:
                    rd.Source = new Uri("pack://application:,,,/Core.Themes;component/Theme.Light.xaml");
                    break;
                case ThemeEnum.Dark:
                    rd.Source = new Uri("pack://application:,,,/Core.Themes;component/Theme.Dark.xaml");
                    break;
                case ThemeEnum.HighContrast:
                    rd.Source = new Uri("pack://application:,,,/Core.Themes;component/Theme.HighContrast.xaml");
                    break;
                default:
                    // Enum values other than Light, Dark and HighContrast throw.
                    throw new ArgumentOutOfRangeException(nameof(theme), theme, null);
            }

            return rd;
        }
    }
}
