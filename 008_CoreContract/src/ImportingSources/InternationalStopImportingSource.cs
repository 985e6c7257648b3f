/*
 * Describes an import source for one international stop, keeping the chosen stop's code, name and
 * coordinates as text. The constructor tags the instance with the InternationalStop import type
 * and clears the inherited IsPointBase flag. Each setter skips a value that is ordinal-equal to
 * the current one and otherwise raises OnPropertyChanged for that property.
 */
using System;
using Core.Common.Enumerations;

namespace Core.Contract.ImportingSources
{
    /// <summary>
    /// With this attribute, formatter-based serialization stores the private fields, so renaming
    /// them changes the serialized form.
    /// </summary>
    [Serializable]
    public class InternationalStopImportingSource : ImportingPointBaseSource
    {
        private string _selectedStopCode;
        private string _selectedStopName;
        private string _selectdLatitude;
        private string _selectedLongitude;

        public InternationalStopImportingSource()
        {
            Type = ImportType.InternationalStop;
            IsPointBase = false;
        }

        public string SelectedStopCode
        {
            get
            {
                return _selectedStopCode;
            }
            set
            {
                if (string.Equals(_selectedStopCode, value, StringComparison.Ordinal)) return;
                _selectedStopCode = value;
                OnPropertyChanged(nameof(SelectedStopCode));
            }
        }

        public string SelectedStopName
        {
            get
            {
                return _selectedStopName;
            }
            set
            {
                if (string.Equals(_selectedStopName, value, StringComparison.Ordinal)) return;
                _selectedStopName = value;
                OnPropertyChanged(nameof(SelectedStopName));
            }
        }
         
        /// <summary>
        /// Coordinates are kept as raw strings with no parsing or range check here. Any text,
        /// including null or empty, is accepted and reported.
        /// </summary>
        public string SelectdLatitude
        {
            get
            {
                return _selectdLatitude;
            }
            set
            {
                if (string.Equals(_selectdLatitude, value, StringComparison.Ordinal)) return;
                _selectdLatitude = value;
                OnPropertyChanged(nameof(SelectdLatitude));
            }
        }

        public string SelectedLongitude
        {
            get
            {
                return _selectedLongitude;
            }
            set
            {
                if (string.Equals(_selectedLongitude, value, StringComparison.Ordinal)) return;
                _selectedLongitude = value;
                OnPropertyChanged(nameof(SelectedLongitude));
            }
        }
    }
}
