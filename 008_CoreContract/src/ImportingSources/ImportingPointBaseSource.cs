using System;
using System.Linq;
using Core.Common.Enumerations;
using Core.Contract.Helpers;

namespace Core.Contract.ImportingSources
{
    [Serializable]
    public class ImportingPointBaseSource : ImportingSource
    {
        #region properties

        private Geocoder _geocoder;
        /// <summary>
        ///     Is the file suitable for geocoding?
        /// </summary>
        public Geocoder Geocoder
        {
            get { return _geocoder; }
            set
            {
                // Reference comparison on the geocoder, so notification fires only when a
                // different instance is assigned.
                if (value == _geocoder) return;

                _geocoder = value;
                // Both notifications are raised for Geocoder, unlike XColumn and YColumn, which
                // raise only OnPropertyChanged.
                OnPropertyChanged(PropertyNames.Geocoder);
                RaisePropertyChanged(() => Geocoder);
            }
        }

        private string _xColumn;
        /// <summary>
        ///     The name of the column which contains the X coordinate of the stop
        /// </summary>
        public string XColumn
        {
            get { return _xColumn; }
            set
            {
                if (string.Equals(_xColumn, value, StringComparison.Ordinal)) return;
                _xColumn = value;
                OnPropertyChanged(PropertyNames.XColumn);
            }
        }

        private string _yColumn;
        /// <summary>
        ///     The name of the column which contains the Y coordinate of the stop
        /// </summary>
        public string YColumn
        {
            get { return _yColumn; }
            set
            {
                if (string.Equals(_yColumn, value, StringComparison.Ordinal)) return;
                _yColumn = value;
                OnPropertyChanged(PropertyNames.YColumn);
            }
        }

        private bool _isPostcodeCordinator;
        /// <summary>
        ///     flag to indicate whether or not the structure of the supplied data looks
        ///     the same as a Postcode cordinator input.
        /// </summary>
        public bool IsPostcodeCordinator
        {
            get { return _isPostcodeCordinator; }
            set
            {
                if (_isPostcodeCordinator == value) return;
                _isPostcodeCordinator = value;
                OnPropertyChanged(PropertyNames.IsPostcodeCordinator);
            }
        }

        #endregion

        #region Public Methods

        public override void MatchUpColumns()
        {
            base.MatchUpColumns();

            // Only numeric columns are candidates, so a text column whose name contains "x" or
            // "easting" is never picked as a coordinate.
            var numericColumnNames =
                PreviewRows.Columns.Cast<System.Data.DataColumn>()
                    .Where(c => Helpers.DataTypeHelper.IsNumericType(c.DataType.ToString()))
                    .Select(c => c.ColumnName)
                    .ToArray();

            //Pick up XY coords
            if (numericColumnNames.Any(n => n.ToLower().Contains("xcoord") && string.IsNullOrEmpty(XColumn)))
            {
                XColumn = numericColumnNames.First(n => n.ToLower().Contains("xcoord"));
            }

            if (numericColumnNames.Any(n => n.ToLower().Contains("easting") && string.IsNullOrEmpty(XColumn)))
            {
                XColumn = numericColumnNames.First(n => n.ToLower().Contains("easting"));
            }

            // Any numeric column whose lower-cased name contains "x" matches here; it runs after
            // "easting" so that a column such as "Index" does not win over Easting.
            if (numericColumnNames.Any(n => n.ToLower().Contains("x") && string.IsNullOrEmpty(XColumn)))
            {
                XColumn = numericColumnNames.First(n => n.ToLower().Contains("x"));
            }

            // Same first-match rule as for X: "ycoord", then "northing", then any "y"; an existing
            // YColumn is never replaced.
            if (numericColumnNames.Any(n => n.ToLower().Contains("ycoord") && string.IsNullOrEmpty(YColumn)))
            {
                YColumn = numericColumnNames.First(n => n.ToLower().Contains("ycoord"));
            }

            if (numericColumnNames.Any(n => n.ToLower().Contains("northing") && string.IsNullOrEmpty(YColumn)))
            {
                YColumn = numericColumnNames.First(n => n.ToLower().Contains("northing"));
            }

            // A name such as "Ycoord" or "Northing" was already taken above; this broader test
            // catches names like "Y" or "lat_y" (and a numeric "Year" only when nothing else fits).
            if (numericColumnNames.Any(n => n.ToLower().Contains("y") && string.IsNullOrEmpty(YColumn)))
            {
                YColumn = numericColumnNames.First(n => n.ToLower().Contains("y"));
            }
        }

        #endregion
    }
}
