/*
 * Maps RouteHeader to the RouteHeader table, keyed by network id and route header id, both
 * supplied by the caller rather than the database. Each header must belong to a PTNetwork, may
 * point to a RouteDirection, and owns RouteStopDistances that each require a header.
 */
using Core.Data.Contract.Entities;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class RouteHeaderMap : EntityTypeConfiguration<RouteHeader>
    {
        public RouteHeaderMap()
        {
            // Primary Key
            this.HasKey(t => new { t.PTNetworkId, t.RouteHeaderId });

            // Properties
            this.Property(t => t.PTNetworkId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            this.Property(t => t.RouteHeaderId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            this.Property(t => t.Code).HasMaxLength(6);

            this.ToTable("RouteHeader");
            this.Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");
            this.Property(t => t.RouteHeaderId).HasColumnName("RouteHeaderId");
            this.Property(t => t.ServiceId).HasColumnName("ServiceId");
            this.Property(t => t.RouteDirectionId).HasColumnName("RouteDirectionId");
            this.Property(t => t.Code).HasColumnName("Code");
            this.Property(t => t.NumberOfStops).HasColumnName("NumberOfStops");
            this.Property(t => t.Suspend).HasColumnName("Suspend");

            // Relationships
            this.HasRequired(t => t.PTNetwork)
                .WithMany(t => t.RouteHeaders)
                .HasForeignKey(d => d.PTNetworkId);
            // The direction foreign key reuses PTNetworkId, so a header can only reference a
            // direction in its own network; EF pairs these two properties with the direction's key
            // by position.
            this.HasOptional(t => t.RouteDirection)
                .WithMany(t => t.RouteHeaders)
                .HasForeignKey(d => new { d.PTNetworkId, d.RouteDirectionId });
            // The foreign key lists PTNetworkId then RouteHeaderId, the same order as the key
            // declared above, which is how EF matches the columns.
            this.HasMany(t => t.RouteStopDistances)
                .WithRequired(t => t.RouteHeader)
                .HasForeignKey(d => new { d.PTNetworkId, d.RouteHeaderId });

        }
    }
}
