/*
 * Configures how Entity Framework stores Destination rows as children of a DestinationHeader. The
 * key is the pair of header id and destination id, both assigned by the application. The header id
 * also serves as the required foreign key to the header. Text properties get length limits, and
 * each mapped property gets an explicit column name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    /// <summary>
    /// Maps the <see cref="Destination"/> entity to a particular database structure 
    /// </summary>
    public class DestinationMap : EntityTypeConfiguration<Destination>
        {
        /// <summary>
        /// Constructor
        /// </summary>
        public DestinationMap()
            {
            // Primary Key
            HasKey(t => new
                                    {
                                    DestinationHeaderId = t.DestinationHeaderId, 
                                    DestinationId = t.DestinationId
                                    });

            // properties
			Property(t => t.DestinationHeaderId)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			// The database never fills these ids, so code must set both before saving.
			// DestinationId only needs to be unique within its header: header 1 and header 2 may
			// each hold destination 5, but a second destination 5 under header 1 collides on the
			// key.
			Property(t => t.DestinationId)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			Property(t => t.Name)
				.HasMaxLength(100);

			Property(t => t.Description)
				.HasMaxLength(500);

			// Str1, Str2 and Str3 each take at most 500 characters, the same bound as Description.
			Property(t => t.Str1)
				.HasMaxLength(500);

			Property(t => t.Str2)
				.HasMaxLength(500);

			Property(t => t.Str3)
				.HasMaxLength(500);


            // Table & Column Mappings
            ToTable("Destination");
            // MatchId and the Float, Date and coordinate members get no settings beyond their
            // column names, so Entity Framework's defaults apply to them.
            Property(t => t.DestinationHeaderId).HasColumnName("DestinationHeaderId");
            Property(t => t.DestinationId).HasColumnName("DestinationId");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.MatchId).HasColumnName("MatchId");
            Property(t => t.Str1).HasColumnName("Str1");
            Property(t => t.Str2).HasColumnName("Str2");
            Property(t => t.Str3).HasColumnName("Str3");
            Property(t => t.Float1).HasColumnName("Float1");
            Property(t => t.Float2).HasColumnName("Float2");
            Property(t => t.Float3).HasColumnName("Float3");
            Property(t => t.Date1).HasColumnName("Date1");
            Property(t => t.Date2).HasColumnName("Date2");
            Property(t => t.Date3).HasColumnName("Date3");
            Property(t => t.XCoord).HasColumnName("XCoord");
            Property(t => t.YCoord).HasColumnName("YCoord");

            // Relationships
            HasRequired(t => t.DestinationHeader)
                .WithMany(t => t.Destinations)
                .HasForeignKey(d => d.DestinationHeaderId);
            }
        }
    }
