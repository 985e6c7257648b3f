// Stands in for ThinkGeo.Core's ShapeFileFeatureLayer and ShapeFileFeatureSource (with StreamLoading,
// the index and record-id builders) over NetTopologySuite.IO.Esri.Shapefile.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;

namespace ThinkGeo.Core
{
    public enum ShapeFileType
    {
        Null,
        Point,
        PointZ,
        PointM,
        Polyline,
        PolylineZ,
        PolylineM,
        Polygon,
        PolygonZ,
        PolygonM,
        Multipoint,
        MultipointZ,
        MultipointM,
        Multipatch
    }

    public enum DbfColumnType
    {
        Null,
        Character,
        Logical,
        Double,
        Numeric,
        Date,
        ShortDate,
        Memo
    }

    public enum BuildIndexMode
    {
        DoNotRebuild,
        Rebuild
    }

    public enum BuildRecordIdMode
    {
        DoNotRebuild,
        Rebuild
    }

    public class StreamLoadingEventArgs : EventArgs
    {
        internal StreamLoadingEventArgs(string alternateStreamName, FileMode fileMode, FileAccess readWriteMode)
        {
            AlternateStreamName = alternateStreamName;
            FileMode = fileMode;
            ReadWriteMode = readWriteMode;
        }

        public string AlternateStreamName { get; }

        /// <summary>
        /// A handler may set a stream to read instead of the file.
        /// </summary>
        public Stream AlternateStream { get; set; }

        public FileMode FileMode { get; }

        public FileAccess ReadWriteMode { get; }
    }

    public class ShapeFileFeatureLayer : FeatureLayer
    {
        public ShapeFileFeatureLayer(string shapePathFilename, FileAccess readWriteMode)
        {
            FeatureSource = new ShapeFileFeatureSource(shapePathFilename, readWriteMode);
        }

        public string ShapePathFilename
        {
            get { return ((ShapeFileFeatureSource)FeatureSource).ShapePathFilename; }
        }

        /// <summary>
        /// Kept for the callers; features are held in memory, so no index file is read.
        /// </summary>
        public bool RequireIndex { get; set; }

        public ShapeFileType GetShapeFileType()
        {
            return ((ShapeFileFeatureSource)FeatureSource).GetShapeFileType();
        }

        public static void BuildIndexFile(string shapePathFilename)
        {
            BuildIndexFile(shapePathFilename, BuildIndexMode.Rebuild);
        }

        /// <summary>
        /// No index file is written (queries scan features in memory); the .shp header is read so
        /// that a file that is not a shapefile fails here as it would while indexing.
        /// </summary>
        public static void BuildIndexFile(string shapePathFilename, BuildIndexMode buildIndexMode)
        {
            Shapefile.GetShapeType(shapePathFilename);
        }

        /// <summary>
        /// Adds a numeric column holding each record's number (from 1) to the .dbf, rewriting the
        /// file; with DoNotRebuild an existing column of that name is left as it is.
        /// </summary>
        public static void BuildRecordIdColumn(string shapePathFilename, string fieldName, BuildRecordIdMode buildRecordIdMode)
        {
            var dbfPath = Path.ChangeExtension(shapePathFilename, ".dbf");
            var tempPath = dbfPath + ".tmp";
            using (var reader = new DbfReader(dbfPath, null))
            {
                var existing = reader.Fields.FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
                if (existing != null && buildRecordIdMode == BuildRecordIdMode.DoNotRebuild)
                    return;

                var idField = new DbfNumericInt32Field(existing?.Name ?? fieldName);
                var fields = reader.Fields.Select(f => f == existing ? idField : f).ToList();
                if (existing == null)
                    fields.Add(idField);

                using (var tempStream = new FileStream(tempPath, FileMode.Create))
                using (var writer = new DbfWriter(tempStream, fields, reader.Encoding))
                {
                    var recordId = 1;
                    foreach (var record in reader)
                    {
                        var values = record.GetNames().ToDictionary(n => n, n => record[n]);
                        values[idField.Name] = recordId++;
                        writer.Write(values);
                    }
                }
            }

            File.Copy(tempPath, dbfPath, true);
            File.Delete(tempPath);
        }
    }

    public class ShapeFileFeatureSource : FeatureSource
    {
        private readonly FileAccess _readWriteMode;
        private List<Feature> _features;
        private Collection<FeatureSourceColumn> _columns;

        public ShapeFileFeatureSource(string shapePathFilename, FileAccess readWriteMode)
        {
            ShapePathFilename = shapePathFilename;
            _readWriteMode = readWriteMode;
        }

        public event EventHandler<StreamLoadingEventArgs> StreamLoading;

        public string ShapePathFilename { get; }

        public ShapeFileType GetShapeFileType()
        {
            switch (Shapefile.GetShapeType(ShapePathFilename))
            {
                case ShapeType.Point:
                    return ShapeFileType.Point;
                case ShapeType.PointZM:
                    return ShapeFileType.PointZ;
                case ShapeType.PointM:
                    return ShapeFileType.PointM;
                case ShapeType.PolyLine:
                    return ShapeFileType.Polyline;
                case ShapeType.PolyLineZM:
                    return ShapeFileType.PolylineZ;
                case ShapeType.PolyLineM:
                    return ShapeFileType.PolylineM;
                case ShapeType.Polygon:
                    return ShapeFileType.Polygon;
                case ShapeType.PolygonZM:
                    return ShapeFileType.PolygonZ;
                case ShapeType.PolygonM:
                    return ShapeFileType.PolygonM;
                case ShapeType.MultiPoint:
                    return ShapeFileType.Multipoint;
                case ShapeType.MultiPointZM:
                    return ShapeFileType.MultipointZ;
                case ShapeType.MultiPointM:
                    return ShapeFileType.MultipointM;
                case ShapeType.MultiPatch:
                    return ShapeFileType.Multipatch;
                default:
                    return ShapeFileType.Null;
            }
        }

        /// <summary>
        /// Reads every record into memory: ids are the record numbers from 1, values are the
        /// .dbf text, and a multi-part shape of one part becomes that part.
        /// </summary>
        protected override void OpenCore()
        {
            using (var shpStream = LoadStream(ShapePathFilename))
            using (var dbfStream = LoadStream(Path.ChangeExtension(ShapePathFilename, ".dbf")))
            using (var reader = Shapefile.OpenRead(shpStream, dbfStream))
            {
                _columns = new Collection<FeatureSourceColumn>(reader.Fields
                    .Select(f => new FeatureSourceColumn(f.Name, f.FieldType.ToString(), f.Length)).ToList());
                _features = new List<Feature>();
                var recordId = 1;
                foreach (var record in reader)
                {
                    var geometry = record.Geometry is GeometryCollection collection && collection.NumGeometries == 1
                        ? collection.GetGeometryN(0)
                        : record.Geometry;
                    var values = record.Attributes.GetNames().ToDictionary(n => n, n => ToText(record.Attributes[n]));
                    _features.Add(new Feature(geometry, (recordId++).ToString(CultureInfo.InvariantCulture), values));
                }
            }
        }

        protected override void CloseCore()
        {
            _features = null;
            _columns = null;
        }

        protected override Collection<FeatureSourceColumn> GetColumnsCore()
        {
            return _columns;
        }

        protected override IEnumerable<Feature> GetAllFeaturesCore()
        {
            return _features;
        }

        private Stream LoadStream(string path)
        {
            var args = new StreamLoadingEventArgs(path, FileMode.Open, _readWriteMode);
            // The event is raised only for the .shp and the .dbf, the two files this stub opens.
            // ThinkGeo's source also reads the .shx, so a handler that supplies a stream for it is
            // never asked for one here.
            StreamLoading?.Invoke(this, args);
            return args.AlternateStream ?? new FileStream(path, args.FileMode, args.ReadWriteMode, FileShare.Read);
        }

        private static string ToText(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case DateTime date:
                    return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                case bool logical:
                    return logical ? "T" : "F";
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }
    }
}
