/*
 * Every member of the two project interfaces throws NotSupportedException at once, before looking
 * at its arguments, so no call here reads, writes or returns project or database data, and the
 * class holds no state.
 */
using System;
using System.Collections.Generic;
using Core.Common.Enumerations;
using Core.Contract.Interfaces.Spitfire;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.DataTransferObjects;
using Core.Contract.Spitfire.ObservableObjects;

namespace Core.Service.Spitfire
{
    /// <summary>
    /// Projects and their databases. No line of the code base calls these members, and the
    /// project list and database scripts they work on are not part of it.
    /// </summary>
    public class ProjectService : IProjectService, IProjectCopyService
    {
        public IList<SpitfireItemContract> GetPRODByProjectGuid(Guid guid, SpitfireExtensions spitfireExtensions)
        {
            throw new NotSupportedException();
        }

        public void Copy(CopyProdrParams copyProdrParams)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The createDatabase flag is never read, so a call with false throws just as one with true
        /// does.
        /// </summary>
        public Guid Insert(SpitfireProject spitfireProject, bool createDatabase = true)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The exception comes at the call itself, not at the first MoveNext, because the method is
        /// not an iterator.
        /// </summary>
        public IEnumerable<Core.Contract.Project> GetAllContractObjects()
        {
            throw new NotSupportedException();
        }

        public void UpdateProject(SpitfireProject spitfireProject)
        {
            throw new NotSupportedException();
        }

        public void Delete(Guid projectId)
        {
            throw new NotSupportedException();
        }

        public void ChangeProject(SpitfireProject project, bool updateWithScript = false)
        {
            throw new NotSupportedException();
        }

        public void Update(SpitfirerHeaderInformation spitfirerHeaderInformation)
        {
            throw new NotSupportedException();
        }

        public string GetDatabaseSize(Guid guid)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Neither this nor HasDatabaseSizeLimitation can be used to probe a database, since both
        /// throw instead of returning false or null.
        /// </summary>
        public bool DatabaseIsExpressOrLocalDb(Guid guid)
        {
            throw new NotSupportedException();
        }

        public double? HasDatabaseSizeLimitation(Guid guid)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This throws even when no project exists, so it cannot stand in for an empty-list check.
        /// </summary>
        public bool HasAny()
        {
            throw new NotSupportedException();
        }
    }
}
