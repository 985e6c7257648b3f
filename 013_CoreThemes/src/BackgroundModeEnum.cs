/*
 * Background mode choice for themes, either the default or a non-default one.
 */
namespace Core.Themes {
    public enum BackgroundModeEnum {
        Default,
        NonDefault
    }
}
