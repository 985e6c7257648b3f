/*
 * Maps vwPTNetworkSummary onto the object of the same name. All seven columns are mapped, and
 * every one of them is part of the key. None is marked as generated by the database.
 */
using Core.Data.Contract;
using Core.Data.Contract.Entities;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class vwPTNetworkSummaryMap : EntityTypeConfiguration<vwPTNetworkSummary>
    {
        /// <summary>
        /// The key spans all seven columns rather than PTNetworkId alone. Two rows are therefore
        /// the same entity only when every value matches. A network whose Max values change between
        /// queries is tracked as a different entity.
        /// </summary>
        public vwPTNetworkSummaryMap()
        {
            // Primary Key
            this.HasKey(t => new 
            { 
                t.PTNetworkId, 
                t.MaxServiceId, 
                t.MaxRouteHeaderId, 
                t.MaxRouteStopId, 
                t.MaxTripTimeId, 
                t.MaxTripHeaderId, 
                t.MaxStopId 
            });

            // Properties
            this.Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Every Max key part below gets the same not-generated option as PTNetworkId, so the
            // database is never asked to produce any of them.
            this.Property(t => t.MaxServiceId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            this.Property(t => t.MaxRouteHeaderId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            this.Property(t => t.MaxRouteStopId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            this.Property(t => t.MaxTripTimeId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            this.Property(t => t.MaxTripHeaderId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // This is the last of the seven key parts flagged this way, keeping the key
            // consistent.
            this.Property(t => t.MaxStopId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Table & Column Mappings
            this.ToTable("vwPTNetworkSummary");
            // Column names repeat the property names exactly. Renaming a property therefore needs
            // the matching HasColumnName kept in step with the database column, or queries will
            // fail.
            this.Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");
            this.Property(t => t.MaxServiceId).HasColumnName("MaxServiceId");
            this.Property(t => t.MaxRouteHeaderId).HasColumnName("MaxRouteHeaderId");
            this.Property(t => t.MaxRouteStopId).HasColumnName("MaxRouteStopId");
            this.Property(t => t.MaxTripTimeId).HasColumnName("MaxTripTimeId");
            this.Property(t => t.MaxTripHeaderId).HasColumnName("MaxTripHeaderId");
            this.Property(t => t.MaxStopId).HasColumnName("MaxStopId");
        }
    }
}
