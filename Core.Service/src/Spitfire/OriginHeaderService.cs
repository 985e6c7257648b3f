/*
 * Maps origin sets and their origins from the database into contracts with AutoMapper's static
 * Mapper, and each read uses a context of its own. The list reads run their query with ToList
 * before mapping, so only the filter reaches the database and the mapping happens in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Core.Contract.Interfaces.Spitfire;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Contract.Spitfire.ObservableObjects;
using Core.Data.Contract.Entities;
using Core.Data.EntityFramework.Contexts;

namespace Core.Service.Spitfire
{
    /// <summary>
    /// Origin sets of the active project's database. No line of the code base calls these
    /// members; the reads are plain queries, the writes are not supported.
    /// </summary>
    public class OriginHeaderService : IOriginHeaderService
    {
        /// <summary>
        /// Each access builds a new SpitfireContext from MigrationsContextFactory, so the reads
        /// here share no tracked entities.
        /// </summary>
        private static SpitfireContext Context => new MigrationsContextFactory().Create();

        public int AddODFromDrawingFeatures(AddODFromDrawingFeaturesArgs addODFromDrawingFeaturesParams)
        {
            throw new NotSupportedException();
        }

        public ODHeader<OriginContract> AddPointsByAreaShapeFile(AddPointsByAreaShapeFileArgs addPointsByAreaShapeFileArgs)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<ODHeader<OriginContract>> GetAll()
        {
            return Context.OriginHeaders.ToList().Select(Mapper.Map<ODHeader<OriginContract>>).ToList();
        }

        public IEnumerable<OriginContract> GetByOriginHeader(int originHeaderId)
        {
            // An origin set id with no origins gives an empty list, not an error.
            return Context.Origins.Where(o => o.OriginHeaderId == originHeaderId).ToList().Select(Mapper.Map<OriginContract>).ToList();
        }

        public int Insert(ODHeader<OriginContract> headerContract)
        {
            throw new NotSupportedException();
        }

        public void Delete(int originHeaderId)
        {
            throw new NotSupportedException();
        }

        public void Update(SpitfirerHeaderInformation spitfirerHeaderInformation)
        {
            throw new NotSupportedException();
        }

        public string GetNameById(int? originHeaderId)
        {
            // Find gives null for a key with no row, and the name is then null too.
            return Context.OriginHeaders.Find(originHeaderId)?.Name;
        }

        public OriginHeader GetOriginHeaderById(int originHeaderId)
        {
            return Context.OriginHeaders.Find(originHeaderId);
        }

        public int GetNumberOfItems(int originHeaderId)
        {
            // Count is sent to the database, so the origins are counted without being loaded; an
            // unknown id gives 0.
            return Context.Origins.Count(o => o.OriginHeaderId == originHeaderId);
        }
    }
}
