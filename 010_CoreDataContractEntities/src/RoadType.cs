/*
 * Defines a road type with a code, a name capped at 500 characters, and forward and reverse speeds
 * per travel mode.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Data.Contract.Entities
{
    public class RoadType
    {
        public int Id { get; set; }
        public int Code { get; set; }

        [MaxLength(500)]
        public string Name { get; set; }
        /// <summary>
        /// Unlike the matching fields on RoadNetworkFeature, these speeds are non-nullable doubles,
        /// so an unset speed reads as 0 rather than null.
        /// </summary>
        public double CarSpeed { get; set; }
        public double ReverseCarSpeed { get; set; }
        public double WalkSpeed { get; set; }
        public double ReverseWalkSpeed { get; set; }
        public double CycleSpeed { get; set; }
        public double ReverseCycleSpeed { get; set; }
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
    }
}
