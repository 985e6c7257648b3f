using System.Windows;

namespace Core.Contract.Interfaces.Mvvm
{
    /// <summary>
    /// Message boxes shown to the user, behind an interface so view models never create windows.
    /// </summary>
    public interface IDisplayMessageService
    {
        /// <summary>
        /// Display a message to the user.
        /// </summary>
        /// <param name="message">Message to be shown to the user.</param>
        void ShowMessage(string message);

        /// <summary>
        /// Display a message with the specified title, button and icon options.
        /// </summary>
        /// <param name="message">Message to be shown to the user.</param>
        /// <param name="caption">Caption of the message box window.</param>
        /// <param name="messageBoxButton">What buttons does the message box contain.</param>
        /// <param name="messageBoxImage">What icon does the message box show.</param>
        void ShowMessage(string message, string caption, MessageBoxButton messageBoxButton, MessageBoxImage messageBoxImage);

        /// <summary>
        /// Display a message with the specified title, button and icon options.
        /// </summary>
        /// <param name="messageBoxText">Message to be shown to the user.</param>
        /// <param name="caption">Caption of the message box window.</param>
        /// <param name="messageBoxButton">What buttons does the message box contain.</param>
        /// <param name="messageBoxImage">What icon does the message box show.</param>
        MessageBoxResult ShowQuestion(string messageBoxText, string caption, MessageBoxButton messageBoxButton, MessageBoxImage messageBoxImage);

        /// <summary>
        /// Same as the overload above, with the result to return when the box closes without a
        /// button being chosen.
        /// </summary>
        MessageBoxResult ShowQuestion(string messageBoxText, string caption, MessageBoxButton messageBoxButton, MessageBoxImage messageBoxImage, MessageBoxResult defaultMessageBoxResult);
    }
}
