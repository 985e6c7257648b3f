using System;

namespace Privora.IO.Contract.Model
{
    /// <summary>
    /// A call of a journey: QO origin, QI intermediate or QT destination. The location (stop code)
    /// takes characters 2-13 of each.
    /// </summary>
    public abstract class BaseQSStop : CIFRecord
    {
        protected BaseQSStop(string identity, int length, string location) : base(identity, length)
        {
            ChangeLineByIndex(2, location, 12);
        }

        public string Location => Read(2, 12);
    }

    /// <summary>
    /// QO origin (25): departure (14-17, HHmm), bay (18-20), timing point indicator (21-22) and fare
    /// stage indicator (23-24).
    /// </summary>
    public class QOLine : BaseQSStop
    {
        public QOLine(string location, DateTime departure, string bay, string timingPointIndicator)
            : base("QO", 25, location)
        {
            WriteTime(14, departure);
            ChangeLineByIndex(18, bay, 3);
            ChangeLineByIndex(21, timingPointIndicator, 2);
            ChangeLineByIndex(23, "F0", 2);
        }
    }

    /// <summary>
    /// QI intermediate (30): arrival (14-17), departure (18-21), activity (22), bay (23-25), timing
    /// point indicator (26-27) and fare stage indicator (28-29).
    /// </summary>
    public class QILine : BaseQSStop
    {
        public QILine(string location, DateTime arrival, DateTime departure, CIFActivity activity, string bay, string timingPointIndicator)
            : base("QI", 30, location)
        {
            WriteTime(14, arrival);
            WriteTime(18, departure);
            ChangeLineByIndex(22, ((char)activity).ToString(), 1);
            ChangeLineByIndex(23, bay, 3);
            ChangeLineByIndex(26, timingPointIndicator, 2);
            ChangeLineByIndex(28, "F0", 2);
        }
    }

    /// <summary>
    /// QT destination (25): arrival (14-17), bay (18-20), timing point indicator (21-22) and fare
    /// stage indicator (23-24).
    /// </summary>
    public class QTLine : BaseQSStop
    {
        public QTLine(string location, DateTime arrival, string bay, string timingPointIndicator)
            : base("QT", 25, location)
        {
            WriteTime(14, arrival);
            ChangeLineByIndex(18, bay, 3);
            ChangeLineByIndex(21, timingPointIndicator, 2);
            ChangeLineByIndex(23, "F0", 2);
        }
    }
}
