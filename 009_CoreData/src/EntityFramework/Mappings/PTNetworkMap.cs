using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    /// <summary>
    /// Maps the <see cref="PTNetwork"/> entity to a particular database structure 
    /// </summary>
    public class PTNetworkMap : EntityTypeConfiguration<PTNetwork>
        {
        /// <summary>
        /// Constructor
        /// </summary>
        public PTNetworkMap()
            {
            // Primary Key
            HasKey(t => t.PTNetworkId);

            // Properties
            Property(t => t.Name)
                .HasMaxLength(100);

            // Limits match the origin and destination headers, 100 for Name, 500 for Description,
            // 4000 for Extent.
            Property(t => t.Description)
                .HasMaxLength(500);

            Property(t => t.Extent)
                .HasMaxLength(4000);

            // Table & Column Mappings
            ToTable("PTNetwork");
            // PTNetworkId keeps the default key convention, with no generated-option override as
            // on the point tables.
            Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.Extent).HasColumnName("Extent");
        }
    }
}
