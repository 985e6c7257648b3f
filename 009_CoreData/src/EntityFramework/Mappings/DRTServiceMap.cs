/*
 * Maps DRTService to the DRTService table with a key of network id plus service id, both assigned
 * by the application. It caps the lengths of three text columns, names every column, and ties each
 * service to a required PTNetwork through PTNetworkId.
 */
using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    public class DRTServiceMap : EntityTypeConfiguration<DRTService>
    {
        public DRTServiceMap()
        {
            // Primary Key
            HasKey(t => new {t.PTNetworkId, t.ServiceId});

            // Properties
            Property(t => t.PTNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.ServiceId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // These limits size the columns when the schema is generated, and Entity Framework
            // validation checks them on save. A 41-character Number, for example, is rejected.
            Property(t => t.Number)
                .HasMaxLength(40);

            Property(t => t.OperatorId)
                .HasMaxLength(4);

            Property(t => t.OperatorLegalName)
                .HasMaxLength(200);

            // Table & Column Mappings
            ToTable("DRTService");
            // Each column name equals its property name, so these lines only matter if a column is
            // renamed.
            Property(t => t.PTNetworkId).HasColumnName("PTNetworkId");
            Property(t => t.ServiceId).HasColumnName("ServiceId");
            Property(t => t.Number).HasColumnName("Number");
            Property(t => t.OperatorId).HasColumnName("OperatorId");
            Property(t => t.OperatorLegalName).HasColumnName("OperatorLegalName");

            // Relationships
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.DRTServices)
                .HasForeignKey(d => d.PTNetworkId);
        }
    }
}
