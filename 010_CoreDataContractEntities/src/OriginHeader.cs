/*
 * A named set of origins, carrying a description, source and extent, whose Origin rows are held in
 * a collection that the constructor sets up.
 */
using System.Collections.Generic;

namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// A named set of origins. Same layout as DestinationHeader.
    /// </summary>
    public class OriginHeader : BaseEntity
    {
        public OriginHeader()
        {
            // Starts empty rather than null, so callers can add origins straight away.
            Origins = new List<Origin>();
        }

        public int OriginHeaderId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Source { get; set; }
        public string Extent { get; set; }
        public virtual ICollection<Origin> Origins { get; set; }
    }
}
