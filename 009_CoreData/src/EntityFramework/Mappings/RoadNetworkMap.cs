/*
 * Maps RoadNetwork to the RoadNetwork table with RoadNetworkId as its single key, length limits on
 * four string columns and explicit column names; the link to its features is configured on the
 * feature side.
 */
using Core.Data.Contract.Entities;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class RoadNetworkMap : EntityTypeConfiguration<RoadNetwork>
    {
        public RoadNetworkMap()
        {
            // Primary Key
            this.HasKey(t => t.RoadNetworkId);

            // Properties
            this.Property(t => t.Name).HasMaxLength(100);
            this.Property(t => t.Description).HasMaxLength(500);
            this.Property(t => t.Path).HasMaxLength(500);
            this.Property(t => t.Extent).HasMaxLength(4000);

            this.ToTable("RoadNetwork");
            // RoadNetworkId has no generation option set, so if it is an integer, EF's conventions
            // treat this single key as store-generated.
            this.Property(t => t.RoadNetworkId).HasColumnName("RoadNetworkId");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.Description).HasColumnName("Description");
            this.Property(t => t.Path).HasColumnName("Path");
            this.Property(t => t.Extent).HasColumnName("Extent");
        }
    }
}
