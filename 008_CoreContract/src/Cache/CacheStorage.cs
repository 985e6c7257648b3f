using ThinkGeo.Core;

namespace Core.Contract.Cache
{
    /// <summary>
    /// Values kept for the whole run and shared between parts that do not know each other.
    /// </summary>
    public static class CacheStorage
    {
        /// <summary>
        /// The last position clicked on the main window's map, in map coordinates; null until the
        /// first click.
        /// </summary>
        public static PointShape MainWindowMapLastMouseClickPosition { get; set; }
    }
}
