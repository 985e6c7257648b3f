/*
 * Serves as the base for the GTFS readers, keeping the shared GTFSReaderData and its feed. It also
 * offers static helpers that turn HHmm-style times into TimeSpan or TimeOfDay, and a lookup from a
 * route's type to a vehicle type.
 */
using GTFS;
using GTFS.Entities;
using Privora.IO.Contract.CIF.Lite;
using System;
using System.Linq;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public abstract class GTFSReaderBase
    {
        internal GTFSReaderData GTFSReaderData { get; set; }
        internal GTFSFeed GtfsFeed { get; private set; }

        protected GTFSReaderBase(GTFSReaderData gtfsReaderData)
        {
            GTFSReaderData = gtfsReaderData;
            GtfsFeed = gtfsReaderData.GTFSFeed;
        }

        public static TimeSpan GetTimeSpanFromString(string stringTime)
        {
            if (stringTime == null)
            {
                return new TimeSpan();
            }
            // Strings shorter than four characters are left-padded with zeros, so "" becomes
            // "0000" and "930" becomes "0930", which is 9:30.
            if (stringTime.Length == 0)
            {
                stringTime = "0000" + stringTime;
            }

            if (stringTime.Length == 1)
            {
                stringTime = "000" + stringTime;
            }

            if (stringTime.Length == 2)
            {
                stringTime = "00" + stringTime;
            }

            if (stringTime.Length == 3)
            {
                stringTime = "0" + stringTime;
            }

            try
            {
                var hour = int.Parse(stringTime.Substring(0, 2));
                // Hours below 24 need exactly four characters for the HHmm parse; hours of 24 or
                // more go through the TimeSpan constructor, so "2530" gives 25 h 30 min, past the
                // end of the day.
                if (hour < 24)
                {
                    return DateTime.ParseExact(stringTime, "HHmm", System.Globalization.CultureInfo.InvariantCulture).TimeOfDay;
                }

                var minute = int.Parse(stringTime.Substring(2, 2));
                return new TimeSpan(0, hour, minute, 0);
            }
            catch
            {
                // Any input that fails to parse, such as non-digits or a longer string with an
                // hour below 24, gives zero.
                return new TimeSpan();
            }
        }

        internal VehicleType GetVehicleType(string routeId)
        {
            // The route's type is turned into a string and matched against the mapper's first
            // items; First throws if no pair matches.
            return GTFSReaderData.VehicleTypeMapper.First(pair => pair.Item1 == GTFSReaderData.RotueTypes[routeId].ToString()).Item2;
        }

        /// <summary>
        /// Splits an HHmm integer by hundreds: 1435 gives 14 hours and 35 minutes.
        /// </summary>
        public static TimeOfDay FromPtTime(int time)
        {
            return new TimeOfDay
            {
                Minutes = time % 100,
                Hours = time / 100,
            };
        }
    }
}
