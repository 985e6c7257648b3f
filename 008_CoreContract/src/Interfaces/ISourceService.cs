/*
 * GetUnsupportedFiles maps an array of selected file names to an enumerable of strings.
 */
using System.Collections.Generic;

namespace Core.Contract.Interfaces
{
    public interface ISourceService
    {
        IEnumerable<string> GetUnsupportedFiles(string[] selectedFiles);
    }
}
