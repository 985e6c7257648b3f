using System.IO;

namespace Core.Contract.Helpers
{
    public class TempDbfService
    {
        private const int MaxLenghtOfDbfFile = 7;

        public static string GetDbfFile(string shapeFilename, bool refresh = false)
        {
            var dbfName = Path.GetFileNameWithoutExtension(shapeFilename) + ".dbf";
            var directory = Path.GetDirectoryName(shapeFilename);
            if (directory == null) throw new DirectoryNotFoundException();
            var dbfFilename = Path.Combine(directory, dbfName);
            if (!File.Exists(dbfFilename))
                throw new FileNotFoundException("dbf file doesn't exist");

            // The limit of 7 counts the ".dbf" suffix too, so only names of up to three characters
            // are used where they are. "abc.dbf" is used in place, while "roads.dbf" is copied to
            // the temp folder.
            if (dbfName.Length <= MaxLenghtOfDbfFile) return dbfFilename;
            return GetTempShapePath(dbfFilename, refresh);
        }

        private static string GetTempShapePath(string dbfFilename, bool refresh = false)
        {
            if (dbfFilename != null)
            {
                // The subfolder is named after the full name and a hash of the full path, so a
                // same-named file from another folder gets its own copy.
                var pathHash = System.Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(
                    System.Text.Encoding.UTF8.GetBytes(Path.GetFullPath(dbfFilename))), 0, 4);
                var tempFolderPath =
                    Directory.CreateDirectory(Path.Combine(TempFolderHelper.Folder,
                        Path.GetFileNameWithoutExtension(dbfFilename) + "_" + pathHash)).FullName;
                var name = Path.GetFileNameWithoutExtension(dbfFilename);
                if (name != null)
                {
                    // The copy takes the first 6 characters of the name, so "roadlinks.dbf"
                    // becomes "roadli.dbf" inside that subfolder. Two names that share those 6
                    // characters still land in different folders.
                    var truncateShapeName = name.Substring(0, System.Math.Min(6, name.Length)) + ".dbf";
                    var targetPath = Path.Combine(tempFolderPath, truncateShapeName);
                    // Without refresh, an existing copy is reused even if the source has changed
                    // since it was made.
                    if (refresh && File.Exists(targetPath))
                        File.Delete(targetPath);
                    if (File.Exists(targetPath)) return targetPath;
                    File.Copy(dbfFilename, targetPath);
                    return targetPath;
                }
            }
            throw new FileNotFoundException();
        }
    }
}
