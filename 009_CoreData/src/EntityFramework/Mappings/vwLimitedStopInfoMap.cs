/*
 * Maps the vwLimitedStopInfo entity onto vwLimitedStopInfo, keyed by network and stop id, with a
 * length-limited Code column.
 */
using Core.Data.Contract;
using Core.Data.Contract.Entities;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class vwLimitedStopInfoMap : EntityTypeConfiguration<vwLimitedStopInfo>
    {
        public vwLimitedStopInfoMap()
        {
            // Primary Key
            this.HasKey(t => new { t.PTNetworkId, t.StopId });

            // Properties
            this.Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Both key parts are marked as not generated, so Entity Framework takes the stored
            // values as they are and does not expect the database to supply them.
            this.Property(t => t.StopId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // A Code longer than 12 characters fails Entity Framework's validation before saving.
            this.Property(t => t.Code)
                .HasMaxLength(12);

            // Table & Column Mappings
            this.ToTable("vwLimitedStopInfo");
            this.Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");
            this.Property(t => t.StopId).HasColumnName("StopId");
            this.Property(t => t.Code).HasColumnName("Code");
        }
    }
}
