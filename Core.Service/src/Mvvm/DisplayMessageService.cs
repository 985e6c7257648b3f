/*
 * Passes each call straight to WPF's MessageBox.Show, which blocks until the user closes the box.
 * The question overloads return the button that was pressed, and the message overloads drop it.
 * The one-argument form shows the text alone, with an OK button and no caption.
 */
using System.Windows;
using Core.Contract.Interfaces.Mvvm;

namespace Core.Service.Mvvm
{
    /// <summary>
    /// Shows messages and questions in WPF message boxes.
    /// </summary>
    public class DisplayMessageService : IDisplayMessageService
    {
        public void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        public void ShowMessage(string message, string caption, MessageBoxButton messageBoxButton, MessageBoxImage messageBoxImage)
        {
            MessageBox.Show(message, caption, messageBoxButton, messageBoxImage);
        }

        public MessageBoxResult ShowQuestion(string messageBoxText, string caption, MessageBoxButton messageBoxButton, MessageBoxImage messageBoxImage)
        {
            return MessageBox.Show(messageBoxText, caption, messageBoxButton, messageBoxImage);
        }

        /// <summary>
        /// defaultMessageBoxResult is handed on to MessageBox as the box's default result.
        /// </summary>
        public MessageBoxResult ShowQuestion(string messageBoxText, string caption, MessageBoxButton messageBoxButton, MessageBoxImage messageBoxImage, MessageBoxResult defaultMessageBoxResult)
        {
            return MessageBox.Show(messageBoxText, caption, messageBoxButton, messageBoxImage, defaultMessageBoxResult);
        }
    }
}
