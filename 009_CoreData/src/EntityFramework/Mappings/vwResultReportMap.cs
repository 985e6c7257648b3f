/*
 * Maps the vwResultReport entity onto the database object "vwResultReport" for Entity Framework.
 * It uses a composite key of ResultHeaderId and ResultId, caps three string lengths and binds each
 * property to a column of the same name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Core.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    public class vwResultReportMap : EntityTypeConfiguration<vwResultReport>
    {
        /// <summary>
        /// Entity Framework applies these rules when this configuration is added to a model
        /// builder's Configurations.
        /// </summary>
        public vwResultReportMap()
        {
            // Primary Key
            HasKey(t => new { t.ResultHeaderId, t.ResultId });

            // Properties
            Property(t => t.ResultHeaderId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // With DatabaseGeneratedOption.None, both key values come from the entity rather than
            // from the database.
            Property(t => t.ResultId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // HasMaxLength limits validation and the generated column size. Here that is 100 for
            // both names and 500 for the description.
            Property(t => t.OriginName)
                .HasMaxLength(100);

            Property(t => t.DestinationName)
                .HasMaxLength(100);

            Property(t => t.DestinationDescription)
                .HasMaxLength(500);

            // Table & Column Mappings
            ToTable("vwResultReport");
            // These column names equal the property names, so renaming a property keeps its column
            // binding.
            Property(t => t.ResultHeaderId).HasColumnName("ResultHeaderId");
            Property(t => t.ResultId).HasColumnName("ResultId");
            Property(t => t.OriginId).HasColumnName("OriginId");
            Property(t => t.OriginName).HasColumnName("OriginName");
            Property(t => t.OriginXCoord).HasColumnName("OriginXCoord");
            Property(t => t.OriginYCoord).HasColumnName("OriginYCoord");
            Property(t => t.DestinationId).HasColumnName("DestinationId");
            Property(t => t.DestinationName).HasColumnName("DestinationName");
            Property(t => t.DestinationDescription).HasColumnName("DestinationDescription");
            Property(t => t.DestinationXCoord).HasColumnName("DestinationXCoord");
            Property(t => t.DestinationYCoord).HasColumnName("DestinationYCoord");
            Property(t => t.TotalJourneyTime).HasColumnName("TotalJourneyTime");
        }
    }
}
