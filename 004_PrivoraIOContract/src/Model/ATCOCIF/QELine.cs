using System;
using System.Globalization;

namespace Privora.IO.Contract.Model
{
    /// <summary>
    /// QE journey date running exception (19): start and end of the period (2-9, 10-17, yyyyMMdd)
    /// and the operation code (18).
    /// </summary>
    public class QELine : CIFRecord
    {
        private static readonly string[] DateFormats = { "yyyy-MM-dd", "dd/MM/yy", "dd/MM/yyyy", "yyyyMMdd" };

        /// <summary>
        /// Dates are TransXChange dates (yyyy-MM-dd) or dd/MM/yy as in the bank holiday tables.
        /// </summary>
        public QELine(string startDate, string endDate, CIFQEOperationCode operationCode = CIFQEOperationCode.DoesNotOperate)
            : base("QE", 19)
        {
            WriteDate(2, ParseDate(startDate));
            WriteDate(10, ParseDate(endDate));
            ChangeLineByIndex(18, ((char)operationCode).ToString(), 1);
        }

        public DateTime StartDate => ReadDate(2);

        public DateTime EndDate => ReadDate(10);

        private static DateTime ParseDate(string date)
        {
            if (DateTime.TryParseExact(date?.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return result;
            }

            return DateTime.Parse(date, new CultureInfo("en-GB"));
        }
    }

    /// <summary>
    /// QN journey note (79): note code (2-6) and note text (7-78).
    /// </summary>
    public class QNLine : CIFRecord
    {
        public QNLine(string code, string text) : base("QN", 79)
        {
            ChangeLineByIndex(2, code, 5);
            ChangeLineByIndex(7, text, 72);
        }
    }
}
