/*
 * Maps RoadNetworkFeatureRestriction to a table of the same name with a three-part key of network,
 * feature and restriction ids, all assigned by the application. Its foreign key is the first two
 * parts of that key. So a restriction always belongs to one RoadNetworkFeature, and its key
 * already says which one.
 */
using System.Data.Entity.ModelConfiguration;
using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    public class RoadNetworkFeatureRestrictionMap : EntityTypeConfiguration<RoadNetworkFeatureRestriction>
    {
        public RoadNetworkFeatureRestrictionMap()
        {
            // Primary Key
            HasKey(t => new { t.RoadNetworkId, t.RoadFeatureId, t.RoadFeatureRestrictionId });

            // Properties
            Property(t => t.RoadNetworkId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.RoadFeatureId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // The restriction id only has to be unique within one feature of one network, because
            // the three ids together form the key.
            Property(t => t.RoadFeatureRestrictionId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // SecondLinkId is the only column here with a set length, at most 50 characters. No
            // other column gets a length limit in this map.
            Property(t => t.SecondLinkId)
                .HasMaxLength(50);

            // Table & Column Mappings
            ToTable("RoadNetworkFeatureRestriction");
            // Every column name equals its property name, including Instruction and both
            // EffectedHead columns. These calls change nothing unless a name is edited.
            Property(t => t.RoadNetworkId).HasColumnName("RoadNetworkId");
            Property(t => t.RoadFeatureId).HasColumnName("RoadFeatureId");
            Property(t => t.RoadFeatureRestrictionId).HasColumnName("RoadFeatureRestrictionId");
            Property(t => t.Instruction).HasColumnName("Instruction");
            Property(t => t.EffectedHead).HasColumnName("EffectedHead");
            Property(t => t.SecondLinkId).HasColumnName("SecondLinkId");
            Property(t => t.SecondLinkEffectedHead).HasColumnName("SecondLinkEffectedHead");

            // Relationships
            HasRequired(t => t.RoadNetworkFeature)
                .WithMany(t => t.RoadNetworkFeatureRestrictions)
                .HasForeignKey(d => new { d.RoadNetworkId, d.RoadFeatureId });
        }
    }
}
