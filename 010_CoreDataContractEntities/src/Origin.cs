/*
 * Holds one origin under an OriginHeader, with a name, a text location, optional coordinates, a
 * suspend flag and a weight factor. The geometry is built from LocationString on each read.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Core.Common;
using Microsoft.SqlServer.Types;


namespace Core.Data.Contract.Entities
{
    public class Origin
    {
        /// <summary>
        /// A new origin starts with a weight of 1. When the entity framework loads a row, it calls
        /// this constructor and then sets the properties, so a null stored weight still overwrites
        /// the default.
        /// </summary>
        public Origin()
        {
            WeightFactor = 1;
        }

        /// <summary>
        /// Not stored. Each read converts LocationString with ToSqlGeometry.
        /// </summary>
        [NotMapped]
        public SqlGeometry LocationGeometry
        {
            get
            {
                return LocationString.ToSqlGeometry();
            }
        }

        public string LocationString { get; set; }

        public string Name { get; set; }

        public virtual OriginHeader OriginHeader { get; set; }

        public int OriginHeaderId { get; set; }

        public int OriginId { get; set; }

        public bool Suspend { get; set; }

        public double? WeightFactor { get; set; }

        /// <summary>
        /// The coordinates are independent of LocationString, and nothing here keeps them
        /// consistent.
        /// </summary>
        public double? XCoord { get; set; }

        public double? YCoord { get; set; }

        /// <summary>
        /// Matching identifer to assist the needs of network transformation
        /// </summary>
        public string MatchId { get; set; }
    }
}
