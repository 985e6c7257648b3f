/*
 * Carries the payload of an items-changed notification: the map visuals affected and whether their
 * visibility or their style changed. The constructor only stores both values.
 */
using System.Collections.Generic;
using Core.Contract.Interfaces;

namespace Core.Contract
{
   public class ItemsChangedEventArgs : System.EventArgs
   {
      public enum ChangeTypes
      {
         Visibility,
         Style
      }

      public ChangeTypes ChangeType { get; set; }
      public IEnumerable<IMapVisual> AffectedVisuals { get; set; }

      public ItemsChangedEventArgs(IEnumerable<IMapVisual> affectedVisuals, ChangeTypes changeType)
      {
         AffectedVisuals = affectedVisuals;
         ChangeType = changeType;
      }
   }
}
