/*
 * Maps the vwWrongStopIdsInTripTime entity to vwWrongStopIdsInTripTimes, keyed by PTNetworkId plus
 * TripTimeId. Neither key part is database-generated. VehicleType is capped at 20 characters, and
 * every property maps to a same-named column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Core.Data.Contract.Entities;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class vwWrongStopIdsInTripTimeMap : EntityTypeConfiguration<vwWrongStopIdsInTripTime>
    {
        public vwWrongStopIdsInTripTimeMap()
        {
            // Primary Key
            HasKey(t => new { t.PTNetworkId, t.TripTimeId });

            // Properties
            Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Rows are identified only by the pair, so two rows sharing PTNetworkId and TripTimeId
            // would be treated as the same entity.
            Property(t => t.TripTimeId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // The 20-character limit applies to validation and to any column schema that Entity
            // Framework generates.
            Property(t => t.VehicleType)
                .HasMaxLength(20);

            // Table & Column Mappings
            ToTable("vwWrongStopIdsInTripTimes");
            Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");
            Property(t => t.TripTimeId).HasColumnName("TripTimeId");
            Property(t => t.StopId).HasColumnName("StopId");
            Property(t => t.TripHeaderId).HasColumnName("TripHeaderId");
            Property(t => t.DepartureTime).HasColumnName("DepartureTime");
            Property(t => t.ArrivalTime).HasColumnName("ArrivalTime");
            Property(t => t.VehicleType).HasColumnName("VehicleType");
        }
    }
}
