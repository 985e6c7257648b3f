/*
 * GetAll takes an isGridBased flag, and Save accepts a whole list of ProjectionContract.
 */
using Core.Contract.Spitfire;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IProjectionService
    {
        List<ProjectionContract> GetAll(bool isGridBased);

        void Save(List<ProjectionContract> projectionContracts);
    }
}
