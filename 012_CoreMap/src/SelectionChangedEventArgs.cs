/*
 * Event data carrying the newly selected features and a flag for showing a popup, which stays
 * false with the one-argument constructor.
 */
using System;
using Core.Contract;

namespace Core.Map
{
    public class SelectionChangedEventArgs : System.EventArgs
    {
        public SelectionChangedEventArgs(FeatureCollection selectedFeatures)
        {
            SelectedFeatures = selectedFeatures;
        }

        public SelectionChangedEventArgs(FeatureCollection selectedFeatures, bool showPopup)
            : this(selectedFeatures)
        {
            ShowPopup = showPopup;
        }

        public FeatureCollection SelectedFeatures { get; set; }

        public bool ShowPopup { get; set; }
    }
}
