// Stands in for ThinkGeo.Core's GeoCollection, Layer, FeatureLayer and InMemoryFeatureLayer. Layers
// are opened, closed and queried for real; drawing is not done.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ThinkGeo.Core
{
    /// <summary>
    /// A collection whose items may also carry a key; an item added without one gets a new GUID.
    /// </summary>
    public class GeoCollection<T> : Collection<T>
    {
        private readonly List<string> _keys = new List<string>();
        private string _nextKey;

        public T this[string key]
        {
            get
            {
                var index = _keys.IndexOf(key);
                if (index < 0)
                    throw new KeyNotFoundException(key);
                return this[index];
            }
        }

        public void Add(string key, T item)
        {
            Insert(Count, key, item);
        }

        public void Insert(int index, string key, T item)
        {
            if (Contains(key))
                throw new ArgumentException("An item with the same key has already been added: " + key);
            _nextKey = key;
            Insert(index, item);
        }

        public bool Contains(string key)
        {
            return _keys.Contains(key);
        }

        public bool Remove(string key)
        {
            var index = _keys.IndexOf(key);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        public void MoveTo(int fromIndex, int toIndex)
        {
            var key = _keys[fromIndex];
            var item = this[fromIndex];
            RemoveAt(fromIndex);
            Insert(toIndex, key, item);
        }

        public void MoveToTop(T item)
        {
            MoveTo(IndexOf(item), Count - 1);
        }

        public void MoveToBottom(string key)
        {
            MoveTo(_keys.IndexOf(key), 0);
        }

        protected override void InsertItem(int index, T item)
        {
            _keys.Insert(index, _nextKey ?? Guid.NewGuid().ToString());
            _nextKey = null;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            _keys.RemoveAt(index);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            _keys.Clear();
            base.ClearItems();
        }
    }

    public abstract class Layer
    {
        public bool IsVisible { get; set; } = true;

        public bool IsOpen { get; private set; }

        public void Open()
        {
            if (IsOpen)
                return;
            OpenCore();
            IsOpen = true;
        }

        public void Close()
        {
            if (!IsOpen)
                return;
            CloseCore();
            IsOpen = false;
        }

        public RectangleShape GetBoundingBox()
        {
            return GetBoundingBoxCore();
        }

        /// <summary>
        /// Runs the layer's DrawCore on the canvas; this stand-in's own layers draw nothing.
        /// </summary>
        public void Draw(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
        {
            // IsVisible is not checked in this stub, so DrawCore runs for a hidden layer too.
            // ThinkGeo draws nothing for a layer whose IsVisible is false.
            DrawCore(canvas, labelsInAllLayers);
        }

        protected virtual void OpenCore()
        {
        }

        protected virtual void CloseCore()
        {
        }

        protected virtual RectangleShape GetBoundingBoxCore()
        {
            throw new NotSupportedException(GetType().Name + " has no bounding box.");
        }

        protected virtual void DrawCore(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
        {
        }
    }

    public abstract class FeatureLayer : Layer
    {
        protected FeatureLayer()
        {
            QueryTools = new QueryTools(() => FeatureSource);
        }

        public FeatureSource FeatureSource { get; set; }

        public QueryTools QueryTools { get; }

        public ZoomLevelSet ZoomLevelSet { get; set; } = new ZoomLevelSet();

        public int MaxRecordsToDraw { get; set; }

        protected override void OpenCore()
        {
            FeatureSource.Open();
        }

        protected override void CloseCore()
        {
            FeatureSource.Close();
        }

        protected override RectangleShape GetBoundingBoxCore()
        {
            return FeatureSource.GetBoundingBox();
        }
    }

    public enum DrawingQuality
    {
        HighSpeed
    }

    public class InMemoryFeatureLayer : FeatureLayer
    {
        public InMemoryFeatureLayer()
            : this(null, null)
        {
        }

        public InMemoryFeatureLayer(IEnumerable<FeatureSourceColumn> featureSourceColumns, IEnumerable<Feature> features)
        {
            FeatureSource = new InMemoryFeatureSource(featureSourceColumns, features);
        }

        public GeoCollection<Feature> InternalFeatures
        {
            get { return ((InMemoryFeatureSource)FeatureSource).InternalFeatures; }
        }

        public Collection<FeatureSourceColumn> Columns
        {
            get { return ((InMemoryFeatureSource)FeatureSource).Columns; }
        }

        public DrawingQuality DrawingQuality { get; set; }

        /// <summary>
        /// Queries scan the features in memory, so there is no index to build.
        /// </summary>
        public void BuildIndex()
        {
        }
    }
}
