namespace PointMap.Delegates
{
    /// <summary>
    /// Receives progress from long-running readers; the caller decides how to show it.
    /// </summary>
    public delegate void ProgressNotifier(ProgressNotifierParams progressNotifierParams);

    public class ProgressNotifierParams
    {
        /// <summary>
        /// Overall progress from 0 to 100.
        /// </summary>
        public int PercentProgress { get; set; }
    }
}
