using System;
using System.Data.SqlClient;
using Core.Contract;
using Core.Contract.Properties;

namespace Core.Data.Helper
{
    public partial class BulkCopyHelper
    {
        #region Methods
        public void ClearNotifications()
        {
            // Sending an empty string on the same key replaces the last progress text, so the busy
            // indicator shows nothing.
            AppMessager.SendMessage(_busyContentKeySource, String.Empty);
        }

        /// <summary>
        /// Bulk-copy progress handler. RowsCopied already counts every row of the copy so far, so
        /// it is what gets reported.
        /// </summary>
        private void SQLBulkCopySqlRowsCopied(object sender, SqlRowsCopiedEventArgs e)
        {
            _rowsCopied = e.RowsCopied;
            var f = Math.Round((_rowsCopied / NumberOfRecords) * 100);
            if (NotificationProcess)
            {
                AppMessager.SendMessage(
                    _busyContentKeySource,
                    String.Format(Settings.Default.SaveOnDBRecords, f, _rowsCopied, NumberOfRecords, TableName)
                    );
            }
        }
        #endregion
    }
}
