/*
 * Holds one named value for state reports and converts the value to a string once, at
 * construction. GetValueFor lets a caller turn that string back into a typed value with its own
 * converter. Equality uses only the name and the string, not the Id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Privora.Corelib.Common.HotBase
{
    public sealed class HotParam : Origin
    {
        public HotParam(string name, object value) : base(Guid.NewGuid())
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            Name = name;

            // The string case must come before IEnumerable, since a string is itself an
            // IEnumerable of chars and would otherwise be joined character by character.
            switch (value)
            {
                case null:
                    throw new ArgumentNullException(nameof(value));
                case string strValue:
                    Value = GenerateValueWhenString(strValue);
                    break;
                case IEnumerable enumerable:
                    Value = GenerateValueWhenIEnumerable(enumerable);
                    break;
                default:
                    Value = value.ToString();
                    break;
            }
        }

        public string Name { get; }

        public string Value { get; }

        public override bool Equals(object obj)
        {
            return Equals(obj as HotParam, x => x.Name == Name && x.Value == Value);
        }

        public override int GetHashCode()
        {
            return Tuple.Create(Name, Value).GetHashCode();
        }

        public override string ToString()
        {
            return Name + ": " + Value;
        }

        public T GetValueFor<T>(Func<string, T> converter)
        {
            if (converter == null)
            {
                throw new ArgumentNullException(nameof(converter));
            }

            // For example, passing int.Parse recovers a number that was stored from an int.
            return converter(Value);
        }

        private string GenerateValueWhenIEnumerable(IEnumerable value)
        {
            var valueString = "";

            if (value != null)
            {
                var aggEnumerable = value.Cast<object>();

                // Each item is followed by " | ", and null items appear as "null". For example,
                // the list 1, null, 3 gives "1 | null | 3 | ", and an empty list gives an empty
                // string.
                valueString = aggEnumerable.Aggregate(valueString, (current, item) => current + (item?.ToString() ?? "null") + " | ");
            }

            return valueString;
        }

        private string GenerateValueWhenString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentNullException(nameof(value));
            }

            return value;
        }
    }
}
