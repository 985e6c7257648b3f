/*
 * Holds a single settable string Key and has no behavior.
 */
namespace Core.Themes
{
    public class DefaultBrushKey
    {
        public string Key { get; set; }
    }
}
