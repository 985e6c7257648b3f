using System.Collections.Generic;
using Core.Contract.Interfaces.Mvvm;
using Microsoft.Win32;

namespace Core.Service.Mvvm
{
    /// <summary>
    /// WPF's file and folder dialogs. The projection picker the dialogs may ask for is not part of
    /// this code base, so Projection keeps the value it was given.
    /// </summary>
    public class DialogService : IDialogService
    {
        public string Filter { get; set; }

        public bool DialogResult { get; set; }

        public int Projection { get; set; }

        public IEnumerable<string> GetFiles(bool askForProjection = true, bool askForProjectionForEachFile = false)
        {
            return Show(new OpenFileDialog { Filter = Filter, Multiselect = true }).FileNames;
        }

        public string GetFile(bool askForProjection = true)
        {
            return Show(new OpenFileDialog { Filter = Filter }).FileName;
        }

        public string Save(string fileName = "", string title = "", bool askForProjection = true)
        {
            return Show(new SaveFileDialog { Filter = Filter, FileName = fileName, Title = title }).FileName;
        }

        public string GetFileWithProjection()
        {
            return GetFile(true);
        }

        public string GetFolder()
        {
            return Show(new OpenFolderDialog()).FolderName;
        }

        /// <summary>
        /// Shows the dialog and sets DialogResult: false when the user cancelled.
        /// </summary>
        private T Show<T>(T dialog) where T : CommonDialog
        {
            DialogResult = dialog.ShowDialog() == true;
            return dialog;
        }
    }
}
