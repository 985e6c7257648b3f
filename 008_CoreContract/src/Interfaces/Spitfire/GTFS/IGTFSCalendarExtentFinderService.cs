/*
 * Contract that builds a GTFS calendar extent model from several file paths at once.
 */
using Core.Contract.Gtfs;

namespace Core.Contract.Interfaces.Spitfire.GTFS
{
    public interface IGTFSCalendarExtentFinderService
    {
        GtfsCalendarExtentModel LoadExtent(string[] paths);
    }
}
