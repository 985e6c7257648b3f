using Core.Contract;
using Core.Contract.Extensions;
using Core.Contract.Params;
using ThinkGeo.Core;

namespace Core.Map.Overlays
{
    public partial class MeasureTrackInteractiveOverlay
    {
        /// <summary>
        /// Each tracked shape gets its measurement written into the "length" column that the label
        /// style reads; MeasurementChanged is raised for the last one. Points are not measured.
        /// </summary>
        private void UpdateTrackingFeature()
        {
            MeasurementChangedEventArgs lastMeasurement = null;
            foreach (var feature in TrackShapeLayer.InternalFeatures)
            {
                var measurement = Measure(feature);
                if (measurement == null) continue;
                feature.ColumnValues["length"] = measurement.ToMetricString(false);
                lastMeasurement = measurement;
            }

            if (lastMeasurement != null)
                MeasurementChanged?.Invoke(this, lastMeasurement);
        }

        /// <summary>
        /// Lines give a distance in meters, areas an area in square meters. With the web background
        /// on, the map is in the WMS projection, so the shape is first projected back to the
        /// project projection and measured there in meters.
        /// </summary>
        private MeasurementChangedEventArgs Measure(Feature feature)
        {
            var unit = _mapUnit;
            if (_wmsEnabled)
            {
                var args = new ProjectionArgs(ProjectionDefinitions.WmsProjectionId, _projectProjection);
                if (!args.DontNeedProjectionApply())
                {
                    feature = feature.Project(args);
                    unit = GeographyUnit.Meter;
                }
            }

            switch (feature.GetShape())
            {
                case LineBaseShape line:
                    return new MeasurementChangedEventArgs(line.GetLength(unit, DistanceUnit.Meter), MeasurementType.Distance);
                case AreaBaseShape area:
                    return new MeasurementChangedEventArgs(area.GetArea(unit, AreaUnit.SquareMeters), MeasurementType.Area);
                default:
                    return null;
            }
        }
    }
}
