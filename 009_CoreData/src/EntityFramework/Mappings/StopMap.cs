using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    /// <summary>
    /// Maps a stop to the Stop table, keyed by network and stop id; route stops and trip times
    /// refer to it by (PTNetworkId, StopId).
    /// </summary>
    public class StopMap : EntityTypeConfiguration<Stop>
    {
        public StopMap()
        {
            // Primary Key
            HasKey(t => new { t.PTNetworkId, t.StopId });

            // Properties
            Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.StopId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("Stop");

            // Relationships
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.Stops)
                .HasForeignKey(d => d.PTNetworkId);
            HasMany(t => t.TripTimes)
                .WithOptional(t => t.Stop)
                .HasForeignKey(d => new { d.PTNetworkId, d.StopId });
        }
    }
}
