/*
 * Configures only the relationship of PTALResult, leaving its key and table to conventions or
 * attributes. Each result needs a header, and deleting the header also deletes its results.
 */
using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

namespace Core.Data.EntityFramework.Mappings
{
    public class PTALResultMap : EntityTypeConfiguration<PTALResult>
    {
        public PTALResultMap()
        {
            // Relationships
            HasRequired(t => t.PTALResultHeader)
                .WithMany(t => t.Results)
                .HasForeignKey(d => d.PTALResultHeaderId)
                .WillCascadeOnDelete(true);
        }
    }
}
