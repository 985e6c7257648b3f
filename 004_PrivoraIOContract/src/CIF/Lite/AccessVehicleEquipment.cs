/*
 * Flattens a Contract.AccessVehicleEquipment into a serializable record of strings. The equipment
 * fields are copied one for one, and each weekday of operatingDays becomes a "1" or "0" column.
 * The availability timeband is lifted into StartTime, EndTime and DayOffset. The parameterless
 * constructor leaves every property at its default, for code or serializers that fill the
 * properties themselves.
 */
using System;

namespace Privora.IO.Contract.CIF.Lite
{
    [Serializable]
    public class AccessVehicleEquipment
    {
        /// <summary>
        /// The copying constructor does not assign this, so there it stays 0 unless a caller sets
        /// it afterwards.
        /// </summary>
        public int Id { get; set; }
        public string LowFloor { get; set; }
        public string Hoist { get; set; }
        public string HoistOperatingRadius { get; set; }
        public string Ramp { get; set; }
        public string RampBearingCapacity { get; set; }
        public string NumberOfSteps { get; set; }
        public string BoardingHeight { get; set; }
        public string GapToPlatform { get; set; }
        public string WidthOfAccessArea { get; set; }
        public string HeightOfAccessArea { get; set; }
        public string AutomaticDoors { get; set; }
        public string SuitableFor { get; set; }
        public string AssistanceNeeded { get; set; }
        public string AssistedBoardingLocation { get; set; }
        public string GuideDogsAllowed { get; set; }
        public string Name { get; set; }
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string DayOffset { get; set; }

        /// <summary>
        /// Lets serializers that need a parameterless constructor create an empty instance and set
        /// properties afterwards.
        /// </summary>
        public AccessVehicleEquipment()
        {

        }
        public AccessVehicleEquipment(Contract.AccessVehicleEquipment accessVehicleEquipment, DaysOfWeek operatingDays)
        {
            // A null accessVehicleEquipment throws a NullReferenceException here, before any day
            // or time field is set.
            LowFloor = accessVehicleEquipment.LowFloor;
            Hoist = accessVehicleEquipment.Hoist;
            HoistOperatingRadius = accessVehicleEquipment.HoistOperatingRadius;
            Ramp = accessVehicleEquipment.Ramp;
            RampBearingCapacity = accessVehicleEquipment.RampBearingCapacity;
            NumberOfSteps = accessVehicleEquipment.NumberOfSteps;
            BoardingHeight = accessVehicleEquipment.BoardingHeight;
            GapToPlatform = accessVehicleEquipment.GapToPlatform;
            WidthOfAccessArea = accessVehicleEquipment.WidthOfAccessArea;
            HeightOfAccessArea = accessVehicleEquipment.HeightOfAccessArea;
            AutomaticDoors = accessVehicleEquipment.AutomaticDoors;
            SuitableFor = accessVehicleEquipment.SuitableFor;
            AssistanceNeeded = accessVehicleEquipment.AssistanceNeeded;
            AssistedBoardingLocation = accessVehicleEquipment.AssistedBoardingLocation;
            GuideDogsAllowed = accessVehicleEquipment.GuideDogsAllowed;
            Name = accessVehicleEquipment.Name;

            // Each day is tested separately against the flags, so operatingDays of Monday | Friday
            // gives "1" for Monday and Friday and "0" for the other five days.
            Monday = operatingDays.HasFlag(DaysOfWeek.Monday) ? "1" : "0";
            Tuesday = operatingDays.HasFlag(DaysOfWeek.Tuesday) ? "1" : "0";
            Wednesday = operatingDays.HasFlag(DaysOfWeek.Wednesday) ? "1" : "0";
            Thursday = operatingDays.HasFlag(DaysOfWeek.Thursday) ? "1" : "0";
            Friday = operatingDays.HasFlag(DaysOfWeek.Friday) ? "1" : "0";
            Saturday = operatingDays.HasFlag(DaysOfWeek.Saturday) ? "1" : "0";
            Sunday = operatingDays.HasFlag(DaysOfWeek.Sunday) ? "1" : "0";
            // Null-conditional access: if Availability or its Timeband is null, all three time
            // fields stay null instead of throwing.
            StartTime = accessVehicleEquipment.Availability?.Timeband?.StartTime;
            EndTime = accessVehicleEquipment.Availability?.Timeband?.EndTime;
            DayOffset = accessVehicleEquipment.Availability?.Timeband?.DayOffset;
        }
    }
}
