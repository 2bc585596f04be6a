/*
 * Probes, checks and removes directories.
 */
using System.IO;

namespace Gardavik.Framework.Utils
{
    public static class Folder
    {
        public static bool IsDirectoryWritable(string dirPath)
        {
            try
            {
                // The probe file is opened with DeleteOnClose, so disposing it removes it. Any
                // failure, such as a missing directory or denied access, yields false.
                using (File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool DirectoryExists(string dirPath)
        {
            return Directory.Exists(dirPath);
        }


        public static void RemoveDirectory(string dirPath, bool recursive)
        {
            // An IOException, such as a non-empty directory with recursive false, is swallowed.
            // Other exceptions propagate.
            try
            {
                // Call the Directory.Delete method to delete the directory and its subdirectories.
                Directory.Delete(dirPath, recursive);
            }
            catch (IOException)
            {
            }
        }


    }


}
