/*
 * WriteToText accepts one string or a list of strings, with withOpening defaulting to false;
 * AppendTextFile takes a file name and one string.
 */
using System.Collections.Generic;
namespace Core.Contract.Interfaces
{
    public interface IFileWriterService
    {
        void WriteToText(string fileName, string text, bool withOpening = false);

        void WriteToText(string fileName, List<string> text, bool withOpening = false);
        void AppendTextFile(string fileName, string p);
    }
}
