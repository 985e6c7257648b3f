using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    /// <summary>
    /// Maps a stop of a route to the RouteStop table, keyed by network and route stop id; its
    /// route header and stop are optional and lie in the same network.
    /// </summary>
    public class RouteStopMap : EntityTypeConfiguration<RouteStop>
    {
        public RouteStopMap()
        {
            // Primary Key
            HasKey(t => new { t.PTNetworkId, t.RouteStopId });

            // Properties
            Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.RouteStopId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("RouteStop");

            // Relationships
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.RouteStops)
                .HasForeignKey(d => d.PTNetworkId);
            HasOptional(t => t.RouteHeader)
                .WithMany(t => t.RouteStops)
                .HasForeignKey(d => new { d.PTNetworkId, d.RouteHeaderId });
            HasOptional(t => t.Stop)
                .WithMany(t => t.RouteStops)
                .HasForeignKey(d => new { d.PTNetworkId, d.StopId });
        }
    }
}
