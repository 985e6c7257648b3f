/*
 * Fluent mapping of ServiceAssistanceService to the ServiceAssistanceService table. The key is a
 * composite of ServiceAssistanceServiceId and PTNetworkId, and the identifier is set by the
 * application. Columns are named explicitly.
 */
using Core.Data.Contract.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class ServiceAssistanceServiceMap : EntityTypeConfiguration<ServiceAssistanceService>
    {
        public ServiceAssistanceServiceMap()
        {
            // Primary Key
            HasKey(t => new { t.ServiceAssistanceServiceId, t.PTNetworkId });
            // No database generation is used, so callers must assign ServiceAssistanceServiceId
            // themselves. Values need to be unique only within a single PTNetworkId.
            Property(t => t.ServiceAssistanceServiceId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("ServiceAssistanceService");
            Property(t => t.ServiceAssistanceServiceId).HasColumnName("ServiceAssistanceServiceId");
            // ServiceId is mapped as a plain column. No relationship to Service is configured in
            // this file, so no foreign key constraint comes from here.
            Property(t => t.ServiceId).HasColumnName("ServiceId");
            Property(t => t.AssistanceServiceType).HasColumnName("AssistanceServiceType");
            Property(t => t.AssistanceAvailability).HasColumnName("AssistanceAvailability");
            Property(t => t.AccessibilityTrainedStaff).HasColumnName("AccessibilityTrainedStaff");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Staffing).HasColumnName("Staffing");
            Property(t => t.AccessibilityTools).HasColumnName("AccessibilityTools");
            Property(t => t.Languages).HasColumnName("Languages");
            Property(t => t.EmergencyServices).HasColumnName("EmergencyServices");
            Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");

            // Every row must have a PTNetwork. PTNetworkId is both part of the key and the foreign
            // key to PTNetwork.
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.ServiceAssistanceServices)
                .HasForeignKey(d => d.PTNetworkId);

        }
    }
}
