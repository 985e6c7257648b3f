namespace Privora.IO.Contract.GMLRoad
{
    /// <summary>
    /// Road and path types; the names are the OS descriptive terms with spaces and hyphens removed
    /// (see ITNHelper.RemoveSpaceAndExtraCharacters) and the values are the road type codes, so a
    /// link's Code is (int)Type.
    /// </summary>
    public enum RoadTypes
    {
        Motorway = 3000,
        ARoad = 3001,
        BRoad = 3002,
        MinorRoad = 3004,
        PedestrianisedStreet = 3005,
        PrivateRoadRestrictedAccess = 3006,
        LocalStreet = 3007,
        PrivateRoadPubliclyAccessible = 3008,
        Alley = 3009,
        Footpath = 3010,
        CanalPath = 3011,
        ConnectionSpeed = 3502,
        UrbanMotorway = 3503,
        Bridleway = 3504,
        CyclePath = 3505,
        Footbridge = 3507,
        SharedUse = 3510,
        NotAccessible = 3511,
        ARoadPrimary = 4001,
        BRoadPrimary = 4002,
        ClassifiedUnnumbered = 4004,
        LocalAccessRoad = 4006,
        RestrictedLocalAccessRoad = 4007,
        SecondaryAccessRoad = 4009,
        RestrictedSecondaryAccessRoad = 4010,
        NotClassified = 4011,
        Unclassified = 4012
    }

    /// <summary>
    /// The OS formOfWay terms with spaces removed; 0 means none was read.
    /// </summary>
    public enum RoadNature
    {
        SingleCarriageway = 1,
        DualCarriageway,
        CollapsedDualCarriageway,
        SlipRoad,
        Roundabout,
        ServiceRoad,
        EnclosedTrafficArea,
        TrafficIslandLink,
        TrafficIslandLinkAtJunction,
        EntranceWay,
        EntranceOrExitWay,
        ExitWay,
        Layby,
        Track,
        GuidedBusway,
        SharedUseCarriageway
    }

    /// <summary>
    /// Link directionality as the OS title text with spaces removed, e.g. "in opposite direction".
    /// </summary>
    public enum Direction
    {
        bothdirections,
        indirection,
        inoppositedirection
    }

    /// <summary>
    /// A is the start node of a link and B its end node. For a node, the direction names give the
    /// way the link leaves it (positive from A); a directed link or restriction head names the end
    /// traffic drives towards.
    /// </summary>
    public enum Orientation
    {
        A = 0,
        B = 1,
        POSITIVE_DIRECTION = A,
        NEGATIVE_DIRECTION = B
    }

    public enum Instruction
    {
        ONE_WAY_FOR_TRAFFIC,
        NO_TURN,
        MANDATORY_TURN,
        NO_ENTRY
    }
}
