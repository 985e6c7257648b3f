/*
 * Contract that runs a SQL Server backup or restore described by a single model.
 */
using Core.Contract.ImportingSources;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface ISqlServerBackupRestore
    {
        void Run(BackupRestoreModel backupRestoreModel);
    }
}
