using System;
using System.ComponentModel;

namespace PointMap.Helpers
{
    /// <summary>
    /// An item with a check box: IsSelected can be bound, and SelectionChanged tells the owner
    /// when it flips.
    /// </summary>
    [Serializable]
    public class SelectionItem<T> : INotifyPropertyChanged
    {
        private bool _isSelected;

        public SelectionItem()
        {
        }

        public SelectionItem(T item)
        {
            Item = item;
        }

        public SelectionItem(T item, int index)
            : this(item)
        {
            Index = index;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [field: NonSerialized]
        public event EventHandler SelectionChanged;

        public T Item { get; set; }

        /// <summary>
        /// Position given by the creator (0 when none).
        /// </summary>
        public int Index { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
