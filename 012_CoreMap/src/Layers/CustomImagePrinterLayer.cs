/*
 * Draws the printer layer's image in world coordinates, centred on its bounding box and sized in
 * print points from the canvas's current scale.
 */
using System.Collections.ObjectModel;
using ThinkGeo.Core;

namespace Core.Map.Layers
{
    public class CustomImagePrinterLayer : ImagePrinterLayer
    {
        protected override void DrawCore(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
        {
            double pointsPerGeographyUnit = PrinterHelper.GetPointsPerGeographyUnit(canvas.MapUnit);
            // World width times points per map unit, divided by the current scale, gives the width
            // on paper; the height works the same way.
            float width = (float)(GetBoundingBox().Width * pointsPerGeographyUnit / canvas.CurrentScale);
            float height = (float)(GetBoundingBox().Height * pointsPerGeographyUnit / canvas.CurrentScale);

            canvas.DrawWorldImage(Image, GetBoundingBox().GetCenterPoint().X, GetBoundingBox().GetCenterPoint().Y, width, height, DrawingLevel.LevelOne, 0, 0, 0);
        }
    }
}
