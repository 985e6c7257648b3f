/*
 * Merge takes no arguments, so its inputs cannot come through the call; Completed carries
 * MergeShapeFilesCompletedArgs.
 */
using System;
using Core.Contract.IExporter;

namespace Core.Contract.Interfaces
{
    public interface IMergeShapeFiles : IDataProcessor
    {
        event EventHandler<MergeShapeFilesCompletedArgs> Completed;

        void Merge();
    }
}
