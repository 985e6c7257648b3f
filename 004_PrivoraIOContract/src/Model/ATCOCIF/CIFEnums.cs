namespace Privora.IO.Contract.Model
{
    /// <summary>
    /// Kind of journey record; a Basic journey lists all its calls.
    /// </summary>
    public enum CIFLineType
    {
        Basic
    }

    /// <summary>
    /// Route direction of the QS record, as its character.
    /// </summary>
    public enum CIFDirection
    {
        NoData = ' ',
        Outbound = 'O',
        Inbound = 'I'
    }

    /// <summary>
    /// Bank holiday code of the QS record, as its character.
    /// </summary>
    public enum CIFBankHolidayType
    {
        NoData = ' ',
        OperatesOnlyOnBankHolidays = 'B'
    }

    /// <summary>
    /// Operation code of a QE record: the journey does not run (0) or does run (1) on the dates.
    /// </summary>
    public enum CIFQEOperationCode
    {
        DoesNotOperate = '0',
        Change = '1'
    }

    /// <summary>
    /// Activity of a QI call: both pick up and set down, pick up only, set down only, or pass.
    /// </summary>
    public enum CIFActivity
    {
        Both = 'B',
        PickUp = 'P',
        SetDown = 'S',
        Pass = 'N'
    }

    /// <summary>
    /// Journey pattern directions of TransXChange (parsed ignoring case).
    /// </summary>
    public enum TXCDirection
    {
        Inbound,
        Outbound,
        InboundAndOutbound,
        Circular,
        Clockwise,
        AntiClockwise
    }

    public static class CIFExtensions
    {
        /// <summary>
        /// Outbound and clockwise give O, inbound and anticlockwise give I, others no direction.
        /// </summary>
        public static CIFDirection ToCIFDirection(this TXCDirection direction)
        {
            switch (direction)
            {
                case TXCDirection.Outbound:
                case TXCDirection.Clockwise:
                    return CIFDirection.Outbound;
                case TXCDirection.Inbound:
                case TXCDirection.AntiClockwise:
                    return CIFDirection.Inbound;
                default:
                    return CIFDirection.NoData;
            }
        }

        /// <summary>
        /// Timing point indicator: T1 for a principal timing point, T0 otherwise.
        /// </summary>
        public static string TPIConverter(this TimingStatus timingStatus)
        {
            return timingStatus == TimingStatus.PTP || timingStatus == TimingStatus.principalTimingPoint ? "T1" : "T0";
        }

        public static CIFActivity ToCIFActivity(this Activity activity)
        {
            switch (activity)
            {
                case Activity.pickUp:
                    return CIFActivity.PickUp;
                case Activity.setDown:
                    return CIFActivity.SetDown;
                case Activity.pass:
                    return CIFActivity.Pass;
                default:
                    return CIFActivity.Both;
            }
        }
    }
}
