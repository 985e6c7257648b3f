using System;
using System.Globalization;

namespace Privora.IO.Contract.Model
{
    /// <summary>
    /// A fixed-width ATCO-CIF (version 5) record: a line of spaces of the record's length whose
    /// first two characters are the record identity. Indexes are 0-based.
    /// </summary>
    public abstract class CIFRecord
    {
        private readonly char[] _line;

        protected CIFRecord(string identity, int length)
        {
            _line = new string(' ', length).ToCharArray();
            identity.CopyTo(0, _line, 0, 2);
        }

        /// <summary>
        /// The record as written to a CIF file.
        /// </summary>
        public string Line => new string(_line);

        /// <summary>
        /// Writes value into the field of the given length at index: shorter text is padded with
        /// spaces on the right, longer text is cut.
        /// </summary>
        public virtual void ChangeLineByIndex(int index, string value, int length)
        {
            var text = (value ?? string.Empty).PadRight(length).Substring(0, length);
            text.CopyTo(0, _line, index, length);
        }

        public override string ToString()
        {
            return Line;
        }

        protected string Read(int index, int length)
        {
            return new string(_line, index, length).TrimEnd();
        }

        protected void WriteTime(int index, DateTime time)
        {
            ChangeLineByIndex(index, time.ToString("HHmm", CultureInfo.InvariantCulture), 4);
        }

        protected void WriteDate(int index, DateTime date)
        {
            ChangeLineByIndex(index, date.ToString("yyyyMMdd", CultureInfo.InvariantCulture), 8);
        }

        protected DateTime ReadDate(int index)
        {
            DateTime.TryParseExact(Read(index, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date);
            return date;
        }
    }
}
