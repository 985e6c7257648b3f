/*
 * Settings handed to an import wizard: file path, import type, internal and external projection
 * ids, and window title.
 */
using Core.Common.Enumerations;

namespace Core.Contract.Params
{
    public class ImportWizardParams
    {
        public string FilePath { get; set; }
        public ImportType ImportType { get; set; }
        public int InternalProjection { get; set; }
        public int ExternalProjection { get; set; }
        public string WindowTitle { get; set; }

        /// <summary>
        /// Parameterless form for object initializers. It leaves the strings null and both
        /// projection ids at 0.
        /// </summary>
        public ImportWizardParams()
        {
        }

        public ImportWizardParams(string filePath, ImportType importType, int internalProjection, int externalProjection, string windowTitle)
        {
            FilePath = filePath;
            ImportType = importType;
            InternalProjection = internalProjection;
            ExternalProjection = externalProjection;
            WindowTitle = windowTitle;
        }
    }
}
