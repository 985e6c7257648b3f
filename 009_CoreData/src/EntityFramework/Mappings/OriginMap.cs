/*
 * Configures how Entity Framework stores Origin rows under an OriginHeader. The key pairs the
 * header id with the origin id, both assigned by the application, and the header id is also the
 * required foreign key into OriginHeader. Only Name gets a length bound; the other mapped
 * properties keep the defaults.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    /// <summary>
    /// Maps the <see cref="Origin"/> entity to a particular database structure 
    /// </summary>
    public class OriginMap : EntityTypeConfiguration<Origin>
        {
        /// <summary>
        /// Constructor
        /// </summary>
        public OriginMap()
            {
            // Primary Key
            HasKey(t => new
                                    {
                                    OriginHeaderId = t.OriginHeaderId, 
                                    OriginId = t.OriginId
                                    });

            // properties
			Property(t => t.OriginHeaderId)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			// Both key parts must be set before saving, since the database will not generate them.
			// OriginId need only be unique within one header, so origin 3 may exist under headers
			// 1 and 2 but only once under each.
			Property(t => t.OriginId)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			Property(t => t.Name)
				.HasMaxLength(100);

            // Table & Column Mappings
            ToTable("Origin");
            Property(t => t.OriginHeaderId).HasColumnName("OriginHeaderId");
            Property(t => t.OriginId).HasColumnName("OriginId");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.WeightFactor).HasColumnName("WeightFactor");
            Property(t => t.XCoord).HasColumnName("XCoord");
            Property(t => t.YCoord).HasColumnName("YCoord");
            Property(t => t.MatchId).HasColumnName("MatchId");
            
            // Relationships
            HasRequired(t => t.OriginHeader)
                .WithMany(t => t.Origins)
                .HasForeignKey(d => d.OriginHeaderId);
            }
        }
    }
