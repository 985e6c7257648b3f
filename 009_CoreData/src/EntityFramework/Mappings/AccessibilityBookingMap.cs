/*
 * Maps AccessibilityBooking to its table, keyed by Id and PTNetworkId. It also links each booking
 * to a required Service through the composite foreign key of PTNetworkId and ServiceId.
 */
using Core.Data.Contract.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class AccessibilityBookingMap : EntityTypeConfiguration<AccessibilityBooking>
    {
        public AccessibilityBookingMap()
        {
            // Primary Key
            HasKey(t => new { t.Id, t.PTNetworkId });

            // Table & Column Mappings
            ToTable("AccessibilityBooking");
            // Id has no column mapping here, so it keeps the default column name Id.
            Property(t => t.WheelchairBookingRequired).HasColumnName("WheelchairBookingRequired");
            Property(t => t.BookingMethod).HasColumnName("BookingMethod");
            Property(t => t.BookingUrl).HasColumnName("BookingUrl");
            Property(t => t.Note).HasColumnName("Note");
            // These two properties form the foreign key to Service. The order inside the key
            // (PTNetworkId, then ServiceId) must match the order of Service's own key.
            Property(t => t.ServiceId).HasColumnName("ServiceId");
            Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");

            // Relationships
            HasRequired(t => t.Service)
                .WithMany(t => t.OperatorAccessibilityBookings)
                .HasForeignKey(d => new { d.PTNetworkId, d.ServiceId });
        }
    }
}
