/*
 * Attached properties for Fluent GalleryItem elements. IsSelectableOnRightClick is the only
 * property with a change callback, and that callback wires a right-button handler that selects the
 * item. IsOpened and OpenedItem only store values, and the code here never reads them itself.
 */
using System.Windows;
using Fluent;

namespace Core.Themes.Helper
{
    public static class GalleryItemAssist
    {
        public static readonly DependencyProperty IsSelectableOnRightClickProperty =
            DependencyProperty.RegisterAttached("IsSelectableOnRightClick", typeof (bool), typeof (GalleryItemAssist),
                new PropertyMetadata(false, (o, args) =>
                {
                    // The callback runs only when the value actually changes, so setting true
                    // again does not add a second handler.
                    var item = o as GalleryItem;
                    AttachRightClick((bool) args.NewValue, item);
                }));

        /// <summary>
        /// False unless set.
        /// </summary>
        public static readonly DependencyProperty IsOpenedProperty =
            DependencyProperty.RegisterAttached("IsOpened", typeof (bool), typeof (GalleryItemAssist),
                new PropertyMetadata(false));

        /// <summary>
        /// Holds any object and defaults to null.
        /// </summary>
        public static readonly DependencyProperty OpenedItemProperty =
            DependencyProperty.RegisterAttached("OpenedItem", typeof (object), typeof (GalleryItemAssist),
                new PropertyMetadata(null));

        public static bool GetIsSelectableOnRightClick(DependencyObject element)
        {
            return (bool) element.GetValue(IsSelectableOnRightClickProperty);
        }

        public static void SetIsSelectableOnRightClick(DependencyObject element, object value)
        {
            element.SetValue(IsSelectableOnRightClickProperty, value);
        }

        /// <summary>
        /// A handler is only added when isSelectable is true. Setting the value back to false does
        /// not detach an earlier handler, and each later switch to true adds another one. The
        /// preview event runs before the item's own mouse handling, so the item is selected first.
        /// </summary>
        public static void AttachRightClick(bool isSelectable, GalleryItem galleryItem)
        {
            if (isSelectable)
                galleryItem.PreviewMouseRightButtonDown += (sender, args) => { galleryItem.IsSelected = true; };
        }

        public static bool GetIsOpened(DependencyObject element)
        {
            return (bool) element.GetValue(IsOpenedProperty);
        }

        public static void SetIsOpened(DependencyObject element, bool value)
        {
            element.SetValue(IsOpenedProperty, value);
        }

        public static object GetOpenedItem(DependencyObject element)
        {
            return element.GetValue(OpenedItemProperty);
        }

        public static void SetOpenedItem(DependencyObject element, object value)
        {
            element.SetValue(OpenedItemProperty, value);
        }
    }
}
