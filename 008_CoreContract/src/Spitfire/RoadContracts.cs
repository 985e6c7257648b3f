using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Types;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// Direction of travel on a road feature, as stored in its Direction: open both ways, only from
    /// its first point (A) to its last (B), or only from B to A.
    /// </summary>
    public enum Direction
    {
        BtoA = -1,
        Both = 0,
        AtoB = 1
    }

    /// <summary>
    /// The direction a value of a source file's direction column stands for (same values as
    /// <see cref="Direction"/>).
    /// </summary>
    public enum RoadDirection
    {
        BtoA = Direction.BtoA,
        Both = Direction.Both,
        AtoB = Direction.AtoB
    }

    /// <summary>
    /// The speeds of a road, in km/h, for each mode and direction.
    /// </summary>
    [Serializable]
    public class RoadTypeSpeed
    {
        public double CarSpeed { get; set; }
        public double ReverseCarSpeed { get; set; }
        public double Car2 { get; set; }
        public double RevCar2 { get; set; }
        public double Car3 { get; set; }
        public double RevCar3 { get; set; }
        public double Car4 { get; set; }
        public double RevCar4 { get; set; }
        public double Car5 { get; set; }
        public double RevCar5 { get; set; }
        public double Car6 { get; set; }
        public double RevCar6 { get; set; }
        public double CycleSpeed { get; set; }
        public double ReverseCycleSpeed { get; set; }
        public double WalkSpeed { get; set; }
        public double ReverseWalkSpeed { get; set; }
    }

    /// <summary>
    /// A road type with its default speeds (mirrors RoadType).
    /// </summary>
    [Serializable]
    public class RoadTypeContract : RoadTypeSpeed
    {
        public int Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// One road link of a road network (mirrors RoadNetworkFeature); speeds in km/h, Length in
    /// the units of the geometry.
    /// </summary>
    [Serializable]
    public class RoadNetworkFeatureContract : RoadTypeSpeed
    {
        public int RoadFeatureId { get; set; }
        public string RoadLinkId { get; set; }
        public string USRN { get; set; }
        public int? Code { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public int? Nature { get; set; }
        /// <summary>
        /// A <see cref="Spitfire.Direction"/> value.
        /// </summary>
        public int? Direction { get; set; }
        public int? Type { get; set; }
        public int? AGradeSeparation { get; set; }
        public int? BGradeSeparation { get; set; }
        public double Length { get; set; }
        public SqlGeometry Location { get; set; }
        public List<RoadNetworkFeatureRestrictionContract> RoadNetworkFeatureRestrictions { get; set; }
    }

    /// <summary>
    /// A road link as a query returns it, with its geometry as WKT; it maps onto
    /// RoadNetworkFeatureContract member by member (Location through GeomtryTypeConverter).
    /// </summary>
    [Serializable]
    public class RoadNetworkFeatureWithStringLocation : RoadTypeSpeed
    {
        public int RoadFeatureId { get; set; }
        public string RoadLinkId { get; set; }
        public string USRN { get; set; }
        public int? Code { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public int? Nature { get; set; }
        public int? Direction { get; set; }
        public int? Type { get; set; }
        public int? AGradeSeparation { get; set; }
        public int? BGradeSeparation { get; set; }
        public double Length { get; set; }
        public string Location { get; set; }
    }

    /// <summary>
    /// A road network header (mirrors RoadNetwork; HeaderId is its RoadNetworkId).
    /// </summary>
    [Serializable]
    public class RoadNetworkContract : BaseSpitfireDatabaseContractObject
    {
        public List<RoadNetworkFeatureContract> RoadNetworkFeatures { get; set; }
    }

    /// <summary>
    /// Codes of a turn restriction's fields.
    /// </summary>
    public static class RoadNetworkFeatureRestrictionParameter
    {
        /// <summary>
        /// What a restriction orders; the values are those of the GML road import's instructions.
        /// </summary>
        public enum Instruction
        {
            OneWay = Privora.IO.Contract.GMLRoad.Instruction.ONE_WAY_FOR_TRAFFIC
        }
    }
}
