/*
 * A single get-only string array, so callers cannot replace it, though its elements stay writable.
 */
namespace Core.Contract.Interfaces
{
    public interface IFileSource
    {
        string[] Files { get; } 
    }
}
