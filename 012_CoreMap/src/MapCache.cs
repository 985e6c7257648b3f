using System.Collections.Generic;
using System.IO;
using Core.Contract;
using Core.Contract.Helpers;
using Core.Contract.Interfaces;
using ThinkGeo.Core;

namespace Core.Map
{
    /// <summary>
    /// One tile cache on disk per source id (or web map), under the temp folder; removing a cache
    /// deletes its tiles, so the next draw fetches them again.
    /// </summary>
    public static class MapCache
    {
        private static readonly Dictionary<string, FileRasterTileCache> Caches = new Dictionary<string, FileRasterTileCache>();

        private static readonly object Lock = new object();

        /// <summary>
        /// The same cache is handed out for the same id until it is removed.
        /// </summary>
        public static RasterTileCache CacheInitiate(string id)
        {
            lock (Lock)
            {
                if (!Caches.TryGetValue(id, out var cache))
                {
                    cache = new FileRasterTileCache(Path.Combine(TempFolderHelper.Folder, "MapCache"), id);
                    Caches.Add(id, cache);
                }

                return cache;
            }
        }

        public static void RemoveCache(SourceCollection sources)
        {
            if (sources == null)
                return;
            foreach (var source in sources)
                RemoveCache(source);
        }

        public static void RemoveCache(IMapVisual visual)
        {
            if (visual != null)
                RemoveCache(visual.Id);
        }

        /// <summary>
        /// An id with no cache is ignored.
        /// </summary>
        public static void RemoveCache(string id)
        {
            if (id == null)
                return;
            lock (Lock)
            {
                if (!Caches.TryGetValue(id, out var cache))
                    return;
                cache.ClearCache();
                Caches.Remove(id);
            }
        }
    }
}
