/*
 * Holds one census row: a code, a location and fifty numbered nullable integer slots, all grouped
 * under a CensusHeader. The class gives the slots no meaning. CensusFieldName holds fifty string
 * columns numbered the same way under the same header key. The location is stored only as text,
 * and a geometry is built from it when read.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Core.Common;

using Microsoft.SqlServer.Types;

namespace Core.Data.Contract.Entities
{
    public class Census
    {
        public int CensusId { get; set; }        

        /// <summary>
        /// The ForeignKey attribute names CensusHeaderId as the key for this navigation, so the id
        /// and the navigation describe the same header.
        /// </summary>
        [ForeignKey("CensusHeaderId")]
        public virtual CensusHeader CensusHeader { get; set; }

        public string Code { get; set; }        
        
        public int CensusHeaderId { get; set; }

        /// <summary>
        /// Each slot is nullable, so a missing value stays null and is not mixed up with a stored
        /// 0.
        /// </summary>
        public int? Field1 { get; set; }

        public int? Field2 { get; set; }

        public int? Field3 { get; set; }

        public int? Field4 { get; set; }

        public int? Field5 { get; set; }

        public int? Field6 { get; set; }

        public int? Field7 { get; set; }

        public int? Field8 { get; set; }

        public int? Field9 { get; set; }

        public int? Field10 { get; set; }

        public int? Field11 { get; set; }

        public int? Field12 { get; set; }

        public int? Field13 { get; set; }

        public int? Field14 { get; set; }

        public int? Field15 { get; set; }

        public int? Field16 { get; set; }

        public int? Field17 { get; set; }

        public int? Field18 { get; set; }

        public int? Field19 { get; set; }

        public int? Field20 { get; set; }

        public int? Field21 { get; set; }

        public int? Field22 { get; set; }

        public int? Field23 { get; set; }

        public int? Field24 { get; set; }

        public int? Field25 { get; set; }

        public int? Field26 { get; set; }

        public int? Field27 { get; set; }

        public int? Field28 { get; set; }

        public int? Field29 { get; set; }

        public int? Field30 { get; set; }

        public int? Field31 { get; set; }

        public int? Field32 { get; set; }

        public int? Field33 { get; set; }

        public int? Field34 { get; set; }

        public int? Field35 { get; set; }

        public int? Field36 { get; set; }

        public int? Field37 { get; set; }

        public int? Field38 { get; set; }

        public int? Field39 { get; set; }

        public int? Field40 { get; set; }

        public int? Field41 { get; set; }

        public int? Field42 { get; set; }

        public int? Field43 { get; set; }

        public int? Field44 { get; set; }

        public int? Field45 { get; set; }

        public int? Field46 { get; set; }

        public int? Field47 { get; set; }

        public int? Field48 { get; set; }

        public int? Field49 { get; set; }

        public int? Field50 { get; set; }
        
        /// <summary>
        /// This string is the only persisted form of the census location.
        /// </summary>
        public string LocationString { get; set; }

        /// <summary>
        /// NotMapped keeps this off the table, and the getter has no setter or cache. Every read
        /// calls ToSqlGeometry on LocationString again, so the geometry changes whenever
        /// LocationString is set.
        /// </summary>
        [NotMapped]
        public SqlGeometry LocationGeometry
        {
            get
            {
                return LocationString.ToSqlGeometry();
            }
        }
    }
}
