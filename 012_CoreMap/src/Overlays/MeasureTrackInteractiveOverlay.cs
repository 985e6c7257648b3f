/*
 * A track overlay for measuring on the map, with one style for the tracked shapes and
 * unit-formatted results. The constructor opens the track layer, adds a column and installs the
 * style set from GetZoomLevelSet. Each DrawCore calls UpdateTrackingFeature before the base draw.
 * MeasurementChangedEventArgs holds an amount in meters, or square meters for areas. It formats
 * that amount as metric or imperial text and switches to km, km², mi or mi² only when asked to
 * convert and the amount exceeds one such unit.
 */
using System.Windows;
using Core.Contract.Extensions;
using Core.Contract.Properties;
using Core.Map.MapElement;
using Core.Service.Styles;
using ThinkGeo.Core;

namespace Core.Map.Overlays
{
    public partial class MeasureTrackInteractiveOverlay : TrackInteractiveOverlay
    {
        private readonly GeographyUnit _mapUnit;
        private readonly int _projectProjection;
        private readonly bool _wmsEnabled;

        public MeasureTrackInteractiveOverlay(GeographyUnit mapUnit, bool wmsEnabled = false, int projectProjection = 0)
        {
            _mapUnit = mapUnit;
            _wmsEnabled = wmsEnabled;
            _projectProjection = projectProjection;
            TrackShapeLayer.Open();
            TrackShapeLayer.Columns.Add(new FeatureSourceColumn("templength"));
            TrackShapeLayer.ZoomLevelSet = GetZoomLevelSet();
        }

        #region Delegates

        public delegate void MeasurementChangedEventHandler(object sender, MeasurementChangedEventArgs args);

        #endregion

        #region Events

        public event MeasurementChangedEventHandler MeasurementChanged;

        #endregion

        #region Methods

        protected override void DrawCore(RectangleShape targetExtent, OverlayRefreshType refreshType)
        {
            // Runs before the base draw so that changes made by UpdateTrackingFeature are part of
            // what is rendered.
            UpdateTrackingFeature();
            base.DrawCore(targetExtent, refreshType);
        }

        /// <summary>
        /// Builds a new set on each call and reads the measurement color setting at that time. The
        /// style on ZoomLevel01 is extended through Level20, so zoom levels 1 to 20 share it.
        /// </summary>
        public ZoomLevelSet GetZoomLevelSet()
        {
            ZoomLevelSet zoomLevelSet = new ZoomLevelSet();

            GeoColor selectionColor = StyleHelper.GetColor(Settings.Default.MeasurementColor).ToGeoColor();
            // A 6-pixel line without round caps; areas are filled with the same color.
            LineStyle simpleLineStyle = LineStyle.CreateSimpleLineStyle(selectionColor, 6, false);
            AreaStyle areaStyle = AreaStyle.CreateSimpleAreaStyle(selectionColor);

            // Labels come from the feature's "length" value, in bold black Arial 10 on a white
            // mask.
            TextStyle textStyle = TextStyle.CreateMaskTextStyle("length", "Arial", 10, DrawingFontStyles.Bold, GeoColors.Black, GeoColors.White);
            // Keeps labels on lines horizontal instead of following the line's direction.
            textStyle.ForceHorizontalLabelForLine = true;

            zoomLevelSet.ZoomLevel01.DefaultLineStyle = simpleLineStyle;
            zoomLevelSet.ZoomLevel01.DefaultAreaStyle = areaStyle;
            zoomLevelSet.ZoomLevel01.DefaultTextStyle = textStyle;
            zoomLevelSet.ZoomLevel01.ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20;
            return zoomLevelSet;
        }
        #endregion
    }
    #region EventArgs

    public class MeasurementChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Both formatters assume the amount is in meters for distances and square meters for
        /// areas.
        /// </summary>
        public MeasurementChangedEventArgs(double amount, MeasurementType measurementType)
        {
            MetersAmount = amount;
            this.MeasurementType = measurementType;
        }

        public Size BoundingBox { get; set; }

        public double MetersAmount { get; private set; }

        public MeasurementType MeasurementType { get; private set; }

        /// <summary>
        /// With convert true, lengths above 1000 m switch to km and areas above 1,000,000 m² switch
        /// to km²; smaller amounts stay in m or m². Example: 2500 m gives "2.50 km".
        /// </summary>
        public string ToMetricString(bool convert)
        {
            if (convert)
            {
                // Areas use a 1,000,000 m² threshold, matching the divisor to km².
                if (MeasurementType == MeasurementType.Area ? MetersAmount > 1000000 : MetersAmount > 1000)
                {
                    if (MeasurementType == MeasurementType.Area)
                    {
                        return string.Format("{0:n2}", System.Math.Round((MetersAmount / 1000000), 2)) + " km²";
                    }
                    return string.Format("{0:n2}", System.Math.Round((MetersAmount / 1000), 2)) + " km";
                }
            }
            // The n0 format drops decimals and adds group separators: 1234.56 m shows as "1,235
            // m". An amount of exactly 1000 m also stays "1,000 m", because the test is strictly
            // greater.
            return string.Format("{0:n0}", System.Math.Round(MetersAmount, 2)) + (MeasurementType == MeasurementType.Area ? " m²" : " m");
        }

        public string ToImperialString(bool convert)
        {
            const double feetPerMeter = 3.2808399;
            const double feetPerMile = 5280;
            var isArea = MeasurementType == MeasurementType.Area;
            // Areas use the squared factor, so 1 m² is about 10.764 ft².
            var feetAmount = isArea ? MetersAmount * feetPerMeter * feetPerMeter : MetersAmount * feetPerMeter;
            // A square mile is 5280² = 27,878,400 ft².
            var feetPerUnit = isArea ? feetPerMile * feetPerMile : feetPerMile;
            // Switches to miles only above one mile (or square mile); 2000 m is about 6562 ft,
            // shown as "1.24 mi".
            if (convert && feetAmount > feetPerUnit)
            {
                // Area example: 3,000,000 m² is about 32,291,730 ft², and dividing by 27,878,400
                // gives "1.16 mi²".
                return string.Format("{0:n2}", System.Math.Round(feetAmount / feetPerUnit, 2)) + (isArea ? " mi²" : " mi");
            }
            // Example: 100 m is 328.08 ft, shown as "328 ft".
            return string.Format("{0:n0}", System.Math.Round(feetAmount, 2)) + (isArea ? " ft²" : " ft");
        }
    }

    #endregion
}
