/*
 * Four data kinds: Origin, Destination, RoadNetwork and PTNetwork, numbered 0 to 3.
 */
namespace Core.Contract.Spitfire.DataTransferObjects
{
    public enum SpitfireType
    {
        Origin,
        Destination,
        RoadNetwork,
        PTNetwork,
    }
}
