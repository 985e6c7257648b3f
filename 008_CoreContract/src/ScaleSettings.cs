/*
 * Holds a collection of named scale values and the selected zoom level item. Both sit behind
 * setters that return on an equal value, otherwise store it and call RaisePropertyChanged. The
 * nested ScaleItem and ZoomLevelItem types are plain mutable holders with no change notification
 * of their own.
 */
using System;
using System.Collections.ObjectModel;
using Core.Common.Enumerations;
using Core.Common.Mvvm;

namespace Core.Contract
{
    [Serializable]
    public class ScaleSettings : DataErrorInfoBase
    {
        #region Nested Types

        /// <summary>
        ///     Scale Item
        /// </summary>
        public class ScaleItem
        {
            #region Public Properties

            public string LevelName { get; set; }
            public double Value { get; set; }

            #endregion
        }

        /// <summary>
        ///     Zoom Level Item
        /// </summary>
        public class ZoomLevelItem
        {
            #region Constructors

            /// <summary>
            /// Chains to the empty parameterless constructor, then sets both properties.
            /// </summary>
            public ZoomLevelItem(ZoomLevel zoomLevel, double upperValue) : this()
            {
                UpperValue = upperValue;
                ZoomLevel = zoomLevel;
            }

            public ZoomLevelItem()
            {
            }

            #endregion

            #region Public Properties

            public double UpperValue { get; set; }
            public ZoomLevel ZoomLevel { get; set; }

            #endregion
        }

        #endregion

        #region Privates

        private ZoomLevelItem _selectedZoomLevelItem;
        private ObservableCollection<ScaleItem> _scales;

        #endregion

        #region Constructor

        public ScaleSettings()
        {
            // Starts with an empty collection rather than null.
            Scales = new ObservableCollection<ScaleItem>();
        }

        #endregion

        #region Public Properties

        public ObservableCollection<ScaleItem> Scales
        {
            get { return _scales; }
            set
            {
                // ObservableCollection does not override Equals, so only assigning a different
                // instance notifies. Item additions and removals surface through the collection's
                // own CollectionChanged instead.
                if (Equals(Scales, value))
                    return;
                _scales = value;
                RaisePropertyChanged(nameof(Scales));
            }
        }

        public ZoomLevelItem SelectedZoomLevelItem
        {
            get { return _selectedZoomLevelItem; }
            set
            {
                // ZoomLevelItem does not override Equals, so a new instance with the same
                // ZoomLevel and UpperValue still counts as a change.
                if (Equals(_selectedZoomLevelItem, value))
                    return;
                _selectedZoomLevelItem = value;
                RaisePropertyChanged(nameof(SelectedZoomLevelItem));
            }
        }

        #endregion
    }
}
