namespace Core.Contract.Spitfire
{
    public partial class ComparedResult
    {
        /// <summary>
        /// True when either time is the "no result" marker, so the pair combines to the marker.
        /// </summary>
        private bool TimesEqualsToIgnoreValue()
        {
            return Result.TotalJourneyTime == IgnoreValue || TotalJourneyTime2 == IgnoreValue;
        }
    }
}
