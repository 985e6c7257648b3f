/*
 * Tells Entity Framework how to store TripTime rows in the TripTime table. Each row is keyed by
 * network and trip time id. Each property gets an explicit column name. Each row has an optional
 * link to a trip header in the same network.
 */
using Core.Data.Contract;
using Core.Data.Contract.Entities;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class TripTimeMap : EntityTypeConfiguration<TripTime>
    {
        public TripTimeMap()
        {
            // Primary Key
            this.HasKey(t => new { t.PTNetworkId, t.TripTimeId });

            // Properties
            this.Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Neither key part is generated by the database, so code creating a TripTime must
            // assign TripTimeId itself, unique within its PTNetworkId.
            this.Property(t => t.TripTimeId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Table & Column Mappings
            this.ToTable("TripTime");
            this.Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");
            this.Property(t => t.TripTimeId).HasColumnName("TripTimeId");
            this.Property(t => t.StopId).HasColumnName("StopId");
            // TripHeaderId together with PTNetworkId forms the foreign key to TripHeader
            // configured below. Because the key reuses PTNetworkId, a trip time can only point at
            // a header in its own network.
            this.Property(t => t.TripHeaderId).HasColumnName("TripHeaderId");
            this.Property(t => t.DepartureTime).HasColumnName("DepartureTime");
            this.Property(t => t.ArrivalTime).HasColumnName("ArrivalTime");
            this.Property(t => t.VehicleType).HasColumnName("VehicleType");

            // Relationships
            this.HasOptional(t => t.TripHeader)
                .WithMany(t => t.TripTimes)
                .HasForeignKey(d => new { d.PTNetworkId, d.TripHeaderId });
        }
    }
}
