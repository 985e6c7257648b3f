/*
 * Holds one destination under a DestinationHeader, with a name, description, optional coordinates,
 * a suspend flag and nine generic slots. The three dates, three floats and three strings are all
 * optional. The location is kept as text, and a geometry is built from it each time it is read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Core.Common;

using Microsoft.SqlServer.Types;

namespace Core.Data.Contract.Entities
{
    public class Destination
    {
        /// <summary>
        /// The Date, Float and Str slots carry no meaning in this class. Nullable types let any of
        /// them be left empty.
        /// </summary>
        public DateTime? Date1 { get; set; }
        public DateTime? Date2 { get; set; }
        public DateTime? Date3 { get; set; }
        public string Description { get; set; }
        public virtual DestinationHeader DestinationHeader { get; set; }
        public int DestinationHeaderId { get; set; }
        public int DestinationId { get; set; }
        public double? Float1 { get; set; }
        public double? Float2 { get; set; }
        public double? Float3 { get; set; }
        /// <summary>
        /// NotMapped keeps this geometry off the table. The getter calls ToSqlGeometry on
        /// LocationString each time, so nothing is cached.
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
        public string Str1 { get; set; }
        public string Str2 { get; set; }
        public string Str3 { get; set; }
        public bool Suspend { get; set; }
        /// <summary>
        /// XCoord and YCoord are stored apart from LocationString, and nothing here keeps the two
        /// in step.
        /// </summary>
        public double? XCoord { get; set; }
        public double? YCoord { get; set; }

        /// <summary>
        /// Matching identifer to assist the needs of network transformation
        /// </summary>
        public string MatchId { get; set; }
    }
}
