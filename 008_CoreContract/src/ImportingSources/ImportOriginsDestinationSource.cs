/*
 * Import settings for origin and destination point files, built on ImportingPointBaseSource.
 * ODImportingSource adds a header name and description, the name and match-id column choices and a
 * MakeActive flag. OriginImportingSource marks itself as an Origin import and adds a weight factor
 * column. Each setter returns early when the value is unchanged, so notifications fire only on a
 * real change.
 */
using System;
using Core.Common.Enumerations;

namespace Core.Contract.ImportingSources
{
    [Serializable]
    public class ODImportingSource : ImportingPointBaseSource
    {
        #region properties

        private bool _makeActive;
        public bool MakeActive
        {
            get { return _makeActive; }
            set
            {
                // MakeActive raises both the PropertyNames-based notification and the lambda-based
                // one. The string properties below raise only the first.
                if (_makeActive == value) return;
                _makeActive = value;
                OnPropertyChanged(PropertyNames.MakeActive);
                RaisePropertyChanged(() => MakeActive);
            }
        }

        private string _headerName;

        public string HeaderName
        {
            get { return _headerName; }
            set
            {
                // The ordinal comparison is case-sensitive, so changing "Name" to "name" counts as
                // a change and notifies.
                if (string.Equals(_headerName, value, StringComparison.Ordinal)) return;
                _headerName = value;
                OnPropertyChanged(PropertyNames.HeaderName);
            }
        }

        private string _headerDescription;

        public string HeaderDescription
        {
            get { return _headerDescription; }
            set
            {
                if (string.Equals(_headerDescription, value, StringComparison.Ordinal)) return;
                _headerDescription = value;
                OnPropertyChanged(PropertyNames.HeaderDescription);
            }
        }

        private string _nameColumn;

        public string NameColumn
        {
            get { return _nameColumn; }
            set
            {
                if (string.Equals(_nameColumn, value, StringComparison.Ordinal)) return;
                _nameColumn = value;
                OnPropertyChanged(PropertyNames.NameColumn);
            }
        }

        private string _idColumn;

        /// <summary>
        /// The value is stored in _idColumn but announced under the MatchIdColumn name.
        /// </summary>
        public string MatchIdColumn
        {
            get { return _idColumn; }
            set
            {
                if (string.Equals(_idColumn, value, StringComparison.Ordinal)) return;
                _idColumn = value;
                OnPropertyChanged(PropertyNames.MatchIdColumn);
            }
        }
        #endregion
    }

    [Serializable]
    public class OriginImportingSource : ODImportingSource
    {
        public OriginImportingSource()
        {
            // Type is set on construction, so every origin source reports ImportType.Origin
            // without the caller setting it.
            Type = ImportType.Origin;
        }


        #region Properties

        private string _weightFactorColumn;
        /// <summary>
        ///     AtMatrix only
        /// </summary>
        public string WeightFactorColumn
        {
            get { return _weightFactorColumn; }
            set
            {
                if (string.Equals(_weightFactorColumn, value, StringComparison.Ordinal)) return;
                _weightFactorColumn = value;
                OnPropertyChanged(PropertyNames.WeightFactorColumn);
            }
        }

        #endregion
    }
}
