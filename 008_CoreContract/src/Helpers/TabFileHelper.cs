using System;
using System.IO;
using Core.Common.Enumerations;
using Core.Contract.Exceptions;
using ThinkGeo.Core;
using PointShape = ThinkGeo.Core.PointShape;

namespace Core.Contract.Helpers
{
    /// <summary>
    /// TabFileHelper - used for some functions for tab file.
    /// </summary>
    public static class TabFileHelper
    {
        /// <summary>
        /// Load a tabfile into memory.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="tabFileReadWriteMode">The tab file read write mode.</param>
        /// <returns></returns>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public static TabFeatureLayer Load(string filePath, FileAccess tabFileReadWriteMode)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException();
            }

            //check if it's exist or not and if exist then just load else start to create one
            try
            {
                // An index that already exists is kept; any failure while building is wrapped with
                // the underlying message added.
                TabFeatureLayer.BuildIndexFile(filePath, BuildIndexMode.DoNotRebuild);
            }
            catch (Exception ex)
            {
                throw new CoreGenericException($"There is a problem to build index problem ({ex.Message}), please solve the problem and try to load again!", Edition.Enterprise, ex);
            }

            return new TabFeatureLayer(filePath, tabFileReadWriteMode);
        }

        /// <summary>
        /// Gets the FDO type.
        /// </summary>
        /// <param name="sourceFeatureLayer">The source feature layer.</param>
        /// <param name="extent">Extend.</param>
        /// <returns></returns>
        public static BaseShape GetFdoType(FeatureLayer sourceFeatureLayer, RectangleShape extent)
        {
            // The lookup assumes a feature with id "1"; when none is found, the returned feature
            // has a null Id instead of throwing.
            Feature feature = sourceFeatureLayer.QueryTools.GetFeatureById("1", ReturningColumnsType.NoColumns);
            if (feature.Id == null)
            {
                // Fallback takes the feature nearest the extent centre, for example (0,0)-(10,20)
                // gives (5,10). A layer with no features makes the [0] index throw.
                var center = new PointShape((extent.LowerLeftPoint.X + extent.UpperRightPoint.X) / 2, (extent.LowerLeftPoint.Y + extent.UpperRightPoint.Y) / 2);
                feature = sourceFeatureLayer.QueryTools.GetFeaturesNearestTo(center, GeographyUnit.Meter, 1, ReturningColumnsType.NoColumns)[0];
            }

            return feature.GetShape();
        }
    }
}
