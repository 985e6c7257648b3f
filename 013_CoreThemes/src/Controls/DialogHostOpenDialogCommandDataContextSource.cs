namespace Core.Themes.Controls {
    /// <summary>
    /// Defines source from which DataContext should be resolved for dialog content.
    /// </summary>
    public enum DialogHostOpenDialogCommandDataContextSource {
        /// <summary>
        /// DataContext is resolved from element where OpenDialogCommand is binded to.
        /// </summary>
        SenderElement,

        /// <summary>
        /// DataContext is resolved from target DialogHost instance.
        /// </summary>
        DialogHostInstance,

        /// <summary>
        /// No DataContext is resolved. OpenDialogCommandDataContextSourceProperty should be set explicitly.
        /// </summary>
        None
    }
}
