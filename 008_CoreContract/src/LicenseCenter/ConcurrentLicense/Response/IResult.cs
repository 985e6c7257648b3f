/*
 * Result shapes: a base with a success flag and message list, and a generic variant adding data.
 */
using System.Collections.Generic;

namespace Core.Contract.LicenseCenter.ConcurrentLicense.Response
{
    public interface IResultBase
    {
        List<string> Messages { get; set; }
        bool Succeeded { get; set; }
    }

    /// <summary>
    /// Because of out T, an IResult&lt;string&gt; can be used where an IResult&lt;object&gt; is
    /// expected.
    /// </summary>
    public interface IResult<out T> : IResultBase
    {
        T Data { get; }
    }
}
