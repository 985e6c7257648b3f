/*
 * Adds contract-level delete, add-or-update and search to IBaseDatabaseService<DRTService>. Search
 * takes a DRTServiceContract as its criteria, and Delete overloads the two inherited Delete
 * members.
 */
using Core.Contract.Spitfire;
using Core.Data.Contract.Entities;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IDRTServiceService : IBaseDatabaseService<DRTService>
    {
        void Delete(DRTServiceContract serviceContract);

        DRTServiceContract AddOrUpdate(DRTServiceContract serviceContract);

        List<DRTServiceContract> Search(DRTServiceContract serviceSearchParams);
        }
}
