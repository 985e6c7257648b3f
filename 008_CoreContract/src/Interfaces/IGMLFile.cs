/*
 * ParseGML takes an array of path strings and returns Roads, the same type as the settable Road
 * property.
 */
using Core.Contract.GML;

namespace Core.Contract.Interfaces
{
    public interface IGMLFile
    {
        // Properties
        Roads Road { get; set; }

        Roads ParseGML(string[] zippedGmlPaths);
    }
}
