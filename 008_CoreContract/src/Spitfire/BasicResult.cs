using System;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// This is the basic model of the result
    /// </summary>
    [Serializable]
    public class BasicResult : BaseVisualReportItem
    {
        /// <summary>
        /// This is the destination id
        /// </summary>
        public int DestinationId { get; set; }

        /// <summary>
        /// This is the destination name
        /// </summary>
        public string DestinationName { get; set; }
    }
}
