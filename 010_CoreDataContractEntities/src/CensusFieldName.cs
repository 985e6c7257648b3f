/*
 * Holds fifty string columns, FieldName1 to FieldName50, for one CensusHeader. This matches the
 * fifty numbered Field slots that Census keeps under the same header key. The Key attribute makes
 * CensusFieldNamesNameId the primary key, since its name does not match the class name by
 * convention.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public class CensusFieldName
    {
        /// <summary>
        /// Key is needed here because the property name does not end as ClassName plus Id.
        /// </summary>
        [Key]
        public int CensusFieldNamesNameId { get; set; }
        /// <summary>
        /// ForeignKey binds this navigation to CensusHeaderId, the same key that Census rows use
        /// for their header.
        /// </summary>
        [ForeignKey("CensusHeaderId")]
        public virtual CensusHeader CensusHeader { get; set; }
        public int CensusHeaderId { get; set; }

        /// <summary>
        /// Every FieldName is a plain string with no length limit or required check, so an empty or
        /// null name is accepted.
        /// </summary>
        public string FieldName1 { get; set; }
        public string FieldName2 { get; set; }
        public string FieldName3 { get; set; }
        public string FieldName4 { get; set; }
        public string FieldName5 { get; set; }
        public string FieldName6 { get; set; }
        public string FieldName7 { get; set; }
        public string FieldName8 { get; set; }
        public string FieldName9 { get; set; }
        public string FieldName10 { get; set; }
        public string FieldName11 { get; set; }
        public string FieldName12 { get; set; }
        public string FieldName13 { get; set; }
        public string FieldName14 { get; set; }
        public string FieldName15 { get; set; }
        public string FieldName16 { get; set; }
        public string FieldName17 { get; set; }
        public string FieldName18 { get; set; }
        public string FieldName19 { get; set; }
        public string FieldName20 { get; set; }
        public string FieldName21 { get; set; }
        public string FieldName22 { get; set; }
        public string FieldName23 { get; set; }
        public string FieldName24 { get; set; }
        public string FieldName25 { get; set; }
        public string FieldName26 { get; set; }
        public string FieldName27 { get; set; }
        public string FieldName28 { get; set; }
        public string FieldName29 { get; set; }
        public string FieldName30 { get; set; }
        public string FieldName31 { get; set; }
        public string FieldName32 { get; set; }
        public string FieldName33 { get; set; }
        public string FieldName34 { get; set; }
        public string FieldName35 { get; set; }
        public string FieldName36 { get; set; }
        public string FieldName37 { get; set; }
        public string FieldName38 { get; set; }
        public string FieldName39 { get; set; }
        public string FieldName40 { get; set; }
        public string FieldName41 { get; set; }
        public string FieldName42 { get; set; }
        public string FieldName43 { get; set; }
        public string FieldName44 { get; set; }
        public string FieldName45 { get; set; }
        public string FieldName46 { get; set; }
        public string FieldName47 { get; set; }
        public string FieldName48 { get; set; }
        public string FieldName49 { get; set; }
        public string FieldName50 { get; set; }   
    }
}
