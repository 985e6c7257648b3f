/*
 * One row of an origin–destination result report: the two end points, journey totals, and the legs
 * of the journey. The leg list is also exposed flattened as JourneyBreakDownsCsvString, which sums
 * leg times per journey type into a fixed number of columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Common.Enumerations;
using Core.Data.Contract.Entities;
using Spitfire.Contract;

namespace Core.Contract.Spitfire
{
    [Serializable]
    public class ResultReportItem
    {
        public int OriginId { get; set; }

        public string OriginName { get; set; }

        public double OriginXCoord { get; set; }

        public double OriginYCoord { get; set; }

        public int DestinationId { get; set; }

        public string DestinationName { get; set; }

        public string DestinationDescription { get; set; }

        public double DestinationXCoord { get; set; }

        public double DestinationYCoord { get; set; }

        public bool IsDirectWalk { get; set; }
        /// <summary>
        /// Total Journey DISTANCE In KM
        /// </summary>
        public double TotalJourneyDistance { get; set; }
        /// <summary>
        /// Total Journey Time in Seconds.
        /// </summary>
        public double TotalJourneyTime { get; set; }

        #region NetworkPerformance

        [CSVIgnore]
        public int ResultHeaderId { get; set; }

        [CSVIgnore]
        public int ResultId { get; set; }

        #endregion NetworkPerformance

        public int NumberOfInterchanges { get; set; }

        /// <summary>
        /// Total waiting time at interchanges.
        /// </summary>
        public double TotalWaitingTime { get; set; }

        public double TotalWalkingTime { get; set; }

        [CSVIgnore]
        public List<JourneyBreakDown> JourneyBreakDowns { get; set; }

        public string JourneyBreakDownsCsvString
        {
            get { return JourneyBreakDownsToCsvString(); }
        }

        private string JourneyBreakDownsToCsvString()
        {
            // With no leg list there are no columns, so an empty string is returned.
            if (JourneyBreakDowns == null) return string.Empty;

            // The array has one slot fewer than there are JourneyType members, and a leg of type
            // value n goes to index n - 1. With four members, for example, there are three slots,
            // and types valued 1, 2 and 3 map to indexes 0, 1 and 2. A type valued 0, or above the
            // slot count, throws IndexOutOfRangeException.
            double[] breakDownTimes = new double[Enum.GetValues(typeof(JourneyType)).Length - 1];
            foreach (JourneyBreakDown breakDown in JourneyBreakDowns)
            {
                // Legs of one type (two walks, two rides) are summed.
                breakDownTimes[(int)breakDown.JourneyType - 1] += breakDown.JourneyTime;
            }

            // Each total is formatted with two decimals in the current culture and joined with ","
            // between them. Outer quotes are not added here, so 120 and 35.5 become
            // 120.00","35.50.
            string csvString = string.Join("\",\"", breakDownTimes.Select(x => string.Format("{0:F2}", x)));
            return csvString;
        }
    }
}
