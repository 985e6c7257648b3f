using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    /// <summary>
    /// Maps a service to the Service table, keyed by network and service id like DRTServiceMap,
    /// so bookings and route headers refer to it by (PTNetworkId, ServiceId).
    /// </summary>
    public class ServiceMap : EntityTypeConfiguration<Service>
    {
        public ServiceMap()
        {
            // Primary Key
            HasKey(t => new { t.PTNetworkId, t.ServiceId });

            // Properties
            Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.ServiceId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("Service");

            // Relationships
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.Services)
                .HasForeignKey(d => d.PTNetworkId);
        }
    }
}
