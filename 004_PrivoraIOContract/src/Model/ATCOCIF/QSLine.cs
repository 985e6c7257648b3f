/*
 * Exposes a 65-character QS journey header as typed properties, each reading and writing a fixed
 * slice of the record text held by CIFRecord. Every write goes through the overridden
 * ChangeLineByIndex, which notices any write touching the seven day flags and sets
 * IsWorkingDaysAssigned, so callers can tell whether a journey's days were ever given.
 */
using System;

namespace Privora.IO.Contract.Model
{
    /// <summary>
    /// QS journey header (65 characters): transaction type (2), operator (3-6), unique journey
    /// identifier (7-12), first and last date of operation (13-20, 21-28, yyyyMMdd), Monday to
    /// Sunday flags (29-35), school term (36), bank holidays (37), route number (38-41), running
    /// board (42-47), vehicle type (48-55), registration (56-63) and route direction (64).
    /// </summary>
    public class QSLine : CIFRecord
    {
        /// <summary>
        /// Start of the seven day flags, Monday first; character DaysIndex + n is '1' when the
        /// journey runs on day n.
        /// </summary>
        private const int DaysIndex = 29;

        public QSLine() : base("QS", 65)
        {
            // Clears all seven flags to '0', so a header whose days are never set reads as running
            // on no day.
            ChangeLineByIndex(DaysIndex, "0000000", 7);
            // The write above passes through the override and sets the flag to true; this resets
            // it so only later writes count.
            IsWorkingDaysAssigned = false;
        }

        /// <summary>
        /// Held apart from the record text: setting it changes nothing in Line.
        /// </summary>
        public CIFLineType Type { get; set; }

        public char TransactionType
        {
            get => Line[2];
            set => ChangeLineByIndex(2, value.ToString(), 1);
        }

        public string Operator
        {
            get => Read(3, 4);
            set => ChangeLineByIndex(3, value, 4);
        }

        public string JourneyIdentifier
        {
            get => Read(7, 6);
            set => ChangeLineByIndex(7, value, 6);
        }

        public DateTime StartDateOfOperation
        {
            get => ReadDate(13);
            set => WriteDate(13, value);
        }

        public DateTime EndDateOfOperation
        {
            get => ReadDate(21);
            set => WriteDate(21, value);
        }

        /// <summary>
        /// Any character but '1', a space included, reads as not operating.
        /// </summary>
        public bool IsOperatesOnMonday { get => Line[DaysIndex] == '1'; set => SetDay(0, value); }
        public bool IsOperatesOnTuesday { get => Line[DaysIndex + 1] == '1'; set => SetDay(1, value); }
        public bool IsOperatesOnWednesday { get => Line[DaysIndex + 2] == '1'; set => SetDay(2, value); }
        public bool IsOperatesOnThursday { get => Line[DaysIndex + 3] == '1'; set => SetDay(3, value); }
        public bool IsOperatesOnFriday { get => Line[DaysIndex + 4] == '1'; set => SetDay(4, value); }
        public bool IsOperatesOnSaturday { get => Line[DaysIndex + 5] == '1'; set => SetDay(5, value); }
        public bool IsOperatesOnSunday { get => Line[DaysIndex + 6] == '1'; set => SetDay(6, value); }

        /// <summary>
        /// True once any of the seven day flags has been written.
        /// </summary>
        public bool IsWorkingDaysAssigned { get; private set; }

        public CIFBankHolidayType BankHoliday
        {
            // The enum is cast from and to the single character at 37, so its values must be
            // character codes.
            get => (CIFBankHolidayType)Line[37];
            set => ChangeLineByIndex(37, ((char)value).ToString(), 1);
        }

        public string RouteNumberId
        {
            get => Read(38, 4);
            set => ChangeLineByIndex(38, value, 4);
        }

        public string VehicleType
        {
            get => Read(48, 8);
            set => ChangeLineByIndex(48, value, 8);
        }

        public CIFDirection RouteDirection
        {
            get => (CIFDirection)Line[64];
            set => ChangeLineByIndex(64, ((char)value).ToString(), 1);
        }

        public override void ChangeLineByIndex(int index, string value, int length)
        {
            base.ChangeLineByIndex(index, value, length);
            // True when [index, index + length) overlaps 29-35: a write of 8 at 21 ends at 29 and
            // does not count, while a write of 2 at 28 covers 29 and does.
            if (index < DaysIndex + 7 && index + length > DaysIndex)
            {
                IsWorkingDaysAssigned = true;
            }
        }

        private void SetDay(int day, bool operates)
        {
            ChangeLineByIndex(DaysIndex + day, operates ? "1" : "0", 1);
        }
    }
}
