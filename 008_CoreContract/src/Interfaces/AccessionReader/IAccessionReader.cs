using System.Collections.Generic;

namespace Core.Contract.Interfaces.AccessionReader
{
    /// <summary>
    /// Gets a list of T contract object for the read action
    /// </summary>
    public interface IAccessionReader<T>
    {
        /// <summary>
        /// Reads full objects for the given ids.
        /// </summary>
        IList<T> Read(IList<int> ids);

        /// <summary>
        /// Reads header records only, without their child data.
        /// </summary>
        IList<T> ReadHeaders();
    }
}
