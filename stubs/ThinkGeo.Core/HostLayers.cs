// Stands in for ThinkGeo.Core's layers over hosts this machine lacks: raster images (GeoTIFF and
// other images, which need an image decoder), MapInfo TAB files (no reader is served) and SQL Server
// tables (a database server). They can be built and configured; reading them throws
// NotSupportedException.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace ThinkGeo.Core
{
    public enum DatabaseConnectionMode
    {
        Pooled,
        Persistent
    }

    /// <summary>
    /// The image source of a raster layer, holding its projection converter.
    /// </summary>
    public class RasterImageSource
    {
        public ProjectionConverter ProjectionConverter { get; set; }
    }

    public abstract class RasterLayer : Layer
    {
        private readonly string _imagePathFilename;

        protected RasterLayer(string imagePathFilename)
        {
            _imagePathFilename = imagePathFilename;
        }

        public RasterImageSource ImageSource { get; } = new RasterImageSource();

        public double LowerThreshold { get; set; }

        public double UpperThreshold { get; set; }

        protected override void OpenCore()
        {
            if (!File.Exists(_imagePathFilename))
                throw new FileNotFoundException(null, _imagePathFilename);
        }

        protected override RectangleShape GetBoundingBoxCore()
        {
            throw new NotSupportedException("Reading raster images needs an image decoder this stand-in does not have: " + _imagePathFilename);
        }
    }

    public class GeoTiffRasterLayer : RasterLayer
    {
        public GeoTiffRasterLayer(string imagePathFilename)
            : base(imagePathFilename)
        {
        }
    }

    public class NativeImageRasterLayer : RasterLayer
    {
        public NativeImageRasterLayer(string imagePathFilename)
            : base(imagePathFilename)
        {
        }
    }

    public class TabFeatureLayer : FeatureLayer
    {
        /// <summary>
        /// readWriteMode is ignored in this stub. In ThinkGeo it sets whether the TAB file is
        /// opened for reading or for writing.
        /// </summary>
        public TabFeatureLayer(string tabPathFilename, FileAccess readWriteMode)
        {
            FeatureSource = new TabFeatureSource(tabPathFilename);
        }

        /// <summary>
        /// Nothing is indexed; the file must exist.
        /// </summary>
        public static void BuildIndexFile(string tabPathFilename, BuildIndexMode buildIndexMode)
        {
            if (!File.Exists(tabPathFilename))
                throw new FileNotFoundException(null, tabPathFilename);
        }

        private class TabFeatureSource : FeatureSource
        {
            private readonly string _tabPathFilename;

            public TabFeatureSource(string tabPathFilename)
            {
                _tabPathFilename = tabPathFilename;
            }

            protected override void OpenCore()
            {
                throw new NotSupportedException("MapInfo TAB files cannot be read by this stand-in: " + _tabPathFilename);
            }

            protected override Collection<FeatureSourceColumn> GetColumnsCore()
            {
                throw new NotSupportedException();
            }

            protected override IEnumerable<Feature> GetAllFeaturesCore()
            {
                throw new NotSupportedException();
            }
        }
    }

    public class SqlServerFeatureLayer : FeatureLayer
    {
        public SqlServerFeatureLayer(string connectionString, string tableName, string featureIdColumn, int srid, DatabaseConnectionMode databaseConnectionMode)
        {
            FeatureSource = new SqlServerFeatureSource(connectionString, tableName, featureIdColumn, srid, databaseConnectionMode);
        }

        public string WhereClause
        {
            get { return ((SqlServerFeatureSource)FeatureSource).WhereClause; }
            set { ((SqlServerFeatureSource)FeatureSource).WhereClause = value; }
        }

        public string CustomGeometryColumnName { get; set; }

        public int CommandTimeout { get; set; }
    }

    /// <summary>
    /// Opening and closing work (no connection is made); queries need SQL Server and throw.
    /// </summary>
    public class SqlServerFeatureSource : FeatureSource
    {
        private readonly string _tableName;

        /// <summary>
        /// Only the table name is kept in this stub, and the connection string, id column, SRID and
        /// connection mode are ignored. ThinkGeo's source uses them to reach and read the SQL
        /// Server table.
        /// </summary>
        public SqlServerFeatureSource(string connectionString, string tableName, string featureIdColumn, int srid, DatabaseConnectionMode databaseConnectionMode)
        {
            _tableName = tableName;
        }

        public string WhereClause { get; set; }

        protected override Collection<FeatureSourceColumn> GetColumnsCore()
        {
            throw new NotSupportedException("Reading " + _tableName + " needs SQL Server, which this stand-in does not reach.");
        }

        protected override IEnumerable<Feature> GetAllFeaturesCore()
        {
            throw new NotSupportedException("Reading " + _tableName + " needs SQL Server, which this stand-in does not reach.");
        }
    }
}
