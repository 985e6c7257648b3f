/*
 * Base for map elements whose visibility is toggled through IsVisible. Subclasses implement Show
 * and Hide against the MapControl they are given.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight;

namespace Core.Map.MapElement
{
    public abstract class MapElement : ObservableObject
    {
        private bool _isVisible;

        protected MapElement(MapControl mapControl)
        {
            this.MapControl = mapControl;
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // _isVisible starts false, so assigning false to a new element calls neither Hide
                // nor Show.
                if (value == _isVisible) return;
                _isVisible = value;
                // Subscribers are notified before Show or Hide runs.
                RaisePropertyChanged(() => IsVisible);

                if (_isVisible)
                    Show();
                else
                {
                    Hide();
                }
            }
        }

        public MapControl MapControl { get; set; }

        public abstract void Show();

        public abstract void Hide();
    }
}
