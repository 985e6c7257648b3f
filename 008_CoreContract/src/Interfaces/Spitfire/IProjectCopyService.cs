/*
 * Lists items for a project Guid and a SpitfireExtensions value, and copies according to a
 * CopyProdrParams object.
 */
using Core.Common.Enumerations;
using Core.Contract.Spitfire.DataTransferObjects;
using System;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IProjectCopyService
    {
        IList<SpitfireItemContract> GetPRODByProjectGuid(Guid guid, SpitfireExtensions spitfireExtensions);

        void Copy(CopyProdrParams copyProdrParams);
    }
}
