// Stands in for the enumerations of the routing engine's contract (Spitfire.Contract, not
// available here), with the members the code names.
namespace Spitfire.Contract
{
    /// <summary>
    /// Kind of one leg of a journey. None is no leg; the leg kinds run from 1 upwards without
    /// gaps, because a result report keeps the time of kind n in column n - 1.
    /// </summary>
    public enum JourneyType
    {
        None = 0,
        Walk = 1,
        Wait = 2,
        PublicTransport = 3
    }

    /// <summary>
    /// Speed column of the road network a calculation drives on: Zero to Five are the six car
    /// speeds (CarSpeed, Car2 ... Car6), then walking and cycling. Stored as its number.
    /// </summary>
    public enum SpeedColumn
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Walk = 6,
        Cycle = 7
    }

    public enum AccessibilityType
    {
        Origin,
        Destination,
        PublicTransport,
        Road,
        Cycle,
        Walk
    }

    public enum CalculationType
    {
        Full
    }

    public enum CalculationDirection
    {
        Both
    }
}
