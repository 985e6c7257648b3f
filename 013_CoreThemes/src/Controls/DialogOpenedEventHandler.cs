namespace Core.Themes.Controls {
    /// <summary>
    /// Delegate type owning handlers called for DialogHost.DialogOpened routed event
    /// </summary>
    public delegate void DialogOpenedEventHandler(object sender, DialogOpenedEventArgs eventArgs);
}
