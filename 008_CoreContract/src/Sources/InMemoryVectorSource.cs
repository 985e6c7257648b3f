/*
 * Serves a DataTable as a map source: each row's geometry is read as WKT from one named column,
 * and the remaining columns become feature attributes. CreateFeatureLayer filters rows with a
 * DataTable.Select condition and builds an InMemoryFeatureLayer. A Sector whose parent is this
 * source builds its own layer the same way, passing its Condition. The Create*Groups methods make
 * ValueFilter, RangeFilter, FilterFilter and ScriptFilter sectors bound to this source, either
 * from its data or from input the caller gives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using Core.Common.Enumerations;
using Core.Contract.Helpers;
using Core.Contract.Interfaces;
using Core.Contract.Params;
using Core.Contract.Sector;
using ThinkGeo.Core;
using Column = Core.Contract.Sector.Column;

namespace Core.Contract.Sources
{
    /// <summary>
    /// A vector source over a DataTable whose shape column holds each row's geometry as WKT; its
    /// features can be grouped into sectors like a database table's.
    /// </summary>
    [Serializable]
    public class InMemoryVectorSource : VectorSource, IFilterable
    {
        private readonly string _shapeColumnName;
        private FilterType _filterType;
        private Column _column;
        private ObservableCollection<Sector.Sector> _sectors;

        public InMemoryVectorSource(DataTable data, string shapeColumnName, ProjectionArgs projectionArgs)
            : base(projectionArgs)
        {
            Data = data;
            _shapeColumnName = shapeColumnName;
            Sectors = new ObservableCollection<Sector.Sector>();
        }

        public DataTable Data { get; private set; }

        public string TableName => Data.TableName;

        public FilterType FilterType
        {
            get { return _filterType; }
            set
            {
                if (_filterType == value) return;
                _filterType = value;
                OnPropertyChanged(nameof(FilterType));
            }
        }

        public Column Column
        {
            get { return _column; }
            set
            {
                if (Equals(_column, value)) return;
                _column = value;
                OnPropertyChanged(nameof(Column));
            }
        }

        public ObservableCollection<Sector.Sector> Sectors
        {
            get { return _sectors; }
            set
            {
                if (Equals(_sectors, value)) return;
                _sectors = value;
                // HasSectors is derived from Sectors, so replacing the collection notifies both.
                // Adding or removing items in the collection raises neither here.
                OnPropertyChanged(nameof(HasSectors));
                OnPropertyChanged(nameof(Sectors));
            }
        }

        public bool HasSectors => Sectors.Any();

        public override VectorType GetVectorType()
        {
            // The kind of geometry comes from the first row with non-empty WKT. Rows with null or
            // empty shapes are skipped, and a table with none gives VectorType.None.
            var first = Data.AsEnumerable().Select(Wkt).FirstOrDefault(w => !string.IsNullOrEmpty(w));
            return first == null ? VectorType.None : DataTypeHelper.ToVectorType(DataTypeHelper.ToWellKnownType(first));
        }

        public override FeatureLayer CreateFeatureLayer()
        {
            return CreateFeatureLayer(null);
        }

        /// <summary>
        /// A layer of the rows the condition (DataTable.Select syntax) selects; all rows when it is
        /// empty. A row's index in the table is its feature id.
        /// </summary>
        public FeatureLayer CreateFeatureLayer(string condition)
        {
            var attributeColumns = Data.Columns.Cast<DataColumn>().Where(c => c.ColumnName != _shapeColumnName).ToList();
            // A null or empty condition selects every row. Otherwise DataTable expression syntax
            // applies, and Select throws on an expression it cannot parse.
            var rows = string.IsNullOrEmpty(condition) ? Data.Select() : Data.Select(condition);
            // Rows whose WKT ShapeColumnChecker turns into null are dropped. The id is the row's
            // index in the whole table, not in the selection, so the fourth row is "3" in every
            // sector's layer. Attributes are "name:value" pairs in the invariant culture, e.g.
            // "Speed:1.5".
            var features = rows
                .Select(r => new { Row = r, Shape = DataTypeHelper.ShapeColumnChecker(Wkt(r)) })
                .Where(r => r.Shape != null)
                .Select(r => new Feature(r.Shape.GetWellKnownBinary(), Data.Rows.IndexOf(r.Row).ToString(CultureInfo.InvariantCulture),
                    attributeColumns.Select(c => c.ColumnName + ":" + Convert.ToString(r.Row[c], CultureInfo.InvariantCulture))));
            return new InMemoryFeatureLayer(attributeColumns.Select(c => new FeatureSourceColumn(c.ColumnName, c.DataType.ToString(), 0)), features);
        }

        /// <summary>
        /// One group per distinct value of the column.
        /// </summary>
        public ValueFilter[] CreateValueGroups(Column column)
        {
            // Values are compared as invariant strings and kept in order of first appearance. A
            // DBNull cell converts to an empty string, so all null cells form one group.
            return Data.AsEnumerable().Select(r => Convert.ToString(r[column.Name], CultureInfo.InvariantCulture)).Distinct()
                .Select(v => new ValueFilter(this, v)).ToArray();
        }

        /// <summary>
        /// The column's span cut into <paramref name="factor"/> equal ranges, each closed below and
        /// the last also closed above; null for no range.
        /// </summary>
        public RangeFilter[] CreateRangeGroups(Column column, int factor)
        {
            var values = Data.AsEnumerable().Where(r => r[column.Name] != DBNull.Value).Select(r => Convert.ToDouble(r[column.Name], CultureInfo.InvariantCulture)).ToList();
            if (factor <= 0 || values.Count == 0) return null;

            var min = values.Min();
            var max = values.Max();
            // For example, values 0 to 10 with factor 4 give an interval of 2.5 and the ranges [0,
            // 2.5), [2.5, 5), [5, 7.5) and [7.5, 10]. The last upper bound is max itself, so
            // rounding the interval to five decimals cannot leave the maximum outside every range.
            var interval = Math.Round((max - min) / factor, 5);
            return Enumerable.Range(0, factor).Select(i => new RangeFilter(this, min + i * interval, i == factor - 1 ? max : min + (i + 1) * interval)
            {
                IsUpperValueLessThanOrEqualTo = i == factor - 1
            }).ToArray();
        }

        public List<FilterFilter> CreateFilterGroups(List<FilterFilter> filterList, Column column, string filterOperator, string value)
        {
            // Appends to the caller's list and returns that same list. No check is made for an
            // equal filter already in it.
            filterList.Add(new FilterFilter(this, column, filterOperator, value));
            return filterList;
        }

        public List<ScriptFilter> CreateScriptGroups(List<ScriptFilter> scriptList, string script)
        {
            scriptList.Add(new ScriptFilter(this, script));
            return scriptList;
        }

        private string Wkt(DataRow row)
        {
            // A DBNull shape cell gives null, which GetVectorType skips like an empty string.
            return row[_shapeColumnName] == DBNull.Value ? null : row[_shapeColumnName].ToString();
        }
    }
}
