using System;

namespace Core.Contract
{
    /// <summary>
    /// Marks a property that is left out when a row is written as CSV.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CSVIgnoreAttribute : Attribute
    {
    }
}
