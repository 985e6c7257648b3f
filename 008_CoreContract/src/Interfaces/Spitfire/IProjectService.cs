/*
 * Projects are identified by Guid: Insert returns one, and delete, size, database-kind and
 * size-limit queries each take one. Insert passes createDatabase as true by default,
 * ChangeProject's updateWithScript defaults to false, and HasDatabaseSizeLimitation returns a
 * nullable double.
 */
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.ObservableObjects;
using System;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IProjectService
    {
        Guid Insert(SpitfireProject spitfireProject, bool createDatabase = true);

        IEnumerable<Project> GetAllContractObjects();

        void UpdateProject(SpitfireProject spitfireProject);

        void Delete(Guid projectId);

        void ChangeProject(SpitfireProject project, bool updateWithScript = false);

        void Update(SpitfirerHeaderInformation spitfirerHeaderInformation);

        string GetDatabaseSize(Guid guid);

        bool DatabaseIsExpressOrLocalDb(Guid guid);

        double? HasDatabaseSizeLimitation(Guid guid);

        bool HasAny();
    }
}
