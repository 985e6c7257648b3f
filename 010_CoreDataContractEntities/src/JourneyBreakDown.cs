/*
 * Records the time of one journey part, with its JourneyType, for a Result. The part is identified
 * by ResultHeaderId and ResultId.
 */
namespace Core.Data.Contract.Entities
{
    public class JourneyBreakDown
    {
        public int JourneyBreakDownId { get; set; }
        public int ResultHeaderId { get; set; }
        public int ResultId { get; set; }

        public virtual Result Result { get; set; }
        public Spitfire.Contract.JourneyType JourneyType { get; set; }
        public double JourneyTime { get; set; }
    }
}
