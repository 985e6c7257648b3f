/*
 * Keeps a list of map features and turns them into ADO.NET DataTables. Features arrive through
 * AddFeatures, which skips Ids already present. They come either from a FeatureLayer, which is
 * opened and read with all its columns, or from a given sequence and column list. The Columns list
 * drives both table layouts. ToDataTable adds an index column when none has the index name and
 * coerces cells through MakeValid. ToSqlDataTable renames the index column and appends well-known
 * text. Both return null for an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using ThinkGeo.Core;
using PointShape = ThinkGeo.Core.PointShape;
using PointMap;
using Core.Common.Enumerations;
using Core.Contract.Extensions;
using Core.Contract.Helpers;
using Core.Contract.Properties;

namespace Core.Contract
{
    public class FeatureCollection : List<Feature>
    {
        #region Constructors

        public FeatureCollection()
        {
        }

        public FeatureCollection(FeatureLayer featureLayer)
        {
            featureLayer.Open();
            Columns = featureLayer.QueryTools.GetColumns();
            AddFeatures(featureLayer.QueryTools.GetAllFeatures(ReturningColumnsType.AllColumns));
        }

        public FeatureCollection(
            IEnumerable<Feature> features, Collection<FeatureSourceColumn> columns)
        {
            Columns = columns;
            // A null sequence leaves the collection empty but still keeps the given columns.
            if (features != null)
                AddFeatures(features);
        }

        #endregion

        /// <summary>
        /// Only the first feature's well-known type is inspected, so a mixed collection reports
        /// that feature's type and an empty one reports None.
        /// </summary>
        public VectorType VectorType => this.Any()
            ? DataTypeHelper.ToVectorType(this.First().GetWellKnownType())
            : VectorType.None;

        public Collection<FeatureSourceColumn> Columns { get; set; }

        public void AddFeatures(IEnumerable<Feature> features)
        {
            // The Id set is built once before adding, so incoming features are checked only
            // against those already present. A batch holding two features with the same new Id
            // adds both.
            var existinfIds = new HashSet<string>(this.Select(f => f.Id));
            AddRange(features.Where(ff => !existinfIds.Contains(ff.Id)));
        }

        public DataTable ToDataTable(bool includeOriginalFeature = false)
        {
            var resultDatatable = new DataTable();
            if (!this.Any())
                return null;
            // The column order must match the order in which values are appended below: source
            // columns, then the added index column, then the Feature column.
            CreateColumns(includeOriginalFeature, resultDatatable);
            var indexColumnName = Settings.Default.IndexColumnName;
            var indexOfIdColumn = resultDatatable.Columns.IndexOf(indexColumnName);
            var numericColumns = GetNumericColumns(resultDatatable.Columns);
            var objectListARowValue = new List<object>();
            foreach (var feature in this)
            {
                objectListARowValue.Clear();
                objectListARowValue.AddRange(feature.ColumnValues.Select(column => column.Value));
                //If we do not have id
                if (Columns.All(e => e.ColumnName != indexColumnName)) objectListARowValue.Add(feature.Id);
                if (includeOriginalFeature) objectListARowValue.Add(feature);

                // Overwrites the index cell with the feature Id. If a source column already
                // carries the index name, its stored value is replaced.
                objectListARowValue[indexOfIdColumn] = feature.Id;
                // A numeric-typed cell whose text has no digit, such as an empty string or "N/A",
                // becomes 0 before MakeValid runs.
                foreach (var index in numericColumns.Where(index => !Regex.IsMatch(objectListARowValue[index].ToString(),
                    @"\d")))
                    objectListARowValue[index] = 0;
                resultDatatable.Rows.Add(MakeValid(objectListARowValue.ToArray(), resultDatatable.Columns));
            }

            return resultDatatable;
        }

        /// <summary>
        /// Coerces a row array in place, position by position against the table's column order, and
        /// returns the same array. For double columns, the cell's original text is parsed with the
        /// invariant culture, so "3.5" gives 3.5 whatever the machine's locale.
        /// </summary>
        private static object[] MakeValid(object[] toArray, DataColumnCollection columns)
        {
            var cnt = 0;
            foreach (DataColumn col in columns)
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                var tc = col.DataType;
                if (tc.IsNumericType())
                {
                    var value = toArray[cnt];
                    if (string.IsNullOrEmpty(value.ToString())) toArray[cnt] = 0;
                    if (tc == typeof(double))
                        toArray[cnt] = double.Parse(value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (Type.GetTypeCode(tc) == TypeCode.Boolean)
                {
                    // Boolean text is lowercased first, so "TRUE" and "T" give true and "F" gives
                    // false. Anything else goes to bool.Parse, which also accepts padded text such
                    // as " true "; text it rejects becomes false.
                    var boolValue = toArray[cnt].ToString().ToLower();
                    if (string.IsNullOrEmpty(boolValue)) toArray[cnt] = false;
                    else if (boolValue == "1" || boolValue == "t" || boolValue == @"true") toArray[cnt] = true;
                    else if (boolValue == "0" || boolValue == "f" || boolValue == @"false") toArray[cnt] = false;
                    else
                        try
                        {
                            toArray[cnt] = bool.Parse(boolValue);
                        }
                        catch (Exception)
                        {
                            toArray[cnt] = false;
                        }
                }

                cnt++;
            }

            return toArray;
        }

        public DataTable ToSqlDataTable()
        {
            var resultDatatable = new DataTable();
            if (!this.Any())
                return null;
            // The index name is compared ignoring case here, so a source column differing from it
            // only in case is also renamed to the original-id column name.
            foreach (var column in Columns)
                resultDatatable.Columns.Add(
                    column.ColumnName.ToLower() == Settings.Default.IndexColumnName.ToLower()
                        ? Settings.Default.OriginalIdColumnName
                        : column.ColumnName, column.TypeName.ToDbfColumnType().ToSystemType());
            // This column is added without a type, so it holds strings; the well-known text
            // appended last in each row lands in it.
            resultDatatable.Columns.Add(Settings.Default.GeometryColumnName);
            var objectListARowValue = new List<object>();
            foreach (var feature in this)
            {
                objectListARowValue.Clear();
                objectListARowValue
                    .AddRange(feature.ColumnValues.Select(column => column.Value));
                objectListARowValue.Add(feature.GetWellKnownText());
                resultDatatable.Rows.Add(objectListARowValue.ToArray());
            }

            return resultDatatable;
        }

        public bool AllAreAreaFeatures()
        {
            // Only PolygonShape instances count, and an empty collection returns true because All
            // holds for no elements.
            return this.ToList().All(f => f.GetShape() is PolygonShape);
        }

        public bool AllArePointFeatures()
        {
            return this.ToList().All(f => f.GetShape() is PointShape);
        }

        /// <summary>
        /// Returns the positions of columns whose type name, as text, IsNumericType accepts.
        /// ToDataTable uses these positions for its digit check.
        /// </summary>
        private static List<int> GetNumericColumns(DataColumnCollection columns)
        {
            var numericColumns = new List<int>();
            for (var i = 0; i < columns.Count; i++)
                // ReSharper disable once PossibleNullReferenceException
                if (columns[i].DataType.ToString().IsNumericType())
                    numericColumns.Add(i);
            return numericColumns;
        }

        private void CreateColumns(bool includeOriginalFeature, DataTable resultDatatable)
        {
            foreach (var column in Columns)
                resultDatatable.Columns.Add(column.ColumnName,
                    column.TypeName.ToDbfColumnType().ToSystemType());
            if (Columns.All(e => e.ColumnName != Settings.Default.IndexColumnName))
                resultDatatable.Columns.Add(Settings.Default.IndexColumnName, typeof(int));
            if (includeOriginalFeature) resultDatatable.Columns.Add("Feature", typeof(Feature));
        }
    }
}
