/*
 * Stores one origin's total accessibility index under a PTALResultHeader. The pair of header id
 * and origin id forms the key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Core.Data.Contract.Entities
{
    public class PTALResult
    {
        public PTALResult()
        {
        }

        /// <summary>
        /// Column order 0 and 1 make a composite key, so each origin can appear only once per
        /// header.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public int PTALResultHeaderId { get; set; }

        [Key]
        [Column(Order = 1)]
        public int OriginId { get; set; }

        public double TotalAccessibilityIndex { get; set; }

        [ForeignKey("PTALResultHeaderId")]
        public virtual PTALResultHeader PTALResultHeader { get; set; }
    }
}
