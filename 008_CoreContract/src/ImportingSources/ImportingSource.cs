using System;
using System.ComponentModel;
using System.Data;
using System.Linq.Expressions;
using Core.Common.Enumerations;

namespace Core.Contract.ImportingSources
{
    /// <summary>
    /// Base of the import wizard sources: what is imported, a preview of the file's first rows and
    /// the guess of which column holds what (MatchUpColumns, filled in by the subclasses).
    /// </summary>
    [Serializable]
    public class ImportingSource : INotifyPropertyChanged
    {
        private ImportType _type;
        private bool _isPointBase;
        [NonSerialized]
        private DataTable _previewRows;

        public ImportingSource()
        {
            // Point and origin/destination sources are read by coordinates; others set it false.
            _isPointBase = this is ImportingPointBaseSource;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public ImportType Type
        {
            get { return _type; }
            set
            {
                if (_type == value) return;
                _type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        public bool IsPointBase
        {
            get { return _isPointBase; }
            set
            {
                if (_isPointBase == value) return;
                _isPointBase = value;
                OnPropertyChanged(nameof(IsPointBase));
            }
        }

        /// <summary>
        /// The first rows of the file, from which the columns are guessed.
        /// </summary>
        public DataTable PreviewRows
        {
            get { return _previewRows; }
            set
            {
                if (Equals(_previewRows, value)) return;
                _previewRows = value;
                OnPropertyChanged(nameof(PreviewRows));
            }
        }

        /// <summary>
        /// Guesses the column mapping from PreviewRows; the base has nothing to guess.
        /// </summary>
        public virtual void MatchUpColumns()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }
}
