/*
 * Configures how Entity Framework stores DestinationHeader rows: a single-column key, length
 * limits on four text properties, and explicit table and column names. The constructor builds the
 * whole configuration, which only takes effect once the map is added to a model builder.
 */
using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    /// <summary>
    /// Maps the <see cref="DestinationHeader"/> entity to a particular database structure 
    /// </summary>
    public class DestinationHeaderMap : EntityTypeConfiguration<DestinationHeader>
        {
        /// <summary>
        /// Constructor
        /// </summary>
        public DestinationHeaderMap()
            {
            // Primary Key
            HasKey(t => t.DestinationHeaderId);

            // Properties
            Property(t => t.Name)
                .HasMaxLength(100);

            Property(t => t.Description)
                .HasMaxLength(500);

            Property(t => t.Source)
                .HasMaxLength(50);

            // Extent allows up to 4000 characters, the widest bound in these maps.
            Property(t => t.Extent)
                .HasMaxLength(4000);

            // Table & Column Mappings
            ToTable("DestinationHeader");
            // Column names are spelled out, so renaming a property in code leaves the stored
            // column unchanged. Calling Property again on the same member adds to its earlier
            // length setting rather than replacing it.
            Property(t => t.DestinationHeaderId).HasColumnName("DestinationHeaderId");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.Source).HasColumnName("Source");
            Property(t => t.Extent).HasColumnName("Extent");
        }
    }
}
