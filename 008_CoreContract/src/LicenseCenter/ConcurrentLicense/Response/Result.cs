/*
 * Result wrappers: a success flag with messages, plus a generic form that also carries data.
 */
using System.Collections.Generic;

namespace Core.Contract.LicenseCenter.ConcurrentLicense.Response
{
    public class ResultBase : IResultBase
    {
        public bool Succeeded { get; set; }

        /// <summary>
        /// Starts as an empty list, so messages can be added without a null check.
        /// </summary>
        public List<string> Messages { get; set; } = new List<string>();
    }

    public class Result<T> : ResultBase, IResult<T>
    {
        public T Data { get; set; }
    }
}
