// Stands in for Spitfire.Contract.Result of the routing engine's contract (not available here).
// The code only passes results through its service interfaces and reads no member of them.
namespace Spitfire.Contract
{
    /// <summary>
    /// The engine's answer for one origin-destination pair.
    /// </summary>
    public class Result
    {
    }
}
