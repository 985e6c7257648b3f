using System.Collections.Generic;

namespace Privora.IO.Contract.Model
{
    /// <summary>
    /// One ATCO-CIF journey: its QS header, its calls (QO, QI..., QT), QE date exceptions and QN
    /// notes.
    /// </summary>
    public class QsVehicleJourney
    {
        public QSLine Header { get; set; }
        public List<BaseQSStop> Stops { get; set; }
        public List<QELine> ExceptionLines { get; set; }
        public List<QNLine> Notes { get; set; }
    }
}
