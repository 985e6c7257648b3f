/*
 * Entity Framework fluent mapping that stores AccessVehicleEquipment rows in the
 * AccessVehicleEquipment table. The key is the pair of Id and PTNetworkId, and Id values are
 * supplied by the application. Each column is named explicitly, and every row must belong to a
 * PTNetwork, which exposes the rows through its AccessVehicleEquipments collection.
 */
using Core.Data.Contract.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class AccessVehicleEquipmentMap : EntityTypeConfiguration<AccessVehicleEquipment>
    {
        public AccessVehicleEquipmentMap()
        {
            // Primary Key
            HasKey(t => new { t.Id, t.PTNetworkId });
            // The database does not generate Id, so every new entity must carry an Id before it is
            // saved. Because the key also includes PTNetworkId, the same Id can appear once in
            // each network.
            Property(t => t.Id ).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("AccessVehicleEquipment");
            // Column names match the property names. Keeping them explicit means a later property
            // rename will not silently change the column it reads.
            Property(t => t.Id).HasColumnName("Id");
            Property(t => t.LowFloor).HasColumnName("LowFloor");
            Property(t => t.Hoist).HasColumnName("Hoist");
            Property(t => t.HoistOperatingRadius).HasColumnName("HoistOperatingRadius");
            Property(t => t.Ramp).HasColumnName("Ramp");
            Property(t => t.RampBearingCapacity).HasColumnName("RampBearingCapacity");
            Property(t => t.BoardingHeight).HasColumnName("BoardingHeight");
            Property(t => t.GapToPlatform).HasColumnName("GapToPlatform");
            Property(t => t.WidthOfAccessArea).HasColumnName("WidthOfAccessArea");
            Property(t => t.HeightOfAccessArea).HasColumnName("HeightOfAccessArea");
            Property(t => t.AutomaticDoors).HasColumnName("AutomaticDoors");
            Property(t => t.SuitableFor).HasColumnName("SuitableFor");
            Property(t => t.AssistanceNeeded).HasColumnName("AssistanceNeeded");
            Property(t => t.AssistedBoardingLocation).HasColumnName("AssistedBoardingLocation");
            Property(t => t.GuideDogsAllowed).HasColumnName("GuideDogsAllowed");
            Property(t => t.Name).HasColumnName("Name");
            // These seven day columns sit beside StartTime, EndTime and DayOffset, and all of them
            // are mapped by name only, with no constraints added here.
            Property(t => t.Monday).HasColumnName("Monday");
            Property(t => t.Tuesday).HasColumnName("Tuesday");
            Property(t => t.Wednesday).HasColumnName("Wednesday");
            Property(t => t.Thursday).HasColumnName("Thursday");
            Property(t => t.Friday).HasColumnName("Friday");
            Property(t => t.Saturday).HasColumnName("Saturday");
            Property(t => t.Sunday).HasColumnName("Sunday");
            Property(t => t.StartTime).HasColumnName("StartTime");
            Property(t => t.EndTime).HasColumnName("EndTime");
            Property(t => t.DayOffset).HasColumnName("DayOffset");

            // Relationships
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.AccessVehicleEquipments)
                .HasForeignKey(d => d.PTNetworkId);

        }
    }
}
