/*
 * Holds a tiling flag, one Style and a get-only List<Style>. A List raises no change notifications
 * of its own, so RaiseStyleChanged lets callers fire StyleChanged after editing the styles.
 */
using Core.Contract.Styles;
using System;
using System.Collections.Generic;

namespace Core.Contract.Interfaces
{
    public interface IStylable
    {
        bool IsTiling { get; set; }

        Style Style { get; set; }

        List<Style> Styles { get; }

        event EventHandler<ItemsChangedEventArgs> StyleChanged;

        void RaiseStyleChanged(ItemsChangedEventArgs args);
    }
}
