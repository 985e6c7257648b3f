using System;

namespace Core.Common.Reflection
{
    /// <summary>
    /// Marks a property whose data is loaded as another type, given here; ODContract's string Id
    /// is loaded as an int.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NewPropAttribute : Attribute
    {
        public NewPropAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
