/*
 * Contract for trip times, built on the base database service for TripTime entities, adding a bulk
 * add-or-update.
 */
using Core.Contract.Spitfire;
using Core.Data.Contract.Entities;
using System;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface ITripTimeService : IBaseDatabaseService<TripTime>
    {
        void AddOrUpdateTripTimes(IList<TripTimeModel> tripTimeModels);
        /// <summary>
        /// Vehicle types arrive as one string with a separate delimiter argument; times are
        /// integers, and frequencyPerHour is unsigned, so it cannot be negative.
        /// </summary>
        IEnumerable<TripTime> GetTripTimes(int ptNetworkId, string weekDay, int departureTime, int arrivalTime, string vehicleTypes, string delimiter, bool hasStopFrequency, UInt32 frequencyPerHour);
    }
}
