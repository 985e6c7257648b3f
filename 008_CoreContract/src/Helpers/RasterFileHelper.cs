/*
 * Opens an image file as a ThinkGeo raster layer. Files ending in .tif or .tiff become
 * GeoTiffRasterLayer and all other files NativeImageRasterLayer. Load returns the layer already
 * opened, with its lower and upper thresholds reset.
 */
using System;
using System.IO;
using ThinkGeo.Core;

namespace Core.Contract.Helpers
{
    [Serializable]
    public static class RasterFileHelper
    {
        public static RasterLayer Load(string filePath)
        {
            // A missing file stops here with a FileNotFoundException that carries no message or
            // file name.
            if (!File.Exists(filePath))
                throw new FileNotFoundException();

            var rasterLayer = OpenAsNativeImageRasterLayer(filePath);
            rasterLayer.LowerThreshold = 0;
            rasterLayer.UpperThreshold = double.MaxValue;
            return rasterLayer;
        }

        private static bool IsTiffWithTFW(string selectedFile)
        {
            var filePath = Path.GetDirectoryName(selectedFile);
            var fileName = Path.GetFileNameWithoutExtension(selectedFile);
            var extension = Path.GetExtension(selectedFile).ToLower();
            // The world file extension keeps the dot, the first letter and the last letter of the
            // extension and adds "w". So "map.tif" gives "map.tfw", and "map.tiff" also gives
            // "map.tfw".
            var worldFileName = fileName + string.Format("{0}{1}{2}w", extension[0], extension[1], extension[extension.Length - 1]);
            return IsTiffFile(selectedFile) && File.Exists(Path.Combine(filePath, worldFileName));
        }

        private static bool IsTiffFile(string filePath)
        {
            // The extension is lower-cased first, so "A.TIF" and "a.tiff" both count as TIFF.
            var ext = Path.GetExtension(filePath).ToLower();
            return ext == ".tif" || ext == ".tiff";
        }

        private static RasterLayer OpenAsNativeImageRasterLayer(string filePath)
        {
            RasterLayer tileOverlay;
            if (IsTiffFile(filePath))
            {
                tileOverlay = new GeoTiffRasterLayer(filePath);
            }
            else
            {
                tileOverlay = new NativeImageRasterLayer(filePath);
            }
            // Open is called here, so Load hands back a layer that is already open.
            tileOverlay.Open();
            return tileOverlay;
        }
    }
}
