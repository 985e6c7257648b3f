/*
 * Empty configuration, so CensusHeader's table, key and columns come only from conventions or
 * attributes.
 */
using Core.Data.Contract.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class CensusHeaderMap : EntityTypeConfiguration<CensusHeader>
    {
        public CensusHeaderMap()
        {
        }
    }
}
