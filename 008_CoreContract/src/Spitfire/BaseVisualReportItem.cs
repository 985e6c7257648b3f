using System;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// The base object for item of Visual reports
    /// </summary>
    [Serializable]
    public class BaseVisualReportItem
    {
        /// <summary>
        /// This is the origin id
        /// </summary>
        public int OriginId { get; set; }

        /// <summary>
        /// This is the origin x coordinate
        /// </summary>
        public double OriginXCoord { get; set; }

        /// <summary>
        /// This is the origin y coordinate
        /// </summary>
        public double OriginYCoord { get; set; }

        /// <summary>
        /// This is the value of the result
        /// </summary>
        public double Value { get; set; }
    }
}
