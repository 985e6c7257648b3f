/*
 * Pairs a feature collection of any type with a byte length stored as a long.
 */
namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    public struct PostProcessingQueueItem<T>
    {
        public T FeatureCollection { get; set; }
        public long TotalByteLength { get; set; }
    }
}
