/*
 * Initialises the sectors of a filterable layer on a background thread, showing a busy
 * notification per sector. ProgressInfo groups a data processor with a title and a message.
 */
using System;
using System.Threading.Tasks;
using Core.Contract.Sector;
using Core.Contract.Sources;
using Core.Themes.Controls.Notification;

namespace Core.Contract.Interfaces
{
    public class ProgressInfo
    {
        public IDataProcessor DataProcessor { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }

    public static class FilterableExtension
    {
        /// <summary>
        /// Initialize data base on sectors. Which means initialize all records belongs to sectors.
        /// </summary>
        /// <param name="iFilterable"></param>
        /// <returns></returns>
        public static Task InitializeAllSectorsAsync(this IFilterable iFilterable)
        {
            // Task.Run moves the work off the caller's thread. The returned task completes once
            // every sector has been initialised.
            return Task.Run(() =>
            {
                var vs = iFilterable as VectorSource;
                // Only a VectorSource is handled. Any other IFilterable yields a task that
                // completes having done nothing.
                if (vs == null) return;

                vs.Initialise();

                // One id is shared by every per-sector busy notice and by the final ReleaseBusy
                // call.
                var notifyId = Guid.NewGuid();
                foreach (var sector in iFilterable.Sectors)
                {
                    NotificationHelper.NotifyBusy(notifyId, "Initializing " + vs.DisplayName + ": " + sector.DisplayName, "");
                    sector.Initialise(false);
                }

                NotificationHelper.ReleaseBusy(notifyId);
            });
        }
    }
}
