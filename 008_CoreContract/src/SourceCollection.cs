/*
 * Keeps a project's data sources in an observable collection and funnels the change events of
 * sources and their sectors into a single ItemsChanged event. OnCollectionChanged attaches the
 * visibility and style handlers when sources arrive and detaches them when they leave. ClearItems
 * and OnDeserializedMethod do the same for the paths that name no items. The visibility handler
 * keeps a filterable source and its sectors in step before reporting. The derived views are
 * rebuilt from the current items on every read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Contract.Interfaces;
using PointMap.Memory;
using ThinkGeo.Core;

namespace Core.Contract
{
   [Serializable]
   public class SourceCollection : ObservableCollection<IDataSource>, INotifyPropertyChanged
   {
      public SourceCollection()
      {
      }

      /// <summary>
      /// Adds the items one at a time through Add, so that OnCollectionChanged runs for each one
      /// and attaches its handlers. A null collection throws on enumeration.
      /// </summary>
      public SourceCollection(IEnumerable<IDataSource> collection)
      {
         foreach (var source in collection)
            Add(source);
      }

      public ReadOnlyCollection<IStylable> StylableSources
      {
         get
         {
            var stylables = new Collection<IStylable>();

            // Builds a new read-only snapshot on each read. A filterable source with sectors
            // contributes its sectors in place of itself, any other IStylable source contributes
            // itself, and a source that is neither is left out. Example: source A with sectors a1
            // and a2, plus a stylable B, gives a1, a2, B.
            foreach (var ds in this)
            {
               if (ds is IFilterable && (ds as IFilterable).HasSectors)
               {
                  foreach (var sector in (ds as IFilterable).Sectors)
                     stylables.Add(sector);
               }
               else if (ds is IStylable)
                  stylables.Add(ds as IStylable);
            }

            return new ReadOnlyCollection<IStylable>(stylables);
         }
      }

      public string[] FilesInUse
      {
         get
         {
            // Concatenates the Files of every IFileSource in collection order. Duplicates across
            // sources are kept, and other sources add nothing.
            var filesInUse = new List<string>();
            foreach (var fs in this.Where(fs => fs as IFileSource != null))
               filesInUse.AddRange(((IFileSource)fs).Files);

            return filesInUse.ToArray();
         }
      }

      public RectangleShape Extent
      {
         get
         {
            // Both reading each source's Extent and combining the extents run inside the try, so
            // an exception from either gives null.
            try
            {
               return MapUtil.GetBoundingBoxOfItems(this.Select(cl => cl.Extent));
            }
            catch (Exception)
            {
               return null;
            }
         }
      }

      public void NotifyExtentChange()
      {
         // ToList takes a snapshot first, so a source that changes the collection in response does
         // not break the enumeration. Extent is announced after every source has been told.
         this.ToList().ForEach(s => s.NotifyExtentChange());
         RaisePropertyChanged(nameof(Extent));
      }

      private RectangleShape _currentExtent;

      public RectangleShape CurrentExtent
      {
         get
         {
            return _currentExtent;
         }
         set
         {
            // CurrentExtent is set from outside and is not derived from the sources. object.Equals
            // skips the notification when both values are null or equal under RectangleShape's
            // equality.
            if (Equals(_currentExtent, value))
               return;

            _currentExtent = value;
            RaisePropertyChanged(nameof(CurrentExtent));
         }
      }

      /// <summary>
      /// Subscribers are not serialized, so after deserialization the event is empty until
      /// listeners subscribe again.
      /// </summary>
      [field:NonSerialized]
      public event EventHandler<ItemsChangedEventArgs> ItemsChanged;

      private void OnItemStyleChanged(object sender, ItemsChangedEventArgs e)
      {
         // Passes the item's arguments on unchanged, with the collection as sender.
         RaiseItemsChanged(e);
      }

      private void OnItemVisibilityChanged(object sender, ItemsChangedEventArgs e)
      {
         var changedItem = sender as IMapVisual;
         var changedVisuals = new Collection<IMapVisual> { changedItem };

         // Check the object type to see if this is a DataSource or a Sector.
         if (changedItem is IFilterable item && item.HasSectors)
         {
            // Change all the sectors.
            foreach (var sector in item.Sectors)
               sector.IsVisible = changedItem.IsVisible;
         }
         else if (changedItem is Sector.Sector)
         {
            var typedSector = changedItem as Sector.Sector;
            // The parent's handler is detached while its IsVisible is set here, so the parent's
            // own VisibilityChanged cannot re-enter this method and push the sector's value onto
            // every sibling. It is attached again afterwards.
            typedSector.Parent.VisibilityChanged -= OnItemVisibilityChanged;

            // Showing a sector under a hidden parent shows the parent too, and adds the parent to
            // the reported visuals.
            if (!typedSector.Parent.IsVisible && changedItem.IsVisible)
            {
               typedSector.Parent.IsVisible = changedItem.IsVisible;
               changedVisuals.Add(typedSector.Parent);
            }

            // Example: a parent has sectors s1, s2 and s3, all visible. Hiding s3 leaves s1 and s2
            // visible, so the parent stays visible. Once s1 and s2 are hidden as well, all sectors
            // match and the parent is hidden.
            if (typedSector.Parent.Sectors.All(s => s.IsVisible == changedItem.IsVisible))
               typedSector.Parent.IsVisible = changedItem.IsVisible;

            typedSector.Parent.VisibilityChanged += OnItemVisibilityChanged;
         }

         // Every visibility change is reported as one Visibility event, whichever branch ran.
         var args = new ItemsChangedEventArgs(changedVisuals, ItemsChangedEventArgs.ChangeTypes.Visibility);
         RaiseItemsChanged(args);
      }

      public Collection<string> GetIds()
      {
         // Lists a filterable source's own Id followed by its sector Ids, and only the Id for any
         // other source. Example: S with sectors s1 and s2, plus a plain P, gives S, s1, s2, P.
         // Duplicates are not removed.
         var ids = new Collection<string>();
         foreach (var dataSource in this)
         {
            if (dataSource  is IFilterable && (dataSource as IFilterable).HasSectors)
            {
               ids.Add(dataSource.Id);
               foreach (var sector in (dataSource as IFilterable).Sectors)
               {
                  ids.Add(sector.Id);
               }
            }
            else
               ids.Add(dataSource.Id);
         }
         return ids;
      }

      /// <summary>
      /// Keeps the handler subscriptions in line with the collection's contents. Extent is
      /// announced before the base class raises CollectionChanged, and Memory.ReEvaluateWorkingSet
      /// runs after every action, Move and Reset included.
      /// </summary>
      protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
      {
         // Attach events for adding/removing from observe collection.
         switch (e.Action)
         {
            // When a new item is added
            case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
            case System.Collections.Specialized.NotifyCollectionChangedAction.Add:

               // If the object is IFilterable we need to watch the sectors.
               if (e.OldItems != null)
               {
                  // Only Replace arrives here with OldItems. Each replaced source is unhooked,
                  // along with its sectors, and a filterable one also has its Sectors list
                  // cleared.
                  foreach (object oldItem in e.OldItems)
                  {
                     if (oldItem is IFilterable && (oldItem as IFilterable).HasSectors)
                     {
                        foreach (var sector in (oldItem as IFilterable).Sectors)
                        {
                           sector.VisibilityChanged -= OnItemVisibilityChanged;
                           sector.StyleChanged -= OnItemStyleChanged;
                        }
                     }

                     (oldItem as IFilterable)?.Sectors.Clear();
                     ((IMapVisual)oldItem).VisibilityChanged -= OnItemVisibilityChanged;

                     if (oldItem is IStylable)
                        (oldItem as IStylable).StyleChanged -= OnItemStyleChanged;
                  }                  
               }

               // NewItems is set for both Add and Replace. Each new source gets the handlers, and
               // so does each of its sectors when it is filterable and has sectors.
               foreach (object newItem in e.NewItems)
               {
                  // If the object is IFilterable we need to watch the sectors.
                  if (newItem is IFilterable && (newItem as IFilterable).HasSectors)
                  {
                     foreach (var sector in (newItem as IFilterable).Sectors)
                     {
                        sector.VisibilityChanged += OnItemVisibilityChanged;
                        sector.StyleChanged += OnItemStyleChanged;
                     }
                  }

                  ((IMapVisual)newItem).VisibilityChanged += OnItemVisibilityChanged;
                  if (newItem is IStylable)
                     (newItem as IStylable).StyleChanged += OnItemStyleChanged;
               }

               break;

            case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
               // Removal detaches the same handlers but leaves the removed source's Sectors
               // untouched.
               foreach (object item in e.OldItems)
               {
                  // If the object is IFilterable we need to remove watching the sectors.
                  if (item is IFilterable && (item as IFilterable).HasSectors)
                  {
                     foreach (var sector in (item as IFilterable).Sectors)
                     {
                        sector.VisibilityChanged -= OnItemVisibilityChanged;
                        sector.StyleChanged -= OnItemStyleChanged;
                     }
                  }

                  if (item is IStylable)
                     (item as IStylable).StyleChanged -= OnItemStyleChanged;

                  ((IMapVisual)item).VisibilityChanged -= OnItemVisibilityChanged;
               }

               break;

            case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
            break;
         }

         RaisePropertyChanged(nameof(Extent));
         base.OnCollectionChanged(e);

         Memory.ReEvaluateWorkingSet();
      }

      /// <summary>
      /// Clear raises Reset, which names no old items, so the handlers are detached here as Remove
      /// detaches them; otherwise cleared sources would still raise ItemsChanged.
      /// </summary>
      protected override void ClearItems()
      {
         foreach (var item in this)
         {
            if (item is IFilterable filterable && filterable.HasSectors)
            {
               foreach (var sector in filterable.Sectors)
               {
                  sector.VisibilityChanged -= OnItemVisibilityChanged;
                  sector.StyleChanged -= OnItemStyleChanged;
               }
            }

            if (item is IStylable stylable)
               stylable.StyleChanged -= OnItemStyleChanged;

            item.VisibilityChanged -= OnItemVisibilityChanged;
         }

         // Called after the loop, because base.ClearItems empties the list before Reset reaches
         // OnCollectionChanged.
         base.ClearItems();
      }

      private void RaiseItemsChanged(ItemsChangedEventArgs args)
      {
         ItemsChanged?.Invoke(this, args);
      }

      [System.Runtime.Serialization.OnDeserialized]
      internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
      {
         foreach (var item in this)
         {
            if (item is IFilterable && (item as IFilterable).HasSectors)
            {
               foreach (var sector in (item as IFilterable).Sectors)
               {
                  sector.VisibilityChanged += OnItemVisibilityChanged;
                  sector.StyleChanged += OnItemStyleChanged;
               }
            }

            item.VisibilityChanged += OnItemVisibilityChanged;
            if (item is IStylable)
               (item as IStylable).StyleChanged += OnItemStyleChanged;
         }
      }

      /// <summary>
      /// This public event hides ObservableCollection's protected PropertyChanged, and listing
      /// INotifyPropertyChanged again maps the interface onto it. It is invoked only inside
      /// RaisePropertyChanged.
      /// </summary>
      [field:NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected virtual void RaisePropertyChanged(string propertyName)
      {
#pragma warning disable 0108
         // Copying to a local keeps the handler from turning null between the check and the call
         // if the last subscriber leaves in between.
         var handler = PropertyChanged;
#pragma warning restore 0108
         if (handler != null)
            handler(this, new PropertyChangedEventArgs(propertyName));
      }
   }
}
