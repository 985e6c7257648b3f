/*
 * File, folder and save prompts return path strings, while Filter, DialogResult and Projection are
 * settable properties on the service. askForProjection defaults to true on GetFiles, GetFile and
 * Save.
 */
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Mvvm
{
    public interface IDialogService
    {
        string Filter { get; set; }

        bool DialogResult { get; set; }

        int Projection { get; set; }

        IEnumerable<string> GetFiles(bool askForProjection = true, bool askForProjectionForEachFile = false);

        string GetFile(bool askForProjection = true);

        string Save(string fileName = "", string title = "", bool askForProjection = true);

        string GetFileWithProjection();

        string GetFolder();
    }
}
