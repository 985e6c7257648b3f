/*
 * Tells Entity Framework how to store DRTRoute in the DRTRoute table. Each route is keyed by the
 * pair of network id and route id, and both ids are set by the application. Each route must belong
 * to a PTNetwork, which lists it in DRTRoutes.
 */
using System.Data.Entity.ModelConfiguration;
using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    public class DRTRouteMap : EntityTypeConfiguration<DRTRoute>
    {
        public DRTRouteMap()
        {
            // Primary Key
            HasKey(t => new { t.PTNetworkId, t.RouteId });

            // Properties
            Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // The key is the pair, so one RouteId may repeat under different networks.
            Property(t => t.RouteId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("DRTRoute");

            // Relationships
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.DRTRoutes)
                .HasForeignKey(d => d.PTNetworkId);
        }
    }
}
