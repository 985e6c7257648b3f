using System.Windows;
using System.Windows.Media;

namespace PointMap.Wpf.Extensions
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Walks up the visual tree and returns the nearest ancestor of type <typeparamref name="T"/>,
        /// or null when there is none.
        /// </summary>
        public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
