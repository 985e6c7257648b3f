using System;
using Core.Contract.ImportingSources;
using Core.Contract.Interfaces.Spitfire;

namespace Core.Service.SqlServer
{
    /// <summary>
    /// Backs up and restores project databases. No line of the code base runs it, and
    /// BackupRestoreModel does not say what a backup holds.
    /// </summary>
    public class SqlServerBackupRestore : ISqlServerBackupRestore
    {
        public void Run(BackupRestoreModel backupRestoreModel)
        {
            throw new NotSupportedException();
        }
    }
}
