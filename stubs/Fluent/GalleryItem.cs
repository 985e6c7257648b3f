// Stands in for Fluent.GalleryItem from the Fluent.Ribbon package (not served here): a plain
// selectable list item, giving GalleryItemAssist the IsSelected flag and the right-button event it uses.
using System.Windows.Controls;

namespace Fluent
{
    /// <summary>
    /// Item of a ribbon gallery; selection and mouse events come from <see cref="ListBoxItem"/>.
    /// </summary>
    public class GalleryItem : ListBoxItem
    {
    }
}
