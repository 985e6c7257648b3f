/*
 * Selectable themes; each Description attribute holds display text, such as "High Contrast".
 */
namespace Core.Themes {
    public enum ThemeEnum {
        [System.ComponentModel.Description("Light")]
        Light,
        [System.ComponentModel.Description("Dark")]
        Dark,
        [System.ComponentModel.Description("High Contrast")]
        HighContrast
    }
}
