/*
 * Configures how Entity Framework stores OriginHeader rows in the same shape as the destination
 * header map. It sets a single-column key, length limits on name, description, source and extent,
 * and explicit table and column names. All settings are applied in the constructor.
 */
using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    /// <summary>
    /// Maps the <see cref="OriginHeader"/> entity to a particular database structure 
    /// </summary>
    public class OriginHeaderMap : EntityTypeConfiguration<OriginHeader>
        {
        /// <summary>
        /// Constructor
        /// </summary>
        public OriginHeaderMap()
            {
            // Primary Key
            HasKey(t => t.OriginHeaderId);

            // Properties
            Property(t => t.Name)
                .HasMaxLength(100);

            Property(t => t.Description)
                .HasMaxLength(500);

            Property(t => t.Source)
                .HasMaxLength(50);

            Property(t => t.Extent)
                .HasMaxLength(4000);

            // Table & Column Mappings
            ToTable("OriginHeader");
            // Repeating Property for a member already given a length extends that configuration
            // rather than replacing it.
            Property(t => t.OriginHeaderId).HasColumnName("OriginHeaderId");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.Source).HasColumnName("Source");
            Property(t => t.Extent).HasColumnName("Extent");
        }
    }
}
