/*
 * Immutable query settings for loading the routes of one PT network. They cover a day, departure
 * and arrival times, vehicle types, a clustering value, an optional extent, an optional
 * stop-frequency limit and DRT service ids. Every property has a private setter and is set once in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using Privora.IO.Contract.CIF.Lite;
using Microsoft.SqlServer.Types;

namespace Core.Contract.Params
{
    public class LoadPTNetworkRoutesParams
    {
        public int PTNetworkId { get; private set; }

        public int ClusterAccrucayValue { get; private set; }

        public int DepartureTime { get; private set; }

        public int ArrivalTime { get; private set; }

        public DayOfWeek Day { get; private set; }

        public IEnumerable<VehicleType> VehicleTypes { get; private set; }

        public bool ApplyExtent { get; private set; }

        public SqlGeometry Extent { get; private set; }

        public bool HasStopFrequency { get; private set; }

        public uint StopFrequencyPerHour { get; private set; }

        public IEnumerable<int> DRTServiceIds { get; private set; }

        public LoadPTNetworkRoutesParams(int ptNetworkId, DayOfWeek day, int departureTime, int arrivalTime, IEnumerable<VehicleType> vehicleTypes, int clusterAccrucayValue, bool applyExtend, SqlGeometry extent, bool hasStopFrequency, uint stopFrequencyPerHour, IEnumerable<int> drtServiceIds)
        {
            PTNetworkId = ptNetworkId;
            Day = day;
            DepartureTime = departureTime;
            ArrivalTime = arrivalTime;
            // The enumerables are stored as given, not copied.
            VehicleTypes = vehicleTypes;
            ClusterAccrucayValue = clusterAccrucayValue;
            ApplyExtent = applyExtend;
            // Extent is kept only when applyExtend is true, so ApplyExtent false always goes with
            // a null Extent, whatever was passed.
            Extent = applyExtend ? extent : null;
            HasStopFrequency = hasStopFrequency;
            StopFrequencyPerHour = stopFrequencyPerHour;
            DRTServiceIds = drtServiceIds;
        }
    }
}
