/*
 * An entity for a named destination set with its source and extent, owning its Destination rows.
 */
using System.Collections.Generic;

namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// A named set of destinations. Same layout as OriginHeader.
    /// </summary>
    public class DestinationHeader : BaseEntity
    {
        public DestinationHeader()
        {
            // Starts empty, so destinations can be added to a new header without a null check.
            Destinations = new List<Destination>();
        }

        public int DestinationHeaderId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Source { get; set; }
        public string Extent { get; set; }
        public virtual ICollection<Destination> Destinations { get; set; }
    }
}
