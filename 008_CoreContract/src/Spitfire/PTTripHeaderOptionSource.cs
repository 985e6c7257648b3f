/*
 * Holds options for a point-map calculation. The constructor sets the mode to Pointmap and copies
 * the working period and frequency type from the LA calculation defaults. ReportOutputType raises
 * a notification only on a real change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Privora.IO.Contract.CIF.Lite;
using Core.Common.Enumerations;
using Core.Contract;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// Its only constructor loads defaults, so every instance it creates starts from the LA
    /// settings.
    /// </summary>
    [Serializable]
    public class PTTripHeaderOptionSource : BaseCalculationOptionSource
    {
        private DemographicReportOutputType _reportOutputType;
        
        public DemographicReportOutputType ReportOutputType
        {
            get { return _reportOutputType; }
            set
            {
                // An equal enum value raises no PropertyChanged.
                if (_reportOutputType == value) return;
                _reportOutputType = value;
                OnPropertyChanged(PropName.ReportOutputType);
            }
        }

        public PTTripHeaderOptionSource()
        {
            CalculationMode = CalculationMode.Pointmap;
            LoadSettings();
        }

        /// <summary>
        /// Reads LACalculationSettings, not the PTAL settings, and also copies FrequencyType, which
        /// the PTAL options do not set.
        /// </summary>
        private void LoadSettings()
        {
            var laSettings = DefaultSettings.Settings.LACalculationSettings;
              WorkingPeriodWeekDay = laSettings.WorkingPeriodWeekDay;
            WorkingPeriodDepartureTime = laSettings.WorkingPeriodDepartureTime;
            WorkingPeriodArrivalTime = laSettings.WorkingPeriodArrivalTime;
            FrequencyType = laSettings.FrequencyType;
        }
    }
}
