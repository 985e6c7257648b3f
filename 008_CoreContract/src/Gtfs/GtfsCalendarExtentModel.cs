using System;
using PointMap.Wpf;

namespace Core.Contract.Gtfs
{
    /// <summary>
    /// Holds a timetable calendar's date range and raises change notifications for binding. Nothing
    /// makes sure that StartDate is not after EndDate.
    /// </summary>
    public class GtfsCalendarExtentModel : ObservableObject
    {
        private DateTime startDate;
        private DateTime endDate;

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public DateTime StartDate
        {
            get => startDate;
            set
            {
                // Setting an equal value returns early, so no change notification is raised and
                // redundant binding updates are avoided.
                if (DateTime.Equals(startDate, value))
                {
                    return;
                }

                startDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        public DateTime EndDate
        {
            get => endDate;
            set
            {
                // Same equality guard as StartDate, so a change notification is raised only on a
                // real change.
                if (DateTime.Equals(endDate, value))
                {
                    return;
                }

                endDate = value;
                OnPropertyChanged(nameof(EndDate));
            }
        }
    }
}
