/*
 * Record store for ProjectXmlDto that adds or deletes one record, edits a batch, and lists records
 * with an includeDeletedRecords flag.
 */
using Core.Contract.Spitfire.DataTransferObjects;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IProjectXmlDB
    {
        void AddNewRecord(ProjectXmlDto projectXmlDto);

        void DeleteRecord(ProjectXmlDto projectXmlDto);

        void EditRecords(IList<ProjectXmlDto> projectXmlDtos);

        IList<ProjectXmlDto> ListProjectXmlDtos(bool includeDeletedRecords);
    }
}
