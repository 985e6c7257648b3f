/*
 * Holds one road link of a road network: identifiers, classification codes, length, forward and
 * reverse speeds per travel mode, its restrictions and a location kept as text. The geometry is
 * not stored; it is built from LocationString whenever LocationGeometry is read.
 */
using Microsoft.SqlServer.Types;
using Core.Common;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public class RoadNetworkFeature
    {
        public int RoadNetworkId { get; set; }
        [Key]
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
        /// <summary>
        /// Each forward speed has a Reverse or Rev twin; all are nullable, so a mode without a
        /// speed stays null rather than 0.
        /// </summary>
        public double? Length { get; set; }
        public double? CarSpeed { get; set; }
        public double? ReverseCarSpeed { get; set; }
        public double? CycleSpeed { get; set; }
        public double? ReverseCycleSpeed { get; set; }
        public double? WalkSpeed { get; set; }
        public double? ReverseWalkSpeed { get; set; }
        public double? Car2 { get; set; }
        public double? RevCar2 { get; set; }
        public double? Car3 { get; set; }
        public double? RevCar3 { get; set; }
        public double? Car4 { get; set; }
        public double? RevCar4 { get; set; }
        public double? Car5 { get; set; }
        public double? RevCar5 { get; set; }
        public double? Car6 { get; set; }
        public double? RevCar6 { get; set; }
        public string LocationString { get; set; }

        /// <summary>
        /// Not mapped and expression-bodied, so each read converts LocationString again through the
        /// ToSqlGeometry extension; keep the result in a local when reading it in a loop.
        /// </summary>
        [NotMapped]
        public SqlGeometry LocationGeometry => LocationString.ToSqlGeometry();

        public virtual RoadNetwork RoadNetwork { get; set; }
        public virtual ICollection<RoadNetworkFeatureRestriction> RoadNetworkFeatureRestrictions { get; set; }
    }
}
