namespace Core.Themes.Controls {
    using System;

    /// <summary>
    /// The enum used to define which aspects of the target control
    /// should be matched with those of the button that was used
    /// to open it.
    /// </summary>
    [Flags]
    public enum InheritanceItem {
        /// <summary>
        /// None. No aspect is matched.
        /// </summary>
        None = 0,

        /// <summary>
        /// Only margin is matched.
        /// </summary>
        Margin = 1,

        /// <summary>
        /// Only horizontal disposition is matched.
        /// </summary>
        HorizontalAlignment = 2,

        /// <summary>
        /// Only vertical disposition is matched.
        /// </summary>
        VerticalAlignment = 4,

        /// <summary>
        /// All aspects are matched.
        /// </summary>
        All = Margin | HorizontalAlignment | VerticalAlignment,
    }
}
