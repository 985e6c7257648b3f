/*
 * Maps ServiceServiceFacilitySet to its table with a key of set id and PTNetworkId, and requires a
 * PTNetwork for each row. Only the set id is marked as not database-generated. PTNetworkId gets
 * its value through the required network link.
 */
using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    public class ServiceServiceFacilitySetMap : EntityTypeConfiguration<ServiceServiceFacilitySet>
    {
        /// <summary>
        /// The key lists the set id before the network id. Any entity with a foreign key to this
        /// one must list its parts in that order.
        /// </summary>
        public ServiceServiceFacilitySetMap()
        {
            // Primary Key
            HasKey(t => new {t.ServiceServiceFacilitySetId, PTNetworkId = t.PTNetworkId});

            // Properties
            Property(t => t.ServiceServiceFacilitySetId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("ServiceServiceFacilitySet");

            // Relationships
            HasRequired(t => t.PTNetwork)
                .WithMany(t => t.ServiceServiceFacilitySets)
                .HasForeignKey(d => d.PTNetworkId);
        }
    }
}
