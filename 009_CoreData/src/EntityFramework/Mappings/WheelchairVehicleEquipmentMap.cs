/*
 * Configures how Entity Framework maps WheelchairVehicleEquipment to the
 * WheelchairVehicleEquipment table. The key combines Id with PTNetworkId, and Id is never
 * generated by the database. Each property maps to a column of the same name. Each row must belong
 * to one PTNetwork, linked through PTNetworkId, and a network exposes its rows as
 * WheelchairVehicleEquipments.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Core.Data.Contract.Entities;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class WheelchairVehicleEquipmentMap : EntityTypeConfiguration<WheelchairVehicleEquipment>
    {
        /// <summary>
        /// Because the key is composite, the same Id may appear once per network, so callers must
        /// set both Id and PTNetworkId before saving.
        /// </summary>
        public WheelchairVehicleEquipmentMap()
        {
            // Primary Key
            HasKey(t => new { t.Id, t.PTNetworkId });

            // Properties
            Property(t => t.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("WheelchairVehicleEquipment");
            // Column names equal property names, so renaming a property keeps the mapping only if
            // the column string here stays unchanged.
            Property(t => t.Id).HasColumnName("Id");
            Property(t => t.SuitableFor).HasColumnName("SuitableFor");
            Property(t => t.BookingRequired).HasColumnName("BookingRequired");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.NumberOfWheelChairAreas).HasColumnName("NumberOfWheelChairAreas");
            Property(t => t.WidthOfAccessArea).HasColumnName("WidthOfAccessArea");
            Property(t => t.HeightOfAccessArea).HasColumnName("HeightOfAccessArea");
            Property(t => t.WheelchairTurningCircle).HasColumnName("WheelchairTurningCircle");
            Property(t => t.BookingNumber).HasColumnName("BookingNumber");
            // The seven weekday flags each get their own column and are not packed into one value.
            Property(t => t.Monday).HasColumnName("Monday");
            Property(t => t.Tuesday).HasColumnName("Tuesday");
            Property(t => t.Wednesday).HasColumnName("Wednesday");
            Property(t => t.Thursday).HasColumnName("Thursday");
            Property(t => t.Friday).HasColumnName("Friday");
            Property(t => t.Saturday).HasColumnName("Saturday");
            Property(t => t.Sunday).HasColumnName("Sunday");
            // StartTime, EndTime and DayOffset are stored as plain columns; nothing here limits
            // their values or checks that they agree with each other.
            Property(t => t.StartTime).HasColumnName("StartTime");
            Property(t => t.EndTime).HasColumnName("EndTime");
            Property(t => t.DayOffset).HasColumnName("DayOffset");

            // Relationships
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.WheelchairVehicleEquipments)
                .HasForeignKey(d => d.PTNetworkId);
        }
    }
}
