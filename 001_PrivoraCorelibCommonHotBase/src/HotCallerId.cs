/*
 * Identifies the code location that produced a log entry by member name, source file path and line
 * number, all of which must be set. Equality and hashing use these three values rather than the
 * Id. Deep cloning rebuilds the value through the validating constructor.
 */
using System;
using System.Collections.Generic;

namespace Privora.Corelib.Common.HotBase
{
    public class HotCallerId : HotModel
    {
        public HotCallerId(string name, string filePath, int lineNumber) : base()
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // Rejects zero, the default that HistoryLogger's caller-line parameters declare, as
            // well as negative numbers.
            if (lineNumber <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(lineNumber));
            }

            Name = name;
            FilePath = filePath;
            LineNumber = lineNumber;
        }

        public string FilePath { get; }
        public int LineNumber { get; }
        public string Name { get; }

        public override bool Equals(object obj)
        {
            // Id is left out, so two caller ids built from the same location compare equal.
            return Equals(obj as HotCallerId, x => x.Name == Name && x.FilePath == FilePath && x.LineNumber == LineNumber);
        }

        public override int GetHashCode()
        {
            return Tuple.Create(Name, FilePath, LineNumber).GetHashCode();
        }

        public override IEnumerable<HotParam> GetState()
        {
            var baseState = base.GetState();
            var state = CombineStates(baseState, new List<HotParam>
            {
                new HotParam(nameof(Name), Name),
                new HotParam(nameof(FilePath), FilePath),
                new HotParam(nameof(LineNumber), LineNumber)
            });

            return state;
        }

        public override string ToString()
        {
            return $"Invoked by '{Name}' at line '{LineNumber}' in '{FilePath}'";
        }

        protected override HotModel PerformClone()
        {
            return MemberwiseClone() as HotCallerId;
        }

        protected override HotModel PerformDeepClone()
        {
            return new HotCallerId(Name, FilePath, LineNumber);
        }
    }
}
