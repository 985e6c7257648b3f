/*
 * Exercises reading and describing spatial files. Shapefiles are written with NetTopologySuite
 * into a per-instance temp folder, then read back through SpatialFileReaderHelper and
 * ShapeFileHelper as road network contracts, column lists, extents and features. Further tests
 * cover DBF type name conversions, typing of well-known text, and turning a FeatureCollection into
 * a typed DataTable and a bulk-load table. Reading a shapefile adds a RECID column, which several
 * assertions rely on. Dispose deletes the folder and everything written into it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Core.Common.Enumerations;
using Core.Contract.Extensions;
using Core.Contract.Helpers;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using NetTopologySuite.Features;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using ThinkGeo.Core;
using Xunit;
using Columns = Core.Contract.Spitfire.Args.RoadNetworkAddingArgs.RoadNetworkColumns;
using Feature = ThinkGeo.Core.Feature;

namespace Core.Contract.Tests
{
    public class SpatialFileTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID-named folder for each test instance keeps same-named shapefiles from
        /// different tests apart.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SpatialFileTests-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Writes a shapefile with one record per row: the row's WKT, then its values of the columns.
        /// </summary>
        private string WriteShapefile(string name, string[] columns, params object[][] rows)
        {
            var path = Path.Combine(_folder, name + ".shp");
            // Each row's first element is parsed as the geometry, and element i + 1 pairs with
            // columns[i], so row values must follow the column order.
            Shapefile.WriteAllFeatures(rows.Select(r => (IFeature)new NetTopologySuite.Features.Feature(new WKTReader().Read((string)r[0]),
                new AttributesTable(columns.Select((c, i) => new KeyValuePair<string, object>(c, r[i + 1]))))), path);
            return path;
        }

        [Fact]
        public void RoadNetworkIsReadFromALineShapefileThroughTheMaps()
        {
            var path = WriteShapefile("roadlinks", new[] { "LINKID", "CODE", "NAME", "DIR", "SPEED" },
                new object[] { "LINESTRING (0 0, 300 400)", "L1", 3, "High St", "FT", 30.0 },
                new object[] { "MULTILINESTRING ((0 0, 0 300), (10 0, 10 400))", "", 4, "Mill Ln", "TF", 20.0 },
                new object[] { "LINESTRING (0 0, 1 1)", "L3", 9, "Track", "FT", 10.0 });
            // The maps give the file column for each road field, the road type for each CODE
            // value, and the direction for each DIR value. Among the speeds, only CarSpeed is
            // mapped to a column.
            var args = new RoadNetworkAddingArgs(
                new Dictionary<Columns, string> { { Columns.RoadLinkId, "LINKID" }, { Columns.Code, "CODE" }, { Columns.Name, "NAME" }, { Columns.Direction, "DIR" }, { Columns.CarSpeed, "SPEED" } },
                new Dictionary<string, RoadTypeContract> { { "3", new RoadTypeContract { Code = 30 } }, { "4", new RoadTypeContract { Code = 40, WalkSpeed = 4.8 } } },
                new Dictionary<string, RoadDirection> { { "FT", RoadDirection.AtoB }, { "TF", RoadDirection.BtoA } })
            {
                Path = path,
                CarSpeedBothDirectionChecked = true
            };

            var roads = SpatialFileReaderHelper.LoadRoadNetworkFile(args).ToList();

            // Code 9 has no road type and is dropped; an empty link id takes the running id.
            Assert.Equal(new[] { "L1", "2" }, roads.Select(r => r.RoadLinkId));
            // Codes come from the mapped road types, 3 to 30 and 4 to 40, not from the raw CODE
            // values.
            Assert.Equal(new int?[] { 30, 40 }, roads.Select(r => r.Code));
            Assert.Equal("High St", roads[0].Name);
            // FT and TF map through RoadDirection onto the stored Direction numbers.
            Assert.Equal(new int?[] { (int)Direction.AtoB, (int)Direction.BtoA }, roads.Select(r => r.Direction));
            // Every part of the two-part road counts.
            Assert.Equal(new[] { 500.0, 700.0 }, roads.Select(r => r.Length));
            // The multipart geometry keeps both of its parts in the WKT.
            Assert.Equal("MULTILINESTRING ((0 0, 0 300), (10 0, 10 400))", roads[1].Location.ToString());
            // Mapped speeds are read in the project's unit (km/h here); unmapped ones come from
            // the road type.
            Assert.Equal(20, roads[1].CarSpeed);
            Assert.Equal(roads[1].CarSpeed, roads[1].ReverseCarSpeed);
            // 4.8 is the walk speed of the code 40 road type, which the Mill Ln record maps to.
            Assert.Equal(4.8, roads[1].WalkSpeed);
        }

        [Fact]
        public void SpatialFileColumnsAndExtentAreRead()
        {
            var path = WriteShapefile("busstops", new[] { "NAME", "SPEED" },
                new object[] { "POINT (100 200)", "Bank", 30.0 },
                new object[] { "POINT (400 600)", "Oval", 20.0 });

            // Loading adds the record id column to the file.
            Assert.Equal(new[] { "NAME", "SPEED", "RECID" }, SpatialFileReaderHelper.GetColumns(path).Select(c => c.ColumnName));
            Assert.Equal(new[] { "SPEED", "RECID" }, SpatialFileReaderHelper.GetNumericColumns(path).Select(c => c.ColumnName));
            Assert.Equal(new[] { "NAME" }, SpatialFileReaderHelper.GetStringColumns(path).Select(c => c.ColumnName));
            // The extent is the bounding box of the two points, given upper-left then lower-right:
            // x runs from 100 to 400 and y from 200 to 600.
            Assert.Equal(new RectangleShape(100, 600, 400, 200).GetWellKnownText(), SpatialFileReaderHelper.GetExtent(path));
            // Passing the .dbf path instead of a .shp or .tab gives null.
            Assert.Null(SpatialFileReaderHelper.LoadTabOrShp(Path.ChangeExtension(path, ".dbf")));
        }

        [Fact]
        public void ShapeFileHelperLoadsFeaturesAndFindsColumnsWithValues()
        {
            var path = WriteShapefile("stations", new[] { "NAME", "NOTE" },
                new object[] { "POINT (1 2)", "Bank", "" },
                new object[] { "POINT (3 4)", "Oval", "" });

            Assert.Equal(VectorType.Point, ShapeFileHelper.GetType(ShapeFileHelper.Load(path, FileAccess.Read).GetShapeFileType()));
            var features = ShapeFileHelper.GetFeature(path);
            Assert.Equal(new[] { "Bank", "Oval" }, features.Select(f => f.ColumnValues["NAME"]));
            // RECID numbers the records from 1 in file order.
            Assert.Equal(new[] { "1", "2" }, features.Select(f => f.ColumnValues["RECID"]));
            Assert.True(ShapeFileHelper.HasRows(path, "NAME"));
            // HasRows is false both for a column whose values are all empty and for a column that
            // does not exist.
            Assert.False(ShapeFileHelper.HasRows(path, "NOTE"));
            Assert.False(ShapeFileHelper.HasRows(path, "MISSING"));
            Assert.Throws<FileNotFoundException>(() => ShapeFileHelper.Load(Path.Combine(_folder, "none.shp"), FileAccess.Read));
        }

        [Theory]
        [InlineData("System.Int32", DbfColumnType.Numeric, typeof(double), true)]
        [InlineData("Float", DbfColumnType.Double, typeof(double), true)]
        [InlineData("Logical", DbfColumnType.Logical, typeof(bool), false)]
        [InlineData("ShortDate", DbfColumnType.ShortDate, typeof(DateTime), false)]
        [InlineData("Character", DbfColumnType.Character, typeof(string), false)]
        public void DbfTypeNamesConvert(string typeName, DbfColumnType dbfType, Type systemType, bool isNumeric)
        {
            // ToDbfColumnType accepts a CLR type name such as System.Int32 as well as DBF names,
            // and both numeric DBF types map to double.
            Assert.Equal(dbfType, typeName.ToDbfColumnType());
            Assert.Equal(systemType, dbfType.ToSystemType());
            Assert.Equal(isNumeric, typeName.IsNumericType());
            // IsStringType is the opposite of IsNumericType in every case listed, so Logical and
            // ShortDate count as string.
            Assert.Equal(!isNumeric, typeName.IsStringType());
        }

        [Theory]
        [InlineData("POINT (1 2)", WellKnownType.Point, VectorType.Point)]
        [InlineData("MULTILINESTRING ((0 0, 1 1))", WellKnownType.Multiline, VectorType.Line)]
        [InlineData("POLYGON ((0 0, 1 0, 1 1, 0 0))", WellKnownType.Polygon, VectorType.Polygon)]
        [InlineData("GEOMETRYCOLLECTION (LINESTRING (0 0, 1 1))", WellKnownType.GeometryCollection, VectorType.Unknown)]
        public void WellKnownTextIsTypedAndParsed(string wkt, WellKnownType type, VectorType vectorType)
        {
            // The WKT tag decides the type. A geometry collection has no single vector type, so it
            // maps to Unknown.
            Assert.Equal(type, DataTypeHelper.ToWellKnownType(wkt));
            Assert.Equal(vectorType, DataTypeHelper.ToVectorType(type));
            // ShapeColumnChecker parses the text into a shape whose type must agree with the tag.
            Assert.Equal(type, DataTypeHelper.ShapeColumnChecker(wkt).GetWellKnownType());
        }

        [Fact]
        public void FeatureCollectionBecomesATypedTableAndABulkLoadTable()
        {
            var path = WriteShapefile("zones", new[] { "NAME", "POP" },
                new object[] { "POINT (1 2)", "North", 120.5 },
                new object[] { "POINT (3 4)", "South", 80.0 });
            var features = new FeatureCollection(ShapeFileHelper.Load(path, FileAccess.Read));

            Assert.Equal(VectorType.Point, features.VectorType);
            Assert.True(features.AllArePointFeatures());
            // With includeOriginalFeature the table gains a Feature column holding each source
            // feature itself. POP is typed double, and RECID also comes back as a double.
            var table = features.ToDataTable(includeOriginalFeature: true);
            Assert.Equal(typeof(double), table.Columns["POP"].DataType);
            Assert.Equal(120.5, table.Rows[0]["POP"]);
            Assert.Equal(2.0, table.Rows[1]["RECID"]);
            Assert.Same(features[1], table.Rows[1]["Feature"]);

            // The record id column is kept as the original id; the geometry goes last as WKT.
            var bulk = features.ToSqlDataTable();
            Assert.Equal(new[] { "NAME", "POP", "OriginalId", "Location" }, bulk.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Location holds the WKT of the second point as text.
            Assert.Equal("POINT (3 4)", bulk.Rows[1]["Location"]);
            // A collection that has columns but no features gives null rather than an empty table.
            Assert.Null(new FeatureCollection(new Feature[0], features.Columns).ToSqlDataTable());
        }
    }
}
