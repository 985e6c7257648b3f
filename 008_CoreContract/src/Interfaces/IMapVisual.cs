/*
 * Map item state inherited by IDataSource: a string id and name, a ThinkGeo RectangleShape extent,
 * visibility with its change event, and drawing progress.
 */
using System;
using ThinkGeo.Core;

namespace Core.Contract.Interfaces
{
    public interface IMapVisual
    {
        string Id { get; set; }

        string DisplayName { get; set; }

        RectangleShape Extent { get; set; }

        bool IsVisible { get; set; }

        int DrawingProgress { get; set; }

        event EventHandler<ItemsChangedEventArgs> VisibilityChanged;
    }
}
