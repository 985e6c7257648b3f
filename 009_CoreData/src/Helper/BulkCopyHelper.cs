/*
 * Writes a DataTable into the SQL table of the same name with SqlBulkCopy, mapping each column by
 * name. The one-argument overload opens its own connection and transaction and commits on success.
 * On a timeout (SqlException number -2) it resends the rows in slices of about a tenth, each slice
 * through that same overload with a fresh connection and transaction. Any other failure sends a
 * message keyed by this instance's Guid, rolls back and rethrows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Core.Contract;
using Core.Contract.Interfaces.Spitfire;
using Core.Data.EntityFramework.Contexts;
using StructureMap;

namespace Core.Data.Helper
{
    public partial class BulkCopyHelper
    {
        /// <summary>
        /// Per-instance key for the AppMessager messages sent on failure and by CloseConnection.
        /// </summary>
        private readonly Guid _busyContentKeySource = Guid.NewGuid();
        private double _rowsCopied;
        public int NumberOfRecords;
        public string TableName;
        public bool NotificationProcess;

        public BulkCopyHelper()
        {
            NotificationProcess = true;
        }
        public void BulkSaveToDataBase(DataTable dt, SqlTransaction transaction, SqlConnection connection)
        {
            var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction)
            {
                DestinationTableName = dt.TableName
            };
            bulkCopy.SqlRowsCopied += SQLBulkCopySqlRowsCopied;
            TableName = dt.TableName;
            // SqlRowsCopied fires each time this many more rows have been sent.
            bulkCopy.NotifyAfter = ObjectFactory.GetInstance<ISettingHelper>().DefaultSettingsCache.DataBaseSettings.BulkCopyChunkSize;
            foreach (DataColumn column in dt.Columns)
            {
                bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
            }
            bulkCopy.WriteToServer(dt);
        }

        public void BulkSaveToDataBase(DataTable dt)
        {
            // Strips the "Pooling=False;" text from the active connection string, so this
            // connection no longer carries that setting.
            var currentConnection = new SqlConnection(MigrationsContextFactory.ActiveConnectionString.Replace("Pooling=False;", string.Empty));
            if (currentConnection.State != ConnectionState.Open)
            {
                currentConnection.Open();
            }
            using (var transaction = currentConnection.BeginTransaction())
            {
                try
                {
                    BulkSaveToDataBase(dt, transaction, currentConnection);
                    transaction.Commit();
                }
                catch (SqlException ex) when (ex.Number == -2)
                {
                    var totalRows = dt.Rows.Count;
                    var i = 0;
                    // With 25 rows, take is 2 and the loop sends 13 slices, the last holding row
                    // 25. With 5 rows, 5/10 is 0, and Max raises it to 1.
                    var take = Math.Max(1, totalRows / 10);
                    while (i < totalRows)
                    {
                        var dtMiniBulk = dt.Clone();
                        var j = 0;
                        foreach (DataRow dr in dt.Rows)
                        {
                            j++;
                            // j is 1-based, so the first i rows are skipped.
                            if (j <= i) continue;
                            if (j > i + take) break;
                            dtMiniBulk.Rows.Add(dr.ItemArray);
                        }
                        BulkSaveToDataBase(dtMiniBulk);
                        i = i + take;
                    }
                }
                catch (Exception)
                {
                    AppMessager.SendMessage(_busyContentKeySource, string.Empty);
                    //for in-context temp tables, this does implicit rolback.
                    transaction.Rollback();
                    throw;
                }
                finally
                {
                    // Runs after a commit, a completed slice retry or a rethrow.
                    currentConnection.Close();
                }
            }
        }

        public void CloseConnection()
        {
            AppMessager.SendMessage(_busyContentKeySource, string.Empty);
        }
    }
}
