/*
 * Import takes AccessionImportArgs and returns a sequence of ints.
 */
using Core.Contract.Spitfire.Args;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IAccessionImporterService
    {
        IEnumerable<int> Import(AccessionImportArgs accessionImportArgs);
    }
}
