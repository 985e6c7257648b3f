/*
 * Opens shapefiles as ThinkGeo feature layers and answers questions about them. Load is the shared
 * entry point: for read access it first makes sure an index file and a record id column exist,
 * then builds the layer, and falls back to a layer that does not require an index if either step
 * throws. Read layers also get a StreamLoading handler. GetFeature and HasRows go through Load,
 * open the layer, query it and close it. HasIdColumn and BuildRecordIdColumn both use the column
 * name held in Settings.Default.IndexColumnName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using Core.Common.Enumerations;
using Core.Contract.Exceptions;
using Core.Contract.Extensions;
using Core.Contract.Properties;
using ThinkGeo.Core;

namespace Core.Contract.Helpers
{
    /// <summary>
    /// ShapeFileHelper - used for some functions for shapefile.
    /// </summary>
    public static class ShapeFileHelper
    {
        /// <summary>
        /// Gets the features.
        /// </summary>
        /// <param name="shapeFilePath"></param>
        /// <returns></returns>
        public static List<Feature> GetFeature(string shapeFilePath)
        {
            // Load throws FileNotFoundException for a missing path before any layer is opened.
            ShapeFileFeatureLayer shapeFileFeatureLayer = Load(shapeFilePath, FileAccess.Read);
            shapeFileFeatureLayer.Open();

            // ToList materializes every feature, with all its attribute columns, while the layer
            // is still open, so the returned list does not depend on the layer after Close.
            List<Feature> features = shapeFileFeatureLayer.QueryTools.GetAllFeatures(ReturningColumnsType.AllColumns).ToList();
            shapeFileFeatureLayer.Close();

            return features;
        }

        /// <summary>
        /// Determines whether [has rows] [the specified file path].
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>
        ///   <c>true</c> if [has rows] [the specified file path]; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasRows(string filePath, string columnName)
        {
            bool hasRow = false;
            ShapeFileFeatureLayer shapeFileLayer = Load(filePath, FileAccess.Read);
            shapeFileLayer.Open();
            // The match ignores case, so a caller asking for "NAME" finds a column named "name".
            bool isKnownColumn = shapeFileLayer.QueryTools.GetColumns().Any(c => string.Equals(c.ColumnName, columnName, StringComparison.OrdinalIgnoreCase));
            shapeFileLayer.Close();
            // An unknown column returns false before any SQL is built, so the name is only placed
            // into the query when it matches an existing column.
            if (!isKnownColumn)
            {
                return false;
            }

            // For column Name and table name T this gives "Select Name from T where Name <> '' and
            // Name IS NOT NULL", so only rows whose value is neither empty nor null count.
            string strSQl = string.Format("Select {0} from {1} where {0} <> '' and {0} IS NOT NULL", columnName, shapeFileLayer.GetTableName());
            if (shapeFileLayer.ExecuteSelectQuery(strSQl).AsEnumerable().Any())
            {
                hasRow = true;
            }

            return hasRow;
        }

        /// <summary>
        /// Load a shapefile into memory.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="shapeFileReadWriteMode">The shape file read write mode.</param>
        /// <returns></returns>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public static ShapeFileFeatureLayer Load(string filePath, FileAccess shapeFileReadWriteMode)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException();
            }

            switch (shapeFileReadWriteMode)
            {
                case FileAccess.Read:
                    try
                    {
                        // DoNotRebuild leaves an existing index file as it is.
                        ShapeFileFeatureLayer.BuildIndexFile(filePath, BuildIndexMode.DoNotRebuild);
                        // HasIdColumn also returns false when the file cannot be opened, which
                        // leads here as well.
                        if (!HasIdColumn(filePath))
                        {
                            BuildRecordIdColumn(filePath, BuildRecordIdMode.DoNotRebuild);
                        }

                        // The index is required here because the index step above completed
                        // without throwing.
                        ShapeFileFeatureLayer shapeFileFeatureLayer = new ShapeFileFeatureLayer(filePath, shapeFileReadWriteMode)
                        {
                            RequireIndex = true
                        };
                        ((ShapeFileFeatureSource)shapeFileFeatureLayer.FeatureSource).StreamLoading += StreamLoading;
                        return shapeFileFeatureLayer;
                    }
                    catch (Exception)
                    {
                        // Any exception from the index or id-column steps lands here, including
                        // the CoreGenericException from BuildRecordIdColumn, and loading continues
                        // with a layer that does not require an index.
                        ShapeFileFeatureLayer shapeFileFeatureLayer = new ShapeFileFeatureLayer(filePath, shapeFileReadWriteMode)
                        {
                            RequireIndex = false
                        };
                        ((ShapeFileFeatureSource)shapeFileFeatureLayer.FeatureSource).StreamLoading += StreamLoading;
                        return shapeFileFeatureLayer;
                    }
                case FileAccess.ReadWrite:
                    // Read-write access builds the index with the library's default mode and skips
                    // the id column and the stream handler.
                    ShapeFileFeatureLayer.BuildIndexFile(filePath);

                    return new ShapeFileFeatureLayer(filePath, shapeFileReadWriteMode);
                default:
                    // Write and any other access mode return null.
                    return default;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="shapeFile">The shape file.</param>
        /// <returns></returns>
        public static VectorType GetType(ShapeFileType shapeFile)
        {
            // The M and Z variants map to the same VectorType as the plain type; every other
            // shapefile type gives Unknown.
            switch (shapeFile)
            {
                case ShapeFileType.Point:
                case ShapeFileType.PointM:
                case ShapeFileType.PointZ:
                    return VectorType.Point;
                case ShapeFileType.Polygon:
                case ShapeFileType.PolygonM:
                case ShapeFileType.PolygonZ:
                    return VectorType.Polygon;
                case ShapeFileType.Polyline:
                case ShapeFileType.PolylineM:
                case ShapeFileType.PolylineZ:
                    return VectorType.Line;
                default:
                    return VectorType.Unknown;
            }
        }

        /// <summary>
        /// Builds the record id column.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="buildRecordIdMode">The build record identifier mode.</param>
        /// <exception cref="Core.Contract.Exceptions.CoreGenericException">Selected Shape-file is a corrupted file.</exception>
        private static void BuildRecordIdColumn(string filePath, BuildRecordIdMode buildRecordIdMode)
        {
            try
            {
                // Uses the same settings column name that HasIdColumn compares against.
                ShapeFileFeatureLayer.BuildRecordIdColumn(filePath, Settings.Default.IndexColumnName,
                    buildRecordIdMode);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // An ArgumentOutOfRangeException from the library is reported as a corrupted file;
                // any other exception propagates unchanged.
                throw new CoreGenericException("Selected Shape-file is a corrupted file.", Edition.Enterprise, ex);
            }
        }

        /// <summary>
        /// Determines whether [has identifier column] [the specified identifier].
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        ///   <c>true</c> if [has identifier column] [the specified shape file]; otherwise, <c>false</c>.
        /// </returns>
        private static bool HasIdColumn(string filePath)
        {
            ShapeFileFeatureLayer shapeFileFeatureLayer = null;
            try
            {
                // The layer is built directly rather than through Load, because Load calls this
                // method.
                shapeFileFeatureLayer = new ShapeFileFeatureLayer(filePath, FileAccess.Read);
                shapeFileFeatureLayer.Open();
                // The comparison ignores case, since both names are lowered.
                return shapeFileFeatureLayer.QueryTools.GetColumns().Any(c => c.ColumnName.ToLower() == Settings.Default.IndexColumnName.ToLower());
            }
            catch
            {
                // Any failure to open the file or read its columns counts as having no id column.
                return false;
            }
            finally
            {
                // The null check covers a constructor that throws before the variable is assigned.
                shapeFileFeatureLayer?.Close();
            }
        }

        /// <summary>
        /// Streams the loading.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private static void StreamLoading(object sender, StreamLoadingEventArgs e)
        {
            // The alternate stream name is split into its folder and file name; if that file
            // exists, it is opened with the requested mode and access and FileShare.ReadWrite so
            // other handles can still open it, and otherwise the library's own stream is used.
            var dbFileName = Path.GetFileName(e.AlternateStreamName);
            var dbdirPath = Path.GetDirectoryName(e.AlternateStreamName);
            if (File.Exists(dbdirPath + "\\\\" + dbFileName))
            {
                e.AlternateStream = new FileStream(dbdirPath + "\\\\" + dbFileName, e.FileMode, e.ReadWriteMode, FileShare.ReadWrite);
            }
        }
    }
}
