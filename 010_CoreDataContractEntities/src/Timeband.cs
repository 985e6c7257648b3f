/*
 * Holds a time band as three strings. Nothing here parses or checks them.
 */
namespace Core.Data.Contract.Entities
{
    public class Timeband
    {
        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string DayOffset { get; set; }
    }
}
