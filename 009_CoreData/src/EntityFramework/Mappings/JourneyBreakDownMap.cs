/*
 * Stores JourneyBreakDown in JourneyBreakDowns with a single-property key. Each breakdown needs a
 * Result, found through the pair ResultHeaderId and ResultId.
 */
using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    public class JourneyBreakDownMap : EntityTypeConfiguration<JourneyBreakDown>
    {
        public JourneyBreakDownMap()
        {
            // Primary Key
            HasKey(t => new { t.JourneyBreakDownId });

            // The two foreign key parts must match, in order, the key of the entity behind Result.
            ToTable("JourneyBreakDowns");

            // Relationships
            HasRequired(t => t.Result)
                .WithMany(t => t.JourneyBreakDowns)
                .HasForeignKey(d => new { d.ResultHeaderId, d.ResultId });
        }
    }
}
