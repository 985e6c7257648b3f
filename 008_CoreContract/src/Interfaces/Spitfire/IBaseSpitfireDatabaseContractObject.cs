/*
 * Shared header fields, including a Guid, an active flag and an item count. Internal and external
 * projections are separate ints, as in IPTNetworkService.Insert and
 * IRoadNetworkService.InsertContract.
 */
using System;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IBaseSpitfireDatabaseContractObject
    {
        DateTime CreatedOn { get; set; }

        string Description { get; set; }

        int HeaderId { get; set; }

        string Name { get; set; }

        int NumberOfItems { get; set; }

        bool IsActive { get; set; }

        Guid Guid { get; set; }

        int InternalProjection { get; set; }

        int ExternalProjection { get; set; }
    }
}
