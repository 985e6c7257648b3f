namespace Core.Themes.Controls {
    /// <summary>
    /// Delegate type owning handlers called for DialogHost.DialogClosing routed event
    /// </summary>
    public delegate void DialogClosingEventHandler(object sender, DialogClosingEventArgs eventArgs);
}
